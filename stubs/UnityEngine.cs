// A plain stand-in for the Unity engine (4.6-era API), which is not rebuilt here: only the members
// that src/ uses, doing for these scripts what the engine does, plus the host calls in Host that the
// example's start needs. No physics, rendering or sound is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public static implicit operator bool (Object obj) { return obj != null; }
	}

	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this("New Game Object") { }
		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = Attach(new Transform());
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		T Attach<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = Attach(new T());
			// Before Host.Load this stub defers Awake and OnEnable to Load, unlike Unity, which
			// calls Awake at once when a script is added to an active object.
			if (Host.loaded && activeInHierarchy && component is MonoBehaviour) (component as MonoBehaviour).Wake();
			return component;
		}

		internal List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		public void SendMessage (string methodName, object value = null) {
			// A message with no receiver is silently ignored here, unlike Unity, whose SendMessage
			// logs an error by default when no script has the method.
			foreach (MonoBehaviour m in Behaviours()) m.Call(methodName, value);
		}

		public static GameObject Find (string name) {
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Host.loaded && was != activeInHierarchy) Changed(value);
		}

		internal void Wake () {
			foreach (MonoBehaviour m in Behaviours()) m.Wake();
		}

		void Changed (bool on) {
			if (on) Wake();
			else foreach (MonoBehaviour m in Behaviours()) {
				if (m.awake && m.enabled) m.Call("OnDisable");
				Coroutine.Stop(m, null);
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf) child.gameObject.Changed(on);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T> (Transform t, List<T> list) where T : Component {
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T) list.Add((T)c);
			foreach (Transform child in t.children) Collect(child, list);
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Position and rotation here ignore scale, unlike Unity, where a parent's localScale
			// also scales its children's world positions.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public Transform Find (string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild (string path) {
			return Find(path);
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && m.awake && gameObject.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		internal void Wake () {
			if (!awake) {
				awake = true;
				Call("Awake");
			}
			if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
		}

		// Messages are found by reflection on public and private methods, as the engine does.
		internal object Call (string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null) return null;
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 0) return method.Invoke(this, null);
			Type type = parameters[0].ParameterType;
			if (value != null && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type);
			return method.Invoke(this, new object[] { value });
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Coroutine.Start(this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName) {
			return Coroutine.Start(this, (IEnumerator)Call(methodName), methodName);
		}

		public void StopCoroutine (string methodName) {
			Coroutine.Stop(this, methodName);
		}

		public void StopAllCoroutines () {
			Coroutine.Stop(this, null);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Runs at once up to the first yield; WaitForSeconds resumes after that much scaled time, any
	// other value in the next frame.
	public class Coroutine
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		MonoBehaviour owner;
		IEnumerator body;
		string name;
		double resumeAt;
		int resumeFrame;
		bool stopped;

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator body, string name) {
			Coroutine c = new Coroutine { owner = owner, body = body, name = name };
			running.Add(c);
			c.Step();
			return c;
		}

		void Step () {
			if (!body.MoveNext()) stopped = true;
			if (stopped) {
				running.Remove(this);
				return;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
			resumeFrame = Host.frame + 1;
		}

		internal static void Stop (MonoBehaviour owner, string name) {
			foreach (Coroutine c in running.ToArray()) {
				if (c.owner == owner && (name == null || c.name == name)) {
					c.stopped = true;
					running.Remove(c);
				}
			}
		}

		internal static void ResumeAll () {
			foreach (Coroutine c in running.ToArray()) {
				if (!c.stopped && Host.frame >= c.resumeFrame && Time.now + 1e-6 >= c.resumeAt) c.Step();
			}
		}
	}

	// The stand-in's own host calls, not Unity's: what the engine does for a loaded scene.
	public static class Host
	{
		internal static bool loaded;
		internal static int frame;

		// Wakes every active object built so far (Awake, OnEnable), in the order they were made.
		public static void Load () {
			loaded = true;
			for (int i = 0; i < GameObject.all.Count; i++) {
				if (GameObject.all[i].activeInHierarchy) GameObject.all[i].Wake();
			}
		}

		// One frame of the given length: Time, Start and Update, agents, then coroutines.
		public static void Frame (float seconds) {
			frame++;
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (GameObject g in GameObject.all.ToArray()) {
				foreach (MonoBehaviour m in g.Behaviours()) {
					if (!g.activeInHierarchy || !m.enabled) continue;
					if (!m.started) {
						m.started = true;
						m.Call("Start");
					}
					m.Call("Update");
				}
			}
			foreach (GameObject g in GameObject.all.ToArray()) {
				NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
				if (agent != null && g.activeInHierarchy && agent.enabled) agent.Move(Time.deltaTime);
			}
			Coroutine.ResumeAll();
			Input.down.Clear();
		}

		// GetKeyDown(key) is true in the next frame.
		public static void Press (KeyCode key) {
			Input.pressed.Add(key);
		}

		// Forgets the scene and every static, so that a fresh scene can be built.
		public static void Clear () {
			GameObject.all.Clear();
			Coroutine.running.Clear();
			loaded = false;
			frame = 0;
			Time.now = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.pressed.Clear();
			Input.down.Clear();
			QualitySettings.SetQualityLevel(0);
			RenderSettings.skybox = null;
			AudioListener.volume = 1;
			Screen.lockCursor = false;
			PlayerPrefs.values.Clear();
		}
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float timeScale = 1;
	}

	public enum KeyCode { P, I, O, M, Alpha1, Alpha2, Keypad1, Keypad2 }

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range (int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)(random.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Mathf
	{
		public static float Floor (float f) { return (float)Math.Floor(f); }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// Turns about y to face the direction, then tilts about x, with y up.
		public static Quaternion LookRotation (Vector3 forward) {
			float length = forward.magnitude;
			if (length == 0) return identity;
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = -Math.Asin(forward.y / length) / 2;
			return new Quaternion(0, (float)Math.Sin(yaw), 0, (float)Math.Cos(yaw)) * new Quaternion((float)Math.Sin(pitch), 0, 0, (float)Math.Cos(pitch));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Camera : Behaviour { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor (string property, Color color) { values[property] = color; }
		public Color GetColor (string property) { return (Color)values[property]; }
		public void SetTextureOffset (string property, Vector2 offset) { values[property + ".offset"] = offset; }
		public Vector2 GetTextureOffset (string property) { return (Vector2)values[property + ".offset"]; }
		public void SetTextureScale (string property, Vector2 scale) { values[property + ".scale"] = scale; }
		public Vector2 GetTextureScale (string property) { return (Vector2)values[property + ".scale"]; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int maxParticles = 1000;
		public float emissionRate = 10;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		// The stand-in's own: the last clip given to PlayOneShot, which leaves isPlaying alone.
		public AudioClip lastOneShot;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip, float volumeScale) { lastOneShot = clip; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string clipName] {
			get {
				// A clip name never seen creates a new state here, unlike Unity, which returns
				// null for a name the Animation does not hold.
				if (!states.ContainsKey(clipName)) states[clipName] = new AnimationState();
				return states[clipName];
			}
		}

		/// <summary>
		/// Play always returns true and only records the name, unlike Unity, which returns false
		/// when no clip of that name exists. IsPlaying stays true for the last name, since nothing
		/// ever ends.
		/// </summary>
		public bool Play (string clipName) { playing = clipName; return true; }
		public void CrossFade (string clipName) { playing = clipName; }
		public bool IsPlaying (string clipName) { return playing == clipName; }
	}

	// Moves its transform straight toward the destination, with no mesh to walk around.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool stopped = true;

		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

		// A new destination sets a stopped agent moving again, as in the 4.x engine.
		public bool SetDestination (Vector3 target) {
			destination = target;
			stopped = false;
			return true;
		}

		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }

		internal void Move (float deltaTime) {
			float distance = remainingDistance;
			if (stopped || distance == 0) return;
			transform.position = transform.position + (destination - transform.position) * (Math.Min(speed * deltaTime, distance) / distance);
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static int antiAliasing;
		// Each level brings its own anti-aliasing: here 2 from level 3 up, as the scripts' first label
		// expects, and none below.
		public static void SetQualityLevel (int index) { level = index; antiAliasing = index >= 3 ? 2 : 0; }
		public static int GetQualityLevel () { return level; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString (string key, string defaultValue = "") { return values.ContainsKey(key) ? values[key] : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
	}

	// The web page these calls speak to is not here: each prints one line with what it was asked.
	public static class Application
	{
		public static void OpenURL (string url) { Console.WriteLine("Application.OpenURL(" + url + ")"); }
		public static void ExternalEval (string script) { Console.WriteLine("Application.ExternalEval(" + script + ")"); }
		public static void ExternalCall (string functionName, params object[] args) {
			Console.WriteLine("Application.ExternalCall(" + functionName + ", " + string.Join(", ", args) + ")");
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}
}
