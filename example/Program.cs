// The start: does Unity's part for the main menu. It registers the MainMenu scene, runs it at 60 frames
// a second, clicks the menu button named by its argument (Start, Options, Credits or Quit; Start when
// none) after the intro, and prints what the menu does as it happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class Program
{
	static string level, volumes, shows, plays;

	static int Main (string[] args)
	{
		string button = args.Length > 0 ? args[0] : "Start";
		if (!new[] { "Start", "Options", "Credits", "Quit" }.Contains(button)) {
			Console.Error.WriteLine("usage: example [Start|Options|Credits|Quit]");
			return 2;
		}
		Host.Register("MainMenu", MainMenu.Build);
		Host.LoadLevel("MainMenu");
		Run(4.5f);

		GameObject target = GameObject.Find(button);
		GUITexture g = target.guiTexture;
		Vector3 p = target.transform.position;
		Host.SetPointer(p.x * Screen.width + g.pixelInset.x + g.pixelInset.width / 2, p.y * Screen.height + g.pixelInset.y + g.pixelInset.height / 2);
		Console.WriteLine("-- click " + button);
		Host.SetMouse(true);
		Run(0.1f);
		Host.SetMouse(false);
		Run(14f);
		Console.WriteLine("quit asked: " + (Host.QuitRequested ? "yes" : "no"));
		return 0;
	}

	static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 1f / 60f) {
			Host.Step(1f / 60f);
			if (Report("level", ref level, Application.loadedLevelName)) volumes = null;
			GameObject settings = GameObject.Find("GlobalSettings");
			if (settings != null) {
				GlobalVar v = settings.GetComponent<GlobalVar>();
				Report("GlobalSettings", ref volumes, "BGM " + v.BGMVolume.ToString("0.00") + ", SFX " + v.SFXVolume.ToString("0.00"));
			}
			Report("shows", ref shows, string.Join(", ", Shown()));
			Report("plays", ref plays, string.Join(", ", Playing()));
			if (Host.QuitRequested) return;
		}
	}

	static bool Report (string what, ref string last, string now)
	{
		if (now == last) return false;
		last = now;
		Console.WriteLine(Time.time.ToString("00.00") + "s " + what + ": " + (now.Length > 0 ? now : "nothing"));
		return true;
	}

	// What a player would see: enabled GUITextures on the screen and not transparent, and opaque enough renderers.
	static IEnumerable<string> Shown ()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged")) {
			GUITexture g = go.guiTexture;
			Vector3 p = go.transform.position;
			if (g != null && g.enabled && g.color.a > 0.05f && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1) yield return go.name;
			if (go.renderer != null && go.renderer.material.color.a > 0.05f) yield return go.name;
		}
	}

	static IEnumerable<string> Playing ()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged").Concat(GameObject.FindGameObjectsWithTag("MainCamera")))
			foreach (AudioSource a in go.GetComponents<AudioSource>())
				if (a.isPlaying) yield return go.name + " " + a.clip.name;
	}
}
