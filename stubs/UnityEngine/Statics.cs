// Plain stand-in for the Unity engine: time, input, screen, application, resources, immediate-mode GUI,
// debug output and the attributes and enums the scripts use. The host sets what a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Return, Escape, H, J }

	public static class Input
	{
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown (KeyCode key) { return Host.keysNow.Contains(key) && !Host.keysBefore.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !Host.keysNow.Contains(key) && Host.keysBefore.Contains(key); }
		public static bool anyKeyDown
		{
			get { return Host.keysNow.Any(k => !Host.keysBefore.Contains(k)) || Host.mouseNow && !Host.mouseBefore; }
		}
		public static bool GetButton (string name) { return Host.buttonsNow.Contains(name); }
		public static bool GetButtonDown (string name) { return Host.buttonsNow.Contains(name) && !Host.buttonsBefore.Contains(name); }
		public static bool GetButtonUp (string name) { return !Host.buttonsNow.Contains(name) && Host.buttonsBefore.Contains(name); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Host.mouseNow && !Host.mouseBefore; }
		public static float GetAxis (string name) { float v; return Host.axes.TryGetValue(name, out v) ? v : 0f; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>The build's Data folder, where the dialog files are copied.</summary>
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static void LoadLevel (string name) { Host.RequestLoad(name); }
		public static void Quit () { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
	}

	/// <summary>Reads the build's Resources folder: .png as Texture2D, .wav as AudioClip, .prefab as a template GameObject.</summary>
	public static class Resources
	{
		public static Object Load (string path) { return Load(path, typeof(Object)); }

		public static Object Load (string path, Type systemTypeInstance)
		{
			string root = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".prefab", ".png", ".wav" }) {
				string file = root + ext;
				if (!File.Exists(file)) continue;
				object asset;
				if (!Host.assets.TryGetValue(file, out asset))
					Host.assets[file] = asset = ext == ".png" ? new Texture2D { name = Path.GetFileNameWithoutExtension(file) } : ext == ".wav" ? Sound(file) : (object)Prefab(file);
				if (systemTypeInstance.IsInstanceOfType(asset)) return (Object)asset;
			}
			return null;
		}

		// A PCM wave: its length is the data size over the bytes per second.
		static AudioClip Sound (string file)
		{
			byte[] b = File.ReadAllBytes(file);
			int byteRate = BitConverter.ToInt32(b, 28);
			int at = 12;
			while (at + 8 <= b.Length && System.Text.Encoding.ASCII.GetString(b, at, 4) != "data") at += 8 + BitConverter.ToInt32(b, at + 4);
			return new AudioClip(Path.GetFileNameWithoutExtension(file), BitConverter.ToInt32(b, at + 4) / (float)byteRate);
		}

		// One line a component: a type name then field=value pairs; "tag X" sets the tag; # starts a comment.
		static GameObject Prefab (string file)
		{
			var go = new GameObject(Path.GetFileNameWithoutExtension(file), false);
			foreach (string raw in File.ReadAllLines(file)) {
				string[] w = raw.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) continue;
				if (w[0] == "tag") { go.tag = w[1]; continue; }
				Type type = Host.FindType(w[0]);
				var c = (Component)Activator.CreateInstance(type);
				c.gameObject = go;
				go.components.Add(c);
				foreach (string pair in w.Skip(1)) {
					string[] kv = pair.Split('=');
					MemberInfo m = type.GetMember(kv[0]).First();
					Type t = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
					// An asset is named by its Resources path, e.g. clip=WorldSFX/Stun.
					object v = typeof(Object).IsAssignableFrom(t) ? Load(kv[1], t) : t == typeof(Vector3) ? Vec(kv[1]) : t.IsEnum ? Enum.Parse(t, kv[1]) : Convert.ChangeType(kv[1], t, System.Globalization.CultureInfo.InvariantCulture);
					if (m is FieldInfo) ((FieldInfo)m).SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v);
				}
			}
			return go;
		}

		static Vector3 Vec (string s)
		{
			float[] f = s.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(f[0], f[1], f[2]);
		}
	}

	/// <summary>Immediate-mode GUI: what is drawn each frame is kept in Host.Drawn; a button is true when clicked this frame.</summary>
	public static class GUI
	{
		public struct Drawn
		{
			public string kind, text;
			public Rect rect;
			public Color color;
			public override string ToString () { return kind + " \"" + text + "\" " + rect + " " + color; }
		}

		public static GUISkin skin;
		public static Color contentColor = Color.white;

		static void Draw (string kind, Rect rect, string text) { Host.Drawn.Add(new Drawn { kind = kind, rect = rect, text = text, color = contentColor }); }

		public static bool Button (Rect position, string text)
		{
			Draw("Button", position, text);
			Vector3 m = Input.mousePosition;
			return Host.mouseNow && !Host.mouseBefore && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Box (Rect position, string text, string style = "box") { Draw("Box", position, text); }
		public static void Label (Rect position, string text) { Draw("Label", position, text); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads a local file at once; a coroutine that yields it resumes on the next frame.</summary>
	public class WWW
	{
		public string text { get; private set; }
		public WWW (string url) { text = File.ReadAllText(url); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspectorAttribute : Attribute { }
}
