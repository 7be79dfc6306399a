// Stand-in for the Unity engine (the host, not to be had here): only the types and members that the
// scripts and the example use, and a plain frame loop that the example drives through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here; Unity also clones components and other
			// objects.
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			return copy;
		}

		public static void Destroy (Object obj) {
			// Marks the object destroyed at once, where Unity waits until after the current update
			// loop.
			obj.destroyed = true;
			Engine.scene.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && Engine.scene.Contains(this) && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Awake and OnEnable wait for the next frame's Begin here; Unity runs them at once on an
		/// active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			if (component is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		List<MonoBehaviour> Behaviours () { return components.OfType<MonoBehaviour>().ToList(); }

		/// <summary>
		/// Turning an object off calls no OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			bool enable = value && !active;
			active = value;
			if (enable) {
				foreach (MonoBehaviour b in Behaviours()) if (b.woken) b.Call("OnEnable");
			}
		}

		/// <summary>
		/// A message that no method takes is dropped silently; Unity logs an error by default.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in Behaviours()) b.Call(methodName, value);
		}

		public static GameObject Find (string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }

		internal void Wake () {
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.woken) {
					b.woken = true;
					b.Call("Awake");
					b.Call("OnEnable");
				}
			}
		}

		internal GameObject Copy () {
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
			copy.components.Clear();
			foreach (Component c in components) {
				Component part = c.Clone(copy);
				if (part is Transform t) copy.transform = t;
				copy.components.Add(part);
			}
			foreach (Transform child in transform) child.gameObject.Copy().transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		internal virtual Component Clone (GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion rotation;
		List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Transform root { get { return parent ? parent.root : this; } }
		public Vector3 position {
			// Parent rotation and scale are ignored, unlike Unity.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		/// <summary>
		/// A null parent throws here, while Unity detaches the transform.
		/// </summary>
		public void SetParent (Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}

		// Moves by the offset as it is: rotation is not applied.
		public void Translate (float x, float y, float z) { localPosition += new Vector3(x, y, z); }

		public IEnumerator GetEnumerator () { return children.ToList().GetEnumerator(); }

		internal override Component Clone (GameObject owner) {
			Transform copy = (Transform)base.Clone(owner);
			copy.children = new List<Transform>();
			copy.parent = null;
			return copy;
		}
	}

	public class RectTransform : Transform { }

	public class MonoBehaviour : Component {
		internal bool woken, started;
		List<Routine> routines = new List<Routine>();

		class Routine {
			public IEnumerator body;
			public string name;
			public float wake;
		}

		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Step(Repeat(methodName, time, repeatRate), methodName); }
		public void CancelInvoke (string methodName) { routines.RemoveAll(r => r.name == methodName); }
		public void StartCoroutine (string methodName, object value = null) { Call(methodName, value); }

		IEnumerator Repeat (string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			Call(methodName);
			while (repeatRate > 0) {
				yield return new WaitForSeconds(repeatRate);
				Call(methodName);
			}
		}

		// Calls the named method with the value, if any; a method that returns IEnumerator runs as a coroutine.
		internal void Call (string method, object value = null) {
			object[] args = value == null ? new object[0] : new[] { value };
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(i => i.Name == method && i.GetParameters().Length == args.Length);
			if (m != null && m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator body) {
				Step(body, null);
			}
		}

		void Step (IEnumerator body, string name) {
			if (body.MoveNext()) {
				float wait = body.Current is WaitForSeconds w ? w.seconds : 0;
				routines.Add(new Routine { body = body, name = name, wake = Time.time + wait });
			}
		}

		internal void Resume () {
			foreach (Routine r in routines.Where(r => r.wake <= Time.time).ToList()) {
				if (routines.Remove(r)) Step(r.body, r.name);
			}
		}

		internal override Component Clone (GameObject owner) {
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.woken = copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}
	}

	// The host's side: the example builds scenes through build, runs frames of 0.02 s and taps keys.
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string next;
		public static Action<string> build;

		// Keeps the object out of the scene, as a prefab that Instantiate copies.
		public static void Prefab (GameObject prefab) { scene.Remove(prefab); }

		// The key is down, and up, in the next frame.
		public static void Tap (KeyCode key) { keys.Add(key); }

		internal static List<GameObject> Active () { return scene.Where(g => g.activeInHierarchy).ToList(); }

		static List<MonoBehaviour> Behaviours () { return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		static void Each (string method) {
			foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.activeInHierarchy) b.Call(method);
		}

		// A load asked for between frames, by the host's events, is done first.
		public static void Frame () {
			if (next != null) Load();
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Begin();
			foreach (Rigidbody r in Active().Select(g => g.GetComponent<Rigidbody>()).Where(r => r && !r.isKinematic)) {
				r.transform.position += r.velocity * Time.deltaTime;
			}
			Each("FixedUpdate");
			Each("Update");
			foreach (MonoBehaviour b in Behaviours()) b.Resume();
			GUI.rotation = 0;
			Each("OnGUI");
			keys.Clear();
			if (next != null) Load();
		}

		// Ends the scene's objects and has the host build the next one, which starts at once.
		static void Load () {
			foreach (GameObject g in scene) g.destroyed = true;
			scene.Clear();
			Application.loadedLevelName = next;
			next = null;
			build(Application.loadedLevelName);
			Begin();
		}

		// Awake and OnEnable of new components, then their Start.
		static void Begin () {
			foreach (GameObject g in Active()) g.Wake();
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator == (Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static readonly Quaternion identity;

		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color green = new Color(0, 1, 0, 1);

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color (Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		public static float Abs (float f) { return Math.Abs(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept in memory only, unlike Unity, which saves to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static int GetInt (string key) { return HasKey(key) ? (int)prefs[key] : 0; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static string GetString (string key) { return HasKey(key) ? (string)prefs[key] : ""; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// The scene is loaded at the end of the frame.
		public static void LoadLevel (string name) { Engine.next = name; }
		/// <summary>
		/// Only logs the address, where Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log("open " + url); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, unlike Unity's real screen.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public class Texture2D : Object { }

	public static class GUI {
		// The rotation that later draws get; it is reset each frame before OnGUI.
		public static float rotation;

		/// <summary>
		/// Draws nothing.
		/// </summary>
		public static void DrawTexture (Rect position, Texture2D image) { }
	}

	public static class GUIUtility {
		/// <summary>
		/// Adds the angle and ignores the pivot; Unity rotates the GUI matrix around that point.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) { GUI.rotation += angle; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		/// <summary>
		/// Only sets the flag, which nothing resets; no sound plays.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// useGravity starts false here but true in Unity, and the frame loop applies no gravity.
		/// </summary>
		public bool isKinematic, useGravity;
	}

	/// <summary>
	/// No contact is detected; collisions come only from sent messages.
	/// </summary>
	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
		public Collision (GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class Material {
		public Color color;
		/// <summary>
		/// The property name is ignored; any name sets the colour.
		/// </summary>
		public void SetColor (string name, Color value) { color = value; }
	}

	public class Renderer : Component {
		public Material material = new Material();
	}
}
