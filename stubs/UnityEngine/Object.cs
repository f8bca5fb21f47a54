// Stand-in of Unity's Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and Camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Runtime.Destroy(obj); }
		public static void Destroy(Object obj, float delay) { Runtime.Destroy(obj, delay); }
		/// <summary>
		/// Keeps the whole root of a child object; Unity keeps only root objects and warns for a
		/// child.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { Runtime.KeepOnLoad(obj); }
		public static Object Instantiate(Object original) { return Runtime.Instantiate(original, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Runtime.Instantiate(original, null); }
		/// <summary>
		/// Gives only the name; Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool prefab;
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Runtime.AddRoot(this);
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { Runtime.SetActive(this, value); }

		public Component AddComponent(Type type) { return Runtime.AddComponent(this, type); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>A component type that is missing is added, as the placeholders of the stand-in promise.</summary>
		public Component GetComponent(Type type)
		{
			Component found = components.FirstOrDefault(c => type.IsInstanceOfType(c));
			if (found == null && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type))
				found = Runtime.AddMissing(this, type);
			return found;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// A missing method is skipped silently; Unity's default SendMessage logs an error when no
		/// receiver exists.
		/// </summary>
		public void SendMessage(string method) { Runtime.SendMessage(this, method); }

		/// <summary>An active object by name, or by a path of names from a root; null when there is none.</summary>
		public static GameObject Find(string name) { return Runtime.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		public bool enabled { get { return enabled_; } set { Runtime.SetEnabled(this, value); } }
	}

	public class Camera : Behaviour
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parent_; } set { Runtime.SetParent(this, value); } }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			// Adds parent positions only; Unity's position also applies each parent's rotation and
			// scale.
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		/// <summary>A child that is missing is made blank, as the placeholders of the stand-in promise.</summary>
		public Transform GetChild(int index)
		{
			while (children.Count <= index)
				Runtime.Blank("child" + children.Count, this);
			return children[index];
		}

		/// <summary>A path of child names; a missing child is made blank.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = t.children.FirstOrDefault(c => c.name == part);
				t = next != null ? next : Runtime.Blank(part, t).transform;
			}
			return t;
		}
		public void SetAsLastSibling() { if (parent_ != null) { parent_.children.Remove(this); parent_.children.Add(this); } }
		/// <summary>
		/// Sums Euler angles, unlike Unity's Rotate, which composes the rotations, so results
		/// differ when several axes turn.
		/// </summary>
		public void Rotate(Vector3 euler) { localRotation = Quaternion.Euler(localRotation.eulerAngles + euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}

namespace UnityEngine
{
	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}

namespace UnityEngine
{
	/// <summary>There is no sound: Play only logs.</summary>
	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("(sound " + name + ")"); }
		public void Stop() { }
	}
}
