// Shared by the tests: each starts the engine stand-in afresh and builds its scene in code.
using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest ()
	{
		Host.Reset();
		GA.Events.Clear();
	}

	// Registers and loads a scene: its objects wake when it is built and start on the first frame.
	protected static void Load (string name, Action build)
	{
		Host.Register(name, build);
		Host.LoadLevel(name);
	}

	protected static GameObject Make (string name, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	// The main camera and a Player with PlayerShoot and the classes it finds in Start.
	protected static GameObject Shooter ()
	{
		Make("Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject p = Make("Player", null, "Player");
		p.AddComponent<BoxCollider>();
		p.AddComponent<SkeletonAnimation>();
		p.AddComponent<PlayerProperties>();
		p.AddComponent<PlayerController>();
		p.AddComponent<PlayerAnimation>();
		p.AddComponent<SoundPlayer>();
		p.AddComponent<PlayerShoot>();
		Make("Glow", p.transform).AddComponent<Renderer>().gameObject.AddComponent<WeaponFullChargeTrigger>();
		return p;
	}

	protected static void Press (KeyCode key)
	{
		Host.SetKey(key, true);
		Host.Step();
		Host.SetKey(key, false);
		Host.Step();
	}

	// Points at the middle of a GUITexture's screen rect, then presses and releases the mouse there.
	protected static void Click (GameObject button)
	{
		GUITexture g = button.guiTexture;
		Vector3 p = g.transform.position;
		Host.SetPointer(p.x * Screen.width + g.pixelInset.x + g.pixelInset.width / 2, p.y * Screen.height + g.pixelInset.y + g.pixelInset.height / 2);
		Host.Step();
		Host.SetMouse(true);
		Host.Step();
		Host.SetMouse(false);
		Host.Step();
	}
}
