// Stand-in for the Unity player loop and its services (Time, Input, Application, PlayerPrefs, Resources,
// Debug, AudioSource, coroutines). Engine is the host-facing part: it runs frames and loads scenes (see ENGINE.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Component> components = new List<Component> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object> ();
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();
		internal static int building, frame;
		internal static double time;
		static string pendingLevel;

		/// <summary>The name of the scene loaded last.</summary>
		public static string LoadedLevel { get; private set; }

		/// <summary>Every object alive now, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects => objects.ToList ();

		public static void AddLevel (string name, Action build) => levels [name] = build;

		/// <summary>Registers a prefab for Resources.Load; its holder is kept across scene loads.</summary>
		public static void AddResource (string path, GameObject asset)
		{
			resources [path] = asset;
			Object.DontDestroyOnLoad (asset.transform.Root ().gameObject);
		}

		public static void KeyDown (KeyCode key)
		{
			held.Add (key);
			down.Add (key);
		}

		public static void KeyUp (KeyCode key) => held.Remove (key);

		public static void Reset ()
		{
			foreach (var go in objects.ToList ())
				DestroyNow (go);
			routines.Clear ();
			held.Clear ();
			down.Clear ();
			levels.Clear ();
			resources.Clear ();
			prefs.Clear ();
			Physics2D.Reset ();
			time = frame = building = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			pendingLevel = LoadedLevel = null;
		}

		public static void Frame ()
		{
			frame++;
			// Each frame lasts a fixed 1/60 second times timeScale. In Unity, deltaTime is the
			// measured length of the last frame.
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			foreach (var b in Behaviours (false)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in Behaviours (true))
				if (b.enabled && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && frame >= r.frame && time + 1e-5 >= r.until && !Step (r))
					routines.Remove (r);
			Physics2D.Step ();
			foreach (var c in components.Where (c => c.marked).ToList ())
				DestroyNow (c);
			foreach (var go in objects.Where (o => o.marked).ToList ())
				DestroyNow (go);
			down.Clear ();
			if (pendingLevel != null)
				Load ();
		}

		public static void Frames (int count)
		{
			for (int i = 0; i < count; i++)
				Frame ();
		}

		static IEnumerable<MonoBehaviour> Behaviours (bool started) =>
			components.OfType<MonoBehaviour> ().Where (b => b.awake && b.started == started && b.enabled && !b.Gone () && b.gameObject.activeInHierarchy).ToList ();

		internal static bool Gone (this Component c) => c.destroyed || c.marked || Gone (c.gameObject);

		static bool Gone (GameObject go) => go.destroyed || go.marked || go.transform.parent != null && Gone (go.transform.parent.gameObject);

		internal static Transform Root (this Transform t) => t.parent == null ? t : t.parent.Root ();

		/// <summary>Runs Awake for every component not yet awake on an active object, in the order they were made.</summary>
		internal static void WakeActive ()
		{
			if (building > 0)
				return;
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				if (!b.awake && !b.destroyed && b.gameObject.activeInHierarchy) {
					b.awake = true;
					Send (b, "Awake");
				}
		}

		/// <summary>Calls the named message on the component, if it has it, and prints what it throws.</summary>
		internal static void Send (Component c, string message, params object[] args)
		{
			for (Type t = c.GetType (); t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				var method = t.GetMethod (message, AnyInstance | BindingFlags.DeclaredOnly);
				if (method == null)
					continue;
				try {
					method.Invoke (c, args);
				} catch (TargetInvocationException e) {
					LogException (c, e.InnerException);
				}
				return;
			}
		}

		static void LogException (Component script, Exception e) =>
			Debug.LogError (script.GetType ().Name + ": " + e.GetType ().Name + ": " + e.Message + " " + e.StackTrace?.Split ('\n') [0].Trim ());

		internal static Coroutine Run (MonoBehaviour owner, string name, IEnumerator routine)
		{
			var r = new Routine { owner = owner, name = name, body = routine };
			routines.Add (r);
			if (!Step (r))
				routines.Remove (r);
			return new Coroutine ();
		}

		static bool Step (Routine r)
		{
			try {
				if (!r.body.MoveNext ())
					return false;
			} catch (Exception e) {
				LogException (r.owner, e);
				return false;
			}
			r.frame = frame + 1;
			r.until = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
			return true;
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToList ())
					DestroyNow (child.gameObject);
				go.transform.parent = null;
				foreach (var c in go.components) {
					components.Remove (c);
					c.destroyed = true;
				}
				objects.Remove (go);
			} else {
				var c = (Component)obj;
				c.gameObject.components.Remove (c);
				components.Remove (c);
			}
			obj.destroyed = true;
			routines.RemoveAll (r => r.owner.destroyed);
		}

		internal static void RequestLoad (string name)
		{
			if (levels.ContainsKey (name))
				pendingLevel = name;
			else
				Debug.LogError ("Scene '" + name + "' couldn't be loaded: it is not registered.");
		}

		static void Load ()
		{
			foreach (var go in objects.Where (o => o.transform.parent == null && !o.keep).ToList ())
				DestroyNow (go);
			LoadedLevel = pendingLevel;
			pendingLevel = null;
			building++;
			levels [LoadedLevel] ();
			building--;
			WakeActive ();
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public int frame;
			public double until;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only five keys exist here, unlike Unity's full KeyCode set.
	/// </summary>
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		public static bool GetKey (KeyCode key) => Engine.held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => Engine.down.Contains (key);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, so the Android branches never run.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel (string name) => Engine.RequestLoad (name);
		/// <summary>
		/// Only prints the address, where Unity would open it in a browser.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);
	}

	/// <summary>Exists only so the Android branch compiles; that branch never runs here.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public void Call (string methodName, params object[] args) { }
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }
		public T GetStatic<T> (string fieldName) => default(T);
		public T CallStatic<T> (string methodName, params object[] args) => default(T);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory for this process and are cleared by Reset. Unity saves them
		/// between runs.
		/// </summary>
		public static int GetInt (string key) => Engine.prefs.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => Engine.prefs [key] = value;
	}

	public static class Resources
	{
		public static Object Load (string path) => Engine.resources.TryGetValue (path, out var asset) ? asset : null;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.Error.WriteLine (message);
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets a flag and makes no sound. isPlaying stays true until Stop, while in
		/// Unity it turns false once the clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}
}
