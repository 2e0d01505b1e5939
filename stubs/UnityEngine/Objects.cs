// Plain stand-in for the Unity engine: objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, GameObjects, components and transforms of the stub: a destroyed Object equals null,
	/// each GameObject keeps its Transform as its first component, and transforms derive world
	/// position, rotation and scale from their parent chain.
	/// </summary>
	public class Object
	{
		internal bool destroyedSelf;
		internal virtual bool IsDestroyed { get { return destroyedSelf; } }
		public virtual string name { get; set; }

		static bool Gone (Object o) { return (object)o == null || o.IsDestroyed; }
		public static bool operator == (Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Gone(o); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name; Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj, float t = 0f) { if (obj) Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		// Copies a GameObject with its children and components; the copies wake at once.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var made = new List<Component>();
			// The cast means only a GameObject can be passed; Unity also accepts a component and
			// returns the matching component of the copy.
			GameObject copy = Clone((GameObject)original, null, made);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in made)
				Host.Awaken(c);
			return copy;
		}

		static GameObject Clone (GameObject source, Transform parent, List<Component> made)
		{
			var go = new GameObject(source.name);
			go.tag = source.tag;
			Transform st = source.transform;
			go.transform.localPosition = st.localPosition;
			go.transform.localRotation = st.localRotation;
			go.transform.localScale = st.localScale;
			if (parent != null) go.transform.SetParentLocal(parent);
			foreach (Component c in source.components.Skip(1))
				made.Add(c.CloneFor(go));
			foreach (Transform child in st.children.ToList())
				Clone(child.gameObject, go.transform, made);
			return go;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";

		public GameObject () : this("New Game Object") { }
		public GameObject (string name) : this(name, true) { }
		internal GameObject (string name, bool live)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (live) Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// Matches the name only, over every object; Unity's Find also takes a slash-separated path
		/// and skips inactive objects.
		/// </summary>
		public static GameObject Find (string name) { return Host.objects.FirstOrDefault(o => o.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.objects.Where(o => o.tag == tag).ToArray(); }
		public bool CompareTag (string tag) { return this.tag == tag; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (string className) { return AddComponent(Host.FindType(className)); }
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType.IsArray && f.GetValue(c) == null)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			Host.Awaken(c);
			return c;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyedSelf); }
		public T[] GetComponents<T> () where T : class { return components.OfType<T>().Where(c => !((Component)(object)c).destroyedSelf).ToArray(); }
		public T GetComponentInChildren<T> () where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T> () where T : class
		{
			var all = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
				all.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return all.ToArray();
		}

		/// <summary>
		/// A message no script handles is silently dropped; Unity's SendMessage by default logs an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour) Host.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool IsDestroyed { get { return destroyedSelf || gameObject == null; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public bool CompareTag (string tag) { return gameObject.tag == tag; }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T> () where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		// A copy for Instantiate: engine components copy all their state, scripts their public fields.
		internal virtual Component CloneFor (GameObject go)
		{
			Component n;
			if (this is MonoBehaviour) {
				n = (Component)Activator.CreateInstance(GetType());
				// Only public fields are copied, and arrays or lists stay shared with the
				// original; Unity also copies serialized private fields and gives the copy its own
				// arrays.
				foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(n, f.GetValue(this));
			}
			else
				n = (Component)MemberwiseClone();
			n.gameObject = go;
			n.destroyedSelf = false;
			go.components.Add(n);
			return n;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Host.Routine> routines = new List<Host.Routine>();

		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var r = new Host.Routine { owner = this, body = routine };
			routines.Add(r);
			Host.Resume(r);
			return r.handle;
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Send(this, methodName, null));
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			// localScale is left as is, so the world scale changes under a scaled parent; Unity
			// adjusts it to keep the world scale.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal (Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 l = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Transform FindChild (string name) { return children.FirstOrDefault(c => c.name == name); }

		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate (Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		internal override Component CloneFor (GameObject go) { throw new InvalidOperationException(); }
	}

	public enum Space { World, Self }
}
