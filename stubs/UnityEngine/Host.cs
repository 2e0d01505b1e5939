// Plain stand-in for the Unity engine: the host's side. Scenes are registered by name as code that builds
// them, and the host steps frames and sets the input; Unity's player loop order is kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the stubbed engine from outside: it holds the live objects, pending destroys, scenes
	/// and input. Each Step copies the input, starts new scripts and runs physics and triggers. It
	/// then runs Update, coroutines, LateUpdate and OnGUI, mouse messages, due destroys and last
	/// any requested level load. Scripts are reached by reflection through Send and Call.
	/// </summary>
	public static class Host
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public float until;
			public bool done;
			public Coroutine handle = new Coroutine();
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<Component> asleep;
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();
		internal static readonly Dictionary<string, object> assets = new Dictionary<string, object>();
		static string pendingLevel;
		static GUITexture hovered, pressed;

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		internal static HashSet<string> buttonsNow = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		internal static bool mouse, mouseNow, mouseBefore;
		internal static float realTime;

		/// <summary>What GUI drew in the last frame: kind ("Label", "Box", "Button"), rect, text and content colour.</summary>
		public static readonly List<GUI.Drawn> Drawn = new List<GUI.Drawn>();
		/// <summary>Set when the game called Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Registers a scene: its build index is the order of registration.</summary>
		public static void Register (string sceneName, Action build) { scenes.Add(new KeyValuePair<string, Action>(sceneName, build)); }

		/// <summary>Clears every object, scene, asset, input and clock, as a new start of the player.</summary>
		public static void Reset ()
		{
			objects.Clear(); destroys.Clear(); scenes.Clear(); touching.Clear(); ignored.Clear(); assets.Clear();
			keys.Clear(); buttons.Clear(); axes.Clear(); keysNow.Clear(); keysBefore.Clear(); buttonsNow.Clear(); buttonsBefore.Clear();
			Drawn.Clear();
			mouse = mouseNow = mouseBefore = false;
			hovered = pressed = null;
			pendingLevel = null;
			QuitRequested = false;
			Time.time = Time.deltaTime = realTime = 0;
			Time.timeScale = 1;
			Screen.width = 1280; Screen.height = 720;
			Input.mousePosition = Vector3.zero;
			Application.loadedLevel = -1; Application.loadedLevelName = string.Empty;
		}

		public static void SetKey (KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void SetButton (string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
		public static void SetMouse (bool held) { mouse = held; }
		public static void SetPointer (float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }
		public static void SetAxis (string name, float value) { axes[name] = value; }
		public static void SetScreen (int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>Loads a registered scene now: what is not kept is destroyed, then the scene is built.</summary>
		public static void LoadLevel (string sceneName)
		{
			foreach (GameObject go in objects.ToList())
				if (!go.transform.root.gameObject.kept) Unload(go);
			touching.Clear();
			hovered = pressed = null;
			// A name that was never registered still unloads the current objects and leaves
			// loadedLevel at -1; Unity instead reports an error and keeps the current scene.
			int index = scenes.FindIndex(s => s.Key == sceneName);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneName;
			Debug.Log("Loaded level " + sceneName + (index < 0 ? " (no scene registered: empty)" : string.Empty));
			if (index >= 0) Build(scenes[index].Value);
		}

		internal static void RequestLoad (string sceneName) { pendingLevel = sceneName; }

		// Awake waits until the whole scene is built, as a loaded scene's objects wake together.
		static void Build (Action build)
		{
			asleep = new List<Component>();
			try { build(); }
			finally {
				List<Component> woken = asleep;
				asleep = null;
				foreach (Component c in woken) Awaken(c);
			}
		}

		internal static void Awaken (Component c)
		{
			if (asleep != null) { asleep.Add(c); return; }
			// Only Awake is sent here; Unity also sends OnEnable right after Awake to an enabled
			// script, which this stub never does.
			if (c is MonoBehaviour) Call(c, "Awake");
			AudioSource a = c as AudioSource;
			if (a != null && a.playOnAwake && a.clip != null) a.Play();
		}

		/// <summary>Runs frames for the given seconds of unscaled time.</summary>
		public static void Run (float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
		}

		/// <summary>One frame: input, Start, physics, Update, coroutines, LateUpdate, OnGUI, mouse, destroys, level load.</summary>
		public static void Step (float deltaTime = 1f / 60f)
		{
			keysBefore = keysNow; keysNow = new HashSet<KeyCode>(keys);
			buttonsBefore = buttonsNow; buttonsNow = new HashSet<string>(buttons);
			mouseBefore = mouseNow; mouseNow = mouse;
			realTime += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> live;
			while ((live = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
				foreach (MonoBehaviour b in live) {
					b.started = true;
					IEnumerator r = Call(b, "Start") as IEnumerator;
					if (r != null) b.StartCoroutine(r);
				}
			// Physics runs once per frame on the scaled deltaTime and FixedUpdate is never sent,
			// unlike Unity's fixed-timestep physics.
			Physics();
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && b) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours())
				foreach (Routine r in b.routines.ToList()) if (b && Ready(r)) Resume(r);
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && b) Call(b, "LateUpdate");
			Drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && b) Call(b, "OnGUI");
			Mouse();

			foreach (KeyValuePair<Object, float> d in destroys.ToList())
				if (d.Value <= Time.time + 1e-5f) {
					destroys.Remove(d);
					if (d.Key is GameObject) Unload((GameObject)d.Key);
					else if (d.Key) { d.Key.destroyedSelf = true; ((Component)d.Key).gameObject.components.Remove((Component)d.Key); }
				}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
		}

		/// <summary>
		/// Unloading sends no OnDestroy, which Unity sends to the scripts of a destroyed object.
		/// </summary>
		static void Unload (GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) Unload(child.gameObject);
			if (go.transform.parent != null && !go.transform.parent.gameObject.destroyedSelf) go.transform.SetParentLocal(null);
			go.destroyedSelf = true;
			objects.Remove(go);
		}

		static bool Ready (Routine r)
		{
			if (r.done) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.until - 1e-5f;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return true;
		}

		// A coroutine that throws is printed and ends.
		internal static void Resume (Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.Log(e); }
			if (!more) {
				r.done = r.handle.done = true;
				r.owner.routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		// Messages are found by name, private or public, as Unity finds them.
		internal static object Send (Component target, string methodName, object value)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				if (m == null) continue;
				ParameterInfo[] p = m.GetParameters();
				try { return m.Invoke(target, p.Length == 0 ? null : new[] { value ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) }); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			return null;
		}

		// A script's exception is printed and the frame goes on with the other scripts, as in Unity.
		internal static object Call (Component target, string methodName, object value = null)
		{
			try { return Send(target, methodName, value); }
			catch (Exception e) { Debug.Log(e); return null; }
		}

		internal static Type FindType (string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}

		// Rigidbodies move by velocity; triggers fire while box or sphere colliders overlap.
		static void Physics ()
		{
			foreach (Rigidbody rb in objects.ToList().SelectMany(o => o.components.OfType<Rigidbody>().ToList())) {
				if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				rb.transform.position += rb.velocity * Time.deltaTime;
			}
			List<Collider> all = objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			// Any pair with a trigger qualifies; Unity also needs a Rigidbody on one of the two.
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && !ignored.Contains(Pair(all[i], all[j])) && all[i].Overlaps(all[j]))
						now.Add(Pair(all[i], all[j]));
			foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.ToList()) if (!now.Contains(p)) Touch(p, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		internal static KeyValuePair<Collider, Collider> Pair (Collider a, Collider b)
		{
			return a.GetHashCode() < b.GetHashCode() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
		}

		static void Touch (KeyValuePair<Collider, Collider> p, string message)
		{
			if (p.Key && p.Value) p.Key.gameObject.SendMessage(message, p.Value);
			if (p.Key && p.Value) p.Value.gameObject.SendMessage(message, p.Key);
		}

		// OnMouse messages go to the topmost enabled GUITexture under the pointer.
		static void Mouse ()
		{
			GUITexture top = objects.SelectMany(o => o.components.OfType<GUITexture>())
				.Where(g => g.enabled && g.ScreenRect().Contains(Input.mousePosition))
				.OrderByDescending(g => g.transform.position.z).FirstOrDefault();
			if (hovered != top) {
				if (hovered) hovered.SendMessage("OnMouseExit");
				hovered = top;
				if (top) top.SendMessage("OnMouseEnter");
			}
			// Only OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseDrag are sent; Unity also
			// sends OnMouseOver, OnMouseUp and OnMouseUpAsButton.
			if (mouseNow && !mouseBefore && top) { pressed = top; top.SendMessage("OnMouseDown"); }
			else if (mouseNow && pressed) pressed.SendMessage("OnMouseDrag");
			if (!mouseNow) pressed = null;
		}
	}

	public class Coroutine
	{
		internal bool done;
	}
}
