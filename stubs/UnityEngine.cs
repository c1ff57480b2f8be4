// Stand-in for the Unity engine (UnityEngine), which can't be had here: not Unity's code, only the
// members that the game scripts in src/ call, doing the engine's work they rely on, plus Engine,
// the few calls that a host needs to build a scene and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		internal bool destroyed;
		// As in Unity, a destroyed object's name can't be read.
		public virtual string name {
			get { if (destroyed) throw new MissingReferenceException("The " + GetType().Name + " has been destroyed."); return objectName; }
			set { objectName = value; }
		}
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.CloneTree(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.AwakeTree();
			return copy;
		}

		/// <summary>
		/// In this stub only a GameObject is destroyed, at once, and OnDestroy is sent right away.
		/// Unity also destroys a component passed here, and it delays destruction until the end of
		/// the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) go.Remove();
		}
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) { }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			transform.Bind(this);
			components.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// This stub sends no OnEnable or OnDisable on a change of state, which Unity does.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) AwakeTree();
			else foreach (GameObject go in Tree(false)) foreach (MonoBehaviour mb in go.Scripts) mb.StopAllCoroutines();
		}

		internal MonoBehaviour[] Scripts { get { return components.OfType<MonoBehaviour>().ToArray(); } }

		// Calls that method by name on every script of this object.
		internal void Send(string methodName, params object[] args) {
			foreach (MonoBehaviour mb in Scripts) mb.Call(methodName, args);
		}

		internal IEnumerable<GameObject> Tree(bool activeOnly) {
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				if (!activeOnly || child.gameObject.activeSelf)
					foreach (GameObject go in child.gameObject.Tree(activeOnly)) yield return go;
		}

		internal void AwakeTree() {
			if (!Engine.live || !activeInHierarchy) return;
			foreach (GameObject go in Tree(true).ToArray())
				foreach (MonoBehaviour mb in go.Scripts)
					if (!mb.awoken) { mb.awoken = true; mb.Call("Awake"); }
		}

		internal GameObject CloneTree(Transform parent) {
			GameObject copy = new GameObject(name) { layer = layer, tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.SetParent(parent);
			foreach (Component c in components) if (!(c is Transform)) copy.components.Add(c.CloneFor(copy));
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform);
			return copy;
		}

		internal void Remove() {
			GameObject[] tree = Tree(false).ToArray();
			foreach (GameObject go in tree) foreach (MonoBehaviour mb in go.Scripts) if (mb.awoken) mb.Call("OnDestroy");
			foreach (GameObject go in tree) {
				foreach (MonoBehaviour mb in go.Scripts) mb.StopAllCoroutines();
				go.destroyed = true;
				Engine.objects.Remove(go);
			}
			transform.SetParent(null);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.Bind(this);
			components.Add(c);
			AwakeTree();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return Tree(true).SelectMany(go => go.components.OfType<T>()).ToArray(); }

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void BroadcastMessage(string methodName) {
			if (!activeInHierarchy) return;
			foreach (GameObject go in Tree(true).ToArray()) go.Send(methodName);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal void Bind(GameObject go) { gameObject = go; }

		internal virtual Component CloneFor(GameObject go) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
	}

	public enum Space { World, Self }

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 euler;
		public Vector3 localPosition;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		// World position: a child moves with its parent (rotation and scale are not modelled).
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return new Quaternion { eulerAngles = euler }; } set { euler = value.eulerAngles; } }
		public Vector3 eulerAngles { get { return euler; } }

		/// <summary>
		/// This stub ignores relativeTo and adds the angles axis by axis modulo 360, so a negative
		/// turn gives a negative angle, where Unity's eulerAngles reads from 0 to 360.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
			euler = new Vector3((euler.x + xAngle) % 360f, (euler.y + yAngle) % 360f, (euler.z + zAngle) % 360f);
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal override Component CloneFor(GameObject go) {
			MonoBehaviour mb = (MonoBehaviour)base.CloneFor(go);
			mb.awoken = mb.started = false;
			mb.routines = new List<Coroutine>();
			return mb;
		}

		// Unity finds its messages by name, private methods too.
		internal object Call(string methodName, params object[] args) {
			string key = GetType().FullName + "." + methodName + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(routine);
			routines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Call(methodName)); }

		public void StopCoroutine(Coroutine routine) {
			if (routine != null) routine.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in routines) c.done = true;
			routines.Clear();
		}
	}

	public class Coroutine {
		readonly IEnumerator routine;
		internal bool done;
		internal double resumeAt;
		internal int resumeFrame;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal bool Ready { get { return !done && Engine.frame >= resumeFrame && Time.now + 1e-6 >= resumeAt; } }

		internal void Step() {
			bool more = false;
			try { more = !done && routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); }
			if (!more) { done = true; return; }
			// In this stub any yielded value other than WaitForSeconds, including a nested
			// coroutine, resumes one frame later; Unity waits for a yielded coroutine to finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			resumeAt = Time.now + (wait == null ? 0 : wait.seconds);
			resumeFrame = Engine.frame + 1;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		// Length of one frame in unscaled seconds.
		public static float frameLength = 0.02f;
		internal static double now;
		internal static bool inFixedStep;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameLength * timeScale; } }
	}

	public static class Input {
		static bool held, up;
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 exists in this stub, and any other button reads false, where Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		// Host: the pointer at screen point (x, y), pressed or not.
		public static void SetMouse(float x, float y, bool pressed) {
			mousePosition = new Vector3(x, y, 0f);
			if (held && !pressed) up = true;
			held = pressed;
		}

		internal static void EndFrame() { up = false; }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// In this stub the values live only in memory for one run; Unity stores them on disk
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static string GetString(string key) { string v; return strings.TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static void DeleteAll() { ints.Clear(); strings.Clear(); }
		public static IEnumerable<string> Saved() {
			return ints.Select(p => p.Key + "=" + p.Value).Concat(strings.Select(p => p.Key + "=\"" + p.Value + "\"")).OrderBy(s => s);
		}
	}

	public enum SystemLanguage { English, Portuguese, Spanish }

	public static class Application {
		public static void LoadLevel(string name) { Engine.pending = name; }

		public static SystemLanguage systemLanguage {
			get {
				// This stub maps only Spanish and Portuguese, and every other language reads as
				// English, where Unity reports that language.
				string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				return lang == "es" ? SystemLanguage.Spanish : lang == "pt" ? SystemLanguage.Portuguese : SystemLanguage.English;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		// As in Unity, a script's exception is logged and the frame goes on.
		public static void LogException(Exception exception) { Console.WriteLine(exception.GetType().Name + ": " + exception.Message); }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static Color LerpUnclamped(Color a, Color b, float t) {
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(string name) { this.name = name; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.black; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(string name) { this.name = name; }
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Sprite(string name, Texture2D texture) { this.name = name; this.texture = texture; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = new Material[0];
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		/// <summary>
		/// In this stub isPlaying stays true once Play is called and no clip plays; in Unity it
		/// turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Debug.Log("sound: " + name); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// This stub returns the camera of the first active object that has one, whatever its tag;
		/// Unity's Camera.main takes only a camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		// A top-down camera, one screen unit to one world unit: screen (x, y) looks straight down
		// onto world (x, z = y).
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(new Vector3(position.x, transform.position.y, position.y), Vector3.down);
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		internal virtual Vector3 Min { get { return transform.position; } }
		internal virtual Vector3 Max { get { return transform.position; } }
		internal bool Live { get { return gameObject.activeInHierarchy; } }
		internal bool Contains(Vector3 p) { return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z; }
		internal bool OverlapsXZ(Collider o) { return Min.x < o.Max.x && o.Min.x < Max.x && Min.z < o.Max.z && o.Min.z < Max.z; }
		internal bool Overlaps(Collider o) { return OverlapsXZ(o) && Min.y < o.Max.y && o.Min.y < Max.y; }
	}

	// An axis-aligned box; rotation and scale are not modelled.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override Vector3 Min { get { return transform.position + center - size / 2f; } }
		internal override Vector3 Max { get { return transform.position + center + size / 2f; } }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public float distance { get; internal set; }
	}

	public static class Physics {
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders() {
			return Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
		}

		// The nearest live collider on the mask within maxDistance; a box holding the ray's origin
		// is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(ray.origin)) continue;
				float near = 0f, far = float.PositiveInfinity;
				Vector3 min = c.Min, max = c.Max;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++) {
					float o = ray.origin[axis], d = ray.direction[axis];
					if (Math.Abs(d) < 1e-9f) { miss = o < min[axis] || o > max[axis]; continue; }
					float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near <= maxDistance && (!found || near < hitInfo.distance)) {
					hitInfo = new RaycastHit { collider = c, distance = near };
					found = true;
				}
			}
			return found;
		}

		// One fixed step: bodies under gravity fall until they rest on a solid collider, then
		// triggers report bodies that start or stop overlapping them.
		internal static void Step(float dt) {
			List<Collider> all = Colliders();
			foreach (Rigidbody rb in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToArray()) {
				Collider own = rb.GetComponent<Collider>();
				if (!rb.useGravity || rb.isKinematic || own == null) continue;
				float bottom = own.Min.y, floor = float.NegativeInfinity;
				foreach (Collider c in all)
					if (!c.isTrigger && c.gameObject != rb.gameObject && c.OverlapsXZ(own) && c.Max.y <= bottom + 1e-4f) floor = Math.Max(floor, c.Max.y);
				// This stub applies only vertical velocity: x and z velocity and angularVelocity
				// never move a body, unlike Unity's physics.
				rb.velocity.y -= 9.81f * dt;
				float dy = rb.velocity.y * dt;
				if (bottom + dy <= floor) { dy = floor - bottom; rb.velocity = Vector3.zero; }
				rb.transform.position += new Vector3(0f, dy, 0f);
			}
			HashSet<Collider> bodied = new HashSet<Collider>(all.Where(c => c.GetComponentInParent<Rigidbody>() != null));
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider t in all.Where(c => c.isTrigger))
				foreach (Collider c in all)
					if (c.gameObject != t.gameObject && (bodied.Contains(c) || bodied.Contains(t)) && t.Overlaps(c))
						now.Add(Tuple.Create(t, c));
			foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToArray()) Send("OnTriggerExit", pair);
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Send("OnTriggerEnter", pair);
			touching = now;
		}

		static void Send(string message, Tuple<Collider, Collider> pair) {
			pair.Item1.gameObject.Send(message, pair.Item2);
			pair.Item2.gameObject.Send(message, pair.Item1);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	// Host side: scenes registered by name, loaded, and run frame by frame.
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool live;
		internal static string pending;
		internal static int frame;
		static double fixedTime;
		public static string scene { get; private set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Register(string name, Action build) { scenes[name] = build; }

		// An object outside the scene, to be copied with Instantiate.
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		public static bool Load(string name) {
			pending = null;
			if (!scenes.ContainsKey(name)) return false;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) go.Remove();
			Physics.touching.Clear();
			live = false;
			scene = name;
			scenes[name]();
			live = true;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) go.AwakeTree();
			return true;
		}

		static IEnumerable<MonoBehaviour> Running() {
			return objects.ToArray().SelectMany(o => o.Scripts).Where(mb => mb.gameObject.activeInHierarchy);
		}

		public static void Frame() {
			frame++;
			Time.now += Time.frameLength * Time.timeScale;
			foreach (MonoBehaviour mb in Running().Where(m => !m.started).ToArray()) { mb.started = true; mb.Call("Start"); }
			Time.inFixedStep = true;
			while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6) {
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Running().Where(m => m.started).ToArray()) mb.Call("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.inFixedStep = false;
			// This stub calls no LateUpdate after Update, which Unity does each frame.
			foreach (MonoBehaviour mb in Running().Where(m => m.started).ToArray()) if (mb.gameObject.activeInHierarchy) mb.Call("Update");
			foreach (MonoBehaviour mb in objects.ToArray().SelectMany(o => o.Scripts).ToArray()) {
				foreach (Coroutine c in mb.routines.ToArray()) if (c.Ready) c.Step();
				mb.routines.RemoveAll(c => c.done);
			}
			Input.EndFrame();
			string next = pending;
			if (next != null && !Load(next)) Debug.Log("no scene named " + next);
		}

		public static void Run(float seconds) {
			for (float t = 0f; t < seconds - 1e-4f; t += Time.frameLength) Frame();
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() {
			if (calls == null) return;
			foreach (UnityAction call in calls.GetInvocationList()) {
				try { call(); } catch (System.Exception e) { Debug.LogException(e); }
			}
		}
	}
}
