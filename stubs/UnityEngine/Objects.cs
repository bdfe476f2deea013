// Stand-in for Unity's object model (UnityEngine: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, HideInInspector): only the members that are called. Scale is kept but not composed
// into world positions. A destroyed object is false and == null, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroys a game object with its children; their awoken scripts get OnDestroy.</summary>
		public static void Destroy(Object o)
		{
			GameObject g = o as GameObject;
			if (!g) return;
			for (int i = g.transform.childCount - 1; i >= 0; i--)
				Destroy(g.transform.GetChild(i).gameObject);
			foreach (Component c in g.components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) Engine.Call(b, "OnDestroy");
				c.destroyed = true;
			}
			g.destroyed = true;
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			Engine.objects.Remove(g);
		}

		/// <summary>Scenes are never reloaded here, so every object outlives them already.</summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object FindObjectOfType(System.Type type)
		{
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		/// <summary>Walks an "a/b/c" path from the root objects; finds active objects only.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (g.transform.parent || g.name != parts[0] || !g.activeSelf) continue;
				Transform t = g.transform;
				for (int i = 1; t && i < parts.Length; i++)
					t = t.Find(parts[i]);
				if (t && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Keeps the local values, as SetParent(p, false) does.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (parent) parent.children.Remove(this);
			parent = p;
			if (p) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		/// <summary>Walks an "a/b" path below this transform; inactive children are found too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (!next) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position
		{
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}
		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		/// <summary>Moves along the transform's own axes.</summary>
		public void Translate(Vector3 v) { position += rotation * v; }
		/// <summary>Turns about one of the transform's own axes.</summary>
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Its Awake, Start, FixedUpdate, Update, OnCollisionEnter and OnDestroy are called by Engine.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute { }
}
