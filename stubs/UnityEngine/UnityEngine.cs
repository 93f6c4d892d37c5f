// A plain stand-in for the Unity engine (its old 4.x API), which can't run here: only the members that
// the scripts call, plus the little that plays the engine's loop. It renders nothing and has no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Keeps the angles exactly as set, even negative or above 360; Unity's eulerAngles returns
		/// them in the 0 to 360 range.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	public class GameObject
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); scene.Add (this); }
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public static GameObject Find (string name) { return scene.Find (o => o.activeSelf && o.name == name); }

		/// <summary>Calls the method, public or not, on each of the object's MonoBehaviours that has it.</summary>
		public void SendMessage (string method, object value = null)
		{
			bool found = false;
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ())
				found |= b.Call (method, value);
			// Throws when no behaviour has the method; Unity's SendMessage only logs an error by
			// default.
			if (!found) throw new MissingMethodException (name + " has no receiver for " + method);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags AnyMethod = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal bool started;

		internal bool Call (string method, object value = null)
		{
			var m = GetType ().GetMethod (method, AnyMethod);
			if (m == null) return false;
			try { m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw (); }
			return true;
		}

		/// <summary>Runs the coroutine to its first yield now; the loop resumes it when its wait is over.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.Step (new Engine.Routine { body = routine }); }
		public void StartCoroutine (string method)
		{
			StartCoroutine ((IEnumerator)GetType ().GetMethod (method, AnyMethod).Invoke (this, null));
		}
	}

	/// <summary>The engine's loop, which the host plays one frame at a time.</summary>
	public static class Engine
	{
		internal class Routine { public IEnumerator body; public double wake; }
		internal static List<Routine> routines = new List<Routine> ();
		static double now;

		internal static void Step (Routine r)
		{
			routines.Remove (r);
			if (!r.body.MoveNext ()) return;
			var wait = r.body.Current as WaitForSeconds;
			r.wake = now + (wait == null ? 0 : wait.seconds);
			routines.Add (r);
		}

		/// <summary>Plays one frame: Awake then Start on behaviours that come up, Update, then the due coroutines.</summary>
		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			var live = GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			var fresh = live.Where (b => !b.started).ToList ();
			foreach (var b in fresh) b.Call ("Awake");
			// Calls Start on disabled behaviours as well; Unity runs Start only once a script is
			// enabled.
			foreach (var b in fresh) { b.started = true; b.Call ("Start"); }
			foreach (var b in live.Where (b => b.enabled)) b.Call ("Update");
			foreach (var r in routines.Where (r => r.wake <= now + 1e-6).ToList ())
				if (routines.Contains (r)) Step (r);
			Input.keys.Clear ();
		}
	}

	public class Transform : Component
	{
		List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation;
		/// <summary>No hierarchy math: a position is the object's own.</summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		/// <summary>
		/// Setting null throws here, and the old parent keeps the child in its list; Unity detaches
		/// the object on null and moves it between parents.
		/// </summary>
		public Transform parent { get { return parentTransform; } set { parentTransform = value; value.children.Add (this); } }
		public Transform GetChild (int index) { return children[index]; }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 target)
		{
			double x = target.x - position.x, y = target.y - position.y, z = target.z - position.z;
			localRotation = Quaternion.Euler (Degrees (Math.Atan2 (-y, Math.Sqrt (x * x + z * z))), Degrees (Math.Atan2 (x, z)), 0);
		}

		/// <summary>Moves along the object's own axes, turned as Unity turns them: about z, then x, then y.</summary>
		public void Translate (float x, float y, float z)
		{
			var e = localRotation.eulerAngles;
			double rz = e.z * Math.PI / 180, rx = e.x * Math.PI / 180, ry = e.y * Math.PI / 180;
			double x1 = x * Math.Cos (rz) - y * Math.Sin (rz), y1 = x * Math.Sin (rz) + y * Math.Cos (rz);
			double y2 = y1 * Math.Cos (rx) - z * Math.Sin (rx), z2 = y1 * Math.Sin (rx) + z * Math.Cos (rx);
			position = new Vector3 (position.x + (float)(x1 * Math.Cos (ry) + z2 * Math.Sin (ry)), position.y + (float)y2,
				position.z + (float)(z2 * Math.Cos (ry) - x1 * Math.Sin (ry)));
		}

		public void Rotate (float x, float y, float z)
		{
			var e = localRotation.eulerAngles;
			localRotation = Quaternion.Euler (e.x + x, e.y + y, e.z + z);
		}

		static float Degrees (double radians) { return (float)(radians * 180 / Math.PI); }
	}

	public class Collider : Component { }
	public class Collision { public Collider collider; }
	public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic; }
	public class Renderer : Component { public Material material = new Material (); }
	public class Material { public Texture mainTexture; }
	public class Texture { public string name; }
	public class TextMesh : Component { public string text; }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Time { public static float deltaTime; }
	public static class Mathf { public static float Floor (float f) { return (float)Math.Floor (f); } }
	public static class Screen { public static int width = 960, height = 640; }

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		/// <summary>The host presses a key; it counts until the end of the next frame.</summary>
		public static void Press (KeyCode key) { keys.Add (key); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; private set; }
		public static NetworkReachability internetReachability;
		/// <summary>The host's part: builds the objects of the scene being loaded.</summary>
		public static Action<string> sceneBuilder;

		public static void LoadLevel (string name)
		{
			GameObject.scene.Clear ();
			Engine.routines.Clear ();
			loadedLevelName = name;
			if (sceneBuilder != null) sceneBuilder (name);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept only in memory for the process's life; Unity saves these to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Image : Component { public float fillAmount = 1; }
}
