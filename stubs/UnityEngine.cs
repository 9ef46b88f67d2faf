// Stand-in for the Unity engine: only the members that src/ and the example call, run for real on
// fixed frames. Engine is the stand-in's own host loop in Unity's place; what Unity would show or
// play is printed as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header)
		{
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Alive (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			return ReferenceEquals (a, b) || !Alive (a) && !Alive (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// This searches inactive objects too, unlike Unity, whose FindObjectOfType skips them by
		/// default.
		/// </summary>
		public static T FindObjectOfType<T> () where T : Component
		{
			return Engine.objects.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, Transform parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			// Only this object's flag changes here. In Unity, deactivating an object also stops
			// its children, whose Updates this stub still runs.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Awake is not called here; Engine.Load calls it for the scene's components. Unity
			// calls Awake during AddComponent itself.
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get {
				return gameObject.transform;
			}
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// Engine.Frame calls Update on disabled behaviours too, unlike Unity, which skips them.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (gameObject, routine);
		}
	}

	/// <summary>
	/// 2D: a child stands at its parent's position plus its local position scaled by the parent's
	/// scale and turned by the parent's z angle; scales multiply and angles add down the tree.
	/// </summary>
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		float angle;

		float Turn {
			get {
				return angle + (parent == null ? 0 : parent.Turn);
			}
		}

		Vector3 Scale {
			get {
				Vector3 above = parent == null ? Vector3.one : parent.Scale;
				return new Vector3 (above.x * localScale.x, above.y * localScale.y, 1);
			}
		}

		static float Wrap (float degrees)
		{
			return (degrees % 360 + 360) % 360;
		}

		static Vector3 Rotate (double x, double y, float degrees)
		{
			double a = degrees * Math.PI / 180;
			return new Vector3 ((float)(x * Math.Cos (a) - y * Math.Sin (a)), (float)(x * Math.Sin (a) + y * Math.Cos (a)), 0);
		}

		public Vector3 position {
			get {
				if (parent == null) {
					return localPosition;
				}
				Vector3 p = parent.position, s = parent.Scale;
				Vector3 r = Rotate (localPosition.x * s.x, localPosition.y * s.y, parent.Turn);
				return new Vector3 (p.x + r.x, p.y + r.y, 0);
			}
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 p = parent.position, s = parent.Scale;
				Vector3 r = Rotate (value.x - p.x, value.y - p.y, -parent.Turn);
				localPosition = new Vector3 (r.x / s.x, r.y / s.y, 0);
			}
		}

		public Vector3 localEulerAngles {
			get {
				return new Vector3 (0, 0, Wrap (angle));
			}
			set {
				angle = value.z;
			}
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3 (0, 0, Wrap (Turn));
			}
			set {
				angle = value.z - (parent == null ? 0 : parent.Turn);
			}
		}

		public Vector3 right {
			set {
				eulerAngles = new Vector3 (0, 0, (float)(Math.Atan2 (value.y, value.x) * 180 / Math.PI));
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one {
			get {
				return new Vector3 (1, 1, 1);
			}
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector2 {
		public float x, y;

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 { x = v.x, y = v.y };
		}
	}

	public static class Mathf {
		public static float Abs (float f)
		{
			return Math.Abs (f);
		}
	}

	public static class Time {
		/// <summary>
		/// This is a fixed frame length, unlike Unity, which measures each frame's real duration.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)random.NextDouble () * (max - min);
		}

		// Never max; with min above max, from the swapped range, max excluded.
		public static int Range (int min, int max)
		{
			return min <= max ? random.Next (min, max) : random.Next (max + 1, min + 1);
		}
	}

	/// <summary>
	/// Clips are states; each may be entered by a bool and call a script method by name on its
	/// object, so many seconds after it is entered.
	/// </summary>
	public class Animator : Behaviour {
		public string state;
		List<(string name, string onBool, float time, string message)> clips = new List<(string, string, float, string)> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void AddClip (string name, string onBool = null, float time = 0, string message = null)
		{
			clips.Add ((name, onBool, time, message));
		}

		void Start ()
		{
			Enter (clips [0]);
		}

		public void Play (string name)
		{
			Enter (clips.Find (c => c.name == name));
		}

		public void SetBool (string name, bool value)
		{
			bool was;
			bools.TryGetValue (name, out was);
			bools [name] = value;
			if (value && !was) {
				Enter (clips.Find (c => c.onBool == name));
			}
		}

		void Enter ((string name, string onBool, float time, string message) clip)
		{
			state = clip.name;
			if (clip.message != null) {
				Engine.StartCoroutine (gameObject, Fire (clip.time, clip.message));
			}
		}

		IEnumerator Fire (float time, string message)
		{
			yield return new WaitForSeconds (time);
			Engine.Call (gameObject, message);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			// The clip is only printed, not played; Unity plays it from a temporary source at the
			// point.
			Engine.Print ("PlayClipAtPoint " + clip.name);
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize;

		public static Camera main {
			get {
				return FindObjectOfType<Camera> ();
			}
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			values.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}
	}

	public enum SystemLanguage {
		English,
		Thai,
	}

	public static class Application {
		public static SystemLanguage systemLanguage {
			get {
				// The stub takes the language from the process's UI culture; any other language
				// gives English, where Unity reports the device's language.
				return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "th" ? SystemLanguage.Thai : SystemLanguage.English;
			}
		}

		public static void LoadLevel (string name)
		{
			Engine.Print ("LoadLevel " + name);
			Engine.next = name;
		}

		public static void Quit ()
		{
			Engine.Print ("Quit");
			Engine.quit = true;
		}

		public static void OpenURL (string url)
		{
			// The address is only printed, not opened.
			Engine.Print ("OpenURL " + url);
		}
	}

	public static class Debug {
		public static void Log (object message)
		{
			Engine.Print (message);
		}
	}

	public enum KeyCode {
		Escape,
	}

	/// <summary>
	/// The host sets mouse and key for one frame.
	/// </summary>
	public static class Input {
		public static bool mouse;
		public static KeyCode? key;

		public static bool GetMouseButtonDown (int button)
		{
			return mouse && button == 0;
		}

		public static bool GetKeyDown (KeyCode code)
		{
			return key == code;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's host loop: scenes built by name, the live objects, their coroutines, and one
	/// frame at a time (Start, then Update, then coroutines, then a pending scene load).
	/// </summary>
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene;
		public static bool quit;
		internal static string next;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Component> starting = new List<Component> ();
		static List<(GameObject owner, IEnumerator routine, float at)> routines = new List<(GameObject, IEnumerator, float)> ();
		static float now;

		public static void Print (object line)
		{
			Console.WriteLine (line);
		}

		public static void Load (string name)
		{
			foreach (GameObject o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			scene = name;
			scenes [name] ();
			starting = objects.SelectMany (o => o.components).ToList ();
			starting.ForEach (c => Call (c, "Awake"));
		}

		/// <summary>
		/// One frame; press stands for the UI's input, handled before Update.
		/// </summary>
		public static void Frame (Action press = null)
		{
			if (quit) {
				return;
			}
			List<Component> started = starting;
			starting = new List<Component> ();
			started.ForEach (c => Call (c, "Start"));
			if (press != null) {
				press ();
			}
			foreach (GameObject o in objects.Where (o => o.activeSelf).ToList ()) {
				o.components.ForEach (c => Call (c, "Update"));
			}
			foreach (var r in routines.Where (r => r.at <= now + 0.001f).ToList ()) {
				routines.Remove (r);
				Resume (r.owner, r.routine);
			}
			now += Time.deltaTime;
			Input.mouse = false;
			Input.key = null;
			if (next != null) {
				string name = next;
				next = null;
				Load (name);
			}
		}

		public static void StartCoroutine (GameObject owner, IEnumerator routine)
		{
			if (!owner.destroyed) {
				Resume (owner, routine);
			}
		}

		static void Resume (GameObject owner, IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add ((owner, routine, now + (wait == null ? Time.deltaTime : wait.seconds)));
			}
		}

		static void Call (Component c, string method)
		{
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (c, null);
			}
		}

		/// <summary>
		/// Calls the method on every script of the object that has it, as an animation event does.
		/// </summary>
		internal static void Call (GameObject o, string method)
		{
			o.components.ForEach (c => Call (c, method));
		}
	}
}
