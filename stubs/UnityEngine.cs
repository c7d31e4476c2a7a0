// Stand-in for the Unity engine (UnityEngine): scene objects and components, a fixed 0.02 s frame
// loop with Awake, Start, FixedUpdate, Update and coroutines, 2D bodies and overlap tests, PlayerPrefs
// kept in a file, and the math types. Only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null check here; Unity's operator is also false for a destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }
		public override string ToString () { return name; }
	}
	public class Sprite : Object {}
	public class Font : Object {}
	public class AudioClip : Object {}
	public class RuntimeAnimatorController : Object {}

	public class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.roots.Add (transform);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Sets the flag only; Unity also calls OnEnable or OnDisable on the components.
		/// </summary>
		public void SetActive (bool value) { active = value; }
		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.name = name;
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public void SendMessage (string methodName, object value)
		{
			// A message that no component handles passes silently here; Unity's default logs an
			// error.
			foreach (Component c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}
		public static GameObject Find (string name)
		{
			return Engine.Active ().OfType<Transform> ().Select (t => t.gameObject).FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			return Engine.Components (transform, includeInactive).OfType<T> ().ToArray ();
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print (object message) { Console.WriteLine (message); }
		public void StartCoroutine (string methodName)
		{
			Engine.Run (this, (IEnumerator)GetType ().GetMethod (methodName, Engine.Flags).Invoke (this, null));
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			// Keeps the local position and throws on null here; Unity keeps the world position,
			// and null makes the object a root again.
			set { Engine.roots.Remove (this); parentTransform = value; value.children.Add (this); }
		}
		public Vector3 position {
			// Adds the parent's position only; Unity also applies the parents' rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform FindChild (string name) { return children.Find (t => t.name == name); }
	}

	public class Camera : Component
	{
		public Matrix4x4 projectionMatrix = Matrix4x4.Scale (new Vector3 (1, 1, 1));
		/// <summary>
		/// The first active camera of any tag; Unity returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.Active ().OfType<Camera> ().FirstOrDefault (); } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
	}
	public class Collider2D : Component
	{
		public bool isTrigger;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}
	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D
	{
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask)
		{
			// Only box colliders count, tested by centre and size; unlike Unity, offset, rotation
			// and scale are ignored.
			foreach (BoxCollider2D c in Engine.Active ().OfType<BoxCollider2D> ()) {
				Vector2 centre = c.transform.position;
				float dx = Math.Max (Math.Abs (point.x - centre.x) - c.size.x / 2, 0);
				float dy = Math.Max (Math.Abs (point.y - centre.y) - c.size.y / 2, 0);
				if ((layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius)
					return c;
			}
			return null;
		}
	}

	public struct LayerMask
	{
		static List<string> layers = new List<string> { "Default" };
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
		public static int NameToLayer (string layerName)
		{
			// An unknown name is added here; Unity returns -1 for it.
			if (!layers.Contains (layerName))
				layers.Add (layerName);
			return layers.IndexOf (layerName);
		}
	}

	public class Animator : Component
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		// Animation states are drawn by the engine; nothing here plays them.
		public void SetBool (string name, bool value) {}
		public void SetTrigger (string name) {}
	}
	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound: " + clip.name); }
	}
	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y); }
	}
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float d = Distance (current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}
		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	// Row-major 4x4 matrix.
	public struct Matrix4x4
	{
		float[] m;
		public float m00 { get { return m [0]; } }
		public static Matrix4x4 Scale (Vector3 v)
		{
			Matrix4x4 r = new Matrix4x4 { m = new float[16] };
			r.m [0] = v.x; r.m [5] = v.y; r.m [10] = v.z; r.m [15] = 1;
			return r;
		}
		public static Matrix4x4 operator * (Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 r = new Matrix4x4 { m = new float[16] };
			for (int i = 0; i < 16; i++)
				for (int k = 0; k < 4; k++)
					r.m [i] += a.m [i / 4 * 4 + k] * b.m [k * 4 + i % 4];
			return r;
		}
		public override string ToString () { return "m00=" + m00.ToString (CultureInfo.InvariantCulture); }
	}

	public static class Mathf
	{
		// Exact step of a critically damped spring (angular frequency 2 / smoothTime) over deltaTime.
		public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime)
		{
			float w = 2f / smoothTime, t = Time.deltaTime, c0 = current - target, c1 = currentVelocity + w * c0;
			float e = (float)Math.Exp (-w * t);
			currentVelocity = (c1 - w * (c0 + c1 * t)) * e;
			return target + (c0 + c1 * t) * e;
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed for every frame here; in Unity deltaTime changes from frame to frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum TouchPhase { Began }
	public struct Touch
	{
		public TouchPhase phase;
	}
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line, written at each change.
	public static class PlayerPrefs
	{
		const string Arquivo = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (Arquivo) ? File.ReadAllLines (Arquivo).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}
		public static int GetInt (string key)
		{
			int value;
			Prefs.TryGetValue (key, out value);
			return value;
		}
		public static void SetInt (string key, int value)
		{
			Prefs [key] = value;
			// Written at once; Unity writes on PlayerPrefs.Save or when the application quits.
			File.WriteAllLines (Arquivo, Prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static void LoadLevel (int index) { Engine.nextLevel = index; }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) {} }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) {} }
	public class SerializeField : Attribute {}

	/// <summary>
	/// The engine's own part: the scenes by build index, the root objects and the frame. A level asked
	/// for by Application.LoadLevel replaces the scene at the start of the next frame, after OnDestroy.
	/// </summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator routine; public float until; }

		public static List<Action> scenes = new List<Action> ();
		internal static List<Transform> roots = new List<Transform> ();
		internal static int nextLevel = -1;
		static List<Routine> routines = new List<Routine> ();
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Frame ()
		{
			if (nextLevel >= 0) {
				foreach (Component c in roots.ToArray ().SelectMany (t => Components (t, true)))
					if (c.awake) Call (c, "OnDestroy", null);
				roots.Clear ();
				routines.Clear ();
				scenes [nextLevel] ();
				nextLevel = -1;
			}
			Time.time += Time.deltaTime;
			foreach (Component c in Active ())
				if (!c.awake) { c.awake = true; Call (c, "Awake", null); }
			foreach (Component c in Active ())
				if (!c.started) { c.started = true; Call (c, "Start", null); }
			foreach (Component c in Active ())
				Call (c, "FixedUpdate", null);
			foreach (Rigidbody2D rb in Active ().OfType<Rigidbody2D> ())
				if (!rb.isKinematic)
					rb.transform.position += new Vector3 (rb.velocity.x, rb.velocity.y, 0) * Time.deltaTime;
			foreach (Component c in Active ())
				Call (c, "Update", null);
			foreach (Routine r in routines.ToArray ()) {
				if (r.until > Time.time)
					continue;
				routines.Remove (r);
				if (r.owner.gameObject.activeInHierarchy)
					Run (r.owner, r.routine);
			}
		}

		internal static void Run (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add (new Routine { owner = owner, routine = routine, until = Time.time + (wait == null ? 0 : wait.seconds) - 0.001f });
			}
		}

		internal static void Call (Component c, string methodName, object value)
		{
			MethodInfo m = c.GetType ().GetMethod (methodName, Flags);
			if (m != null)
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new [] { value });
		}

		internal static List<Component> Active ()
		{
			return roots.ToArray ().SelectMany (t => Components (t, false)).ToList ();
		}

		internal static IEnumerable<Component> Components (Transform t, bool includeInactive)
		{
			if (!includeInactive && !t.gameObject.activeSelf)
				return new Component[0];
			return t.gameObject.components.Concat (t.children.SelectMany (c => Components (c, includeInactive)));
		}
	}
}
