// Plain stand-in for the Unity engine: the built-in components. Nothing is drawn and no sound is heard;
// what they hold and whether a sound plays can be read.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component CloneFor (GameObject go)
		{
			var r = (Renderer)base.CloneFor(go);
			r.material = new Material { color = material.color, mainTexture = material.mainTexture };
			return r;
		}
	}

	public class Texture2D : Object { }

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition) { return ScreenRect().Contains(screenPosition); }

		// Its place on the screen: the viewport position of its transform plus the pixel inset.
		internal Rect ScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUISkin : Object { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		// ForceMode.Force on a mass of 1 over one fixed step of 0.02 s.
		public void AddForce (Vector3 force) { velocity += force * 0.02f; }
		public void AddForce (float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Extents { get { return Vector3.zero; } }
		internal virtual float Radius { get { return -1; } }
		internal Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, center); } }

		// Boxes are axis-aligned in world space; a sphere's radius scales with the largest axis.
		internal bool Overlaps (Collider o)
		{
			if (Radius >= 0 && o.Radius >= 0) return Vector3.Distance(Center, o.Center) <= Radius + o.Radius;
			if (Radius >= 0 || o.Radius >= 0) {
				Collider s = Radius >= 0 ? this : o, b = Radius >= 0 ? o : this;
				Vector3 c = s.Center, bc = b.Center, e = b.Extents;
				Vector3 near = new Vector3(Mathf.Clamp(c.x, bc.x - e.x, bc.x + e.x), Mathf.Clamp(c.y, bc.y - e.y, bc.y + e.y), Mathf.Clamp(c.z, bc.z - e.z, bc.z + e.z));
				return Vector3.Distance(near, c) <= s.Radius;
			}
			Vector3 d = Center - o.Center, sum = Extents + o.Extents;
			return Math.Abs(d.x) <= sum.x && Math.Abs(d.y) <= sum.y && Math.Abs(d.z) <= sum.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	public static class Physics
	{
		public static void IgnoreCollision (Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore) Host.ignored.Add(Host.Pair(collider1, collider2));
			else Host.ignored.Remove(Host.Pair(collider1, collider2));
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get {
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.camera != null && go.camera.enabled) return go.camera;
				return null;
			}
		}

		// Orthographic: the screen spans twice orthographicSize in height around the camera.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * w, c.y + (position.y / Screen.height * 2 - 1) * h, c.z + position.z);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip (string name = "", float length = 0f) { this.name = name; this.length = length; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Plays nothing aloud; isPlaying holds from Play until Stop, another clip, or the end of a non-looping clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float panLevel = 1f;
		float started = -1, delay;
		AudioClip played;

		// Another clip set since Play is not playing.
		public bool isPlaying
		{
			get { return started >= 0 && clip != null && clip == played && (loop || Host.realTime - started < delay + clip.length); }
		}

		public void Play () { PlayDelayed(0); }
		public void PlayDelayed (float delay) { started = Host.realTime; this.delay = delay; played = clip; }
		public void Stop () { started = -1; }
	}
}
