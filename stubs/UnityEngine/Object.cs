// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform). It keeps the state the scripts set and read; Engine runs their messages (see ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the state that scripts set on objects, components and transforms, and registers each
	/// new object and component with Engine, whose lists Find, FindObjectOfType and Instantiate
	/// search.
	/// </summary>
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed, marked;

		static bool Dead (Object o) => o is null || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Dead (o);
		/// <summary>
		/// Plain reference equality, unlike Unity, where Equals also treats a destroyed object as
		/// equal to null.
		/// </summary>
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>Copies the object with its children and components; see ENGINE.md.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			Engine.building++;
			// Only a GameObject can be cloned, and the rotation argument is ignored; Unity also
			// clones a component's object and applies the rotation.
			GameObject copy = Clone ((GameObject)original, map);
			copy.name += "(Clone)";
			foreach (var pair in map.Where (p => p.Key is Component))
				foreach (var field in pair.Key.GetType ().GetFields ()) {
					object value = field.GetValue (pair.Key);
					field.SetValue (pair.Value, value is Object o && map.TryGetValue (o, out var mapped) ? mapped : value);
				}
			copy.transform.position = position;
			Engine.building--;
			Engine.WakeActive ();
			return copy;
		}

		static GameObject Clone (GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (var component in source.components.Skip (1))
				map [component] = copy.AddComponent (component.GetType ());
			foreach (Transform child in source.transform.children)
				Clone (child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		public static void Destroy (Object obj) => obj.marked = true;

		public static void DontDestroyOnLoad (Object obj) => ((GameObject)obj).keep = true;

		public static T FindObjectOfType<T> () where T : Object =>
			Engine.components.OfType<T> ().FirstOrDefault (c => (c as Component).gameObject.activeInHierarchy);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			Engine.objects.Add (this);
			transform = new Transform { gameObject = this };
			components.Add (transform);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			active = value;
			if (value)
				Engine.WakeActive ();
			else
				Engine.routines.RemoveAll (r => r.owner.transform.IsUnder (transform));
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		internal Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			Engine.components.Add (component);
			Engine.WakeActive ();
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public bool CompareTag (string value) => tag == value;

		/// <summary>
		/// Matches whole names only, while Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find (string name) =>
			Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException (string message) : base (message) { }
	}

	public class Component : Object
	{
		GameObject owner;

		/// <summary>As in Unity, a destroyed component no longer reaches its object.</summary>
		public GameObject gameObject {
			get => destroyed ? throw new MissingReferenceException ("The " + GetType ().Name + " has been destroyed.") : owner;
			internal set => owner = value;
		}
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag (string value) => gameObject.CompareTag (value);
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public Coroutine StartCoroutine (string methodName)
		{
			var method = GetType ().GetMethod (methodName, Engine.AnyInstance, null, Type.EmptyTypes, null);
			if (method == null || method.ReturnType != typeof(IEnumerator)) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.Run (this, methodName, (IEnumerator)method.Invoke (this, null));
		}

		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run (this, null, routine);

		public void StopCoroutine (string methodName) => Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName);

		public static void print (object message) => Debug.Log (message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>Setting the parent keeps the world position, as Unity does.</summary>
		public Transform parent {
			get => parentTransform;
			// Keeps the world position only, so local rotation and scale stay unchanged, whereas
			// Unity also keeps world rotation and scale.
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		public Vector3 position {
			// Parent rotation is ignored here, while Unity's world position also rotates the local
			// offset.
			get => parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition);
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 scale = parent.lossyScale, offset = value - parent.position;
					localPosition = new Vector3 (offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
				}
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public void Rotate (Vector3 eulerAngles) => localEulerAngles += eulerAngles;
		public void Translate (Vector3 translation) => position += translation;

		internal bool IsUnder (Transform ancestor) => this == ancestor || parent != null && parent.IsUnder (ancestor);
	}
}
