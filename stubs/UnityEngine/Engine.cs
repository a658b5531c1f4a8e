// The stand-in engine's own entry, through which the host under play/ does Unity's part: it loads a
// scene by handing its name to the host's builder, runs frames (Start, FixedUpdate with plain
// physics, Update, Invoke, coroutines, then the destroys and a requested level load) and feeds Input.
// Unity is not to be had here; this is a plain runtime for the game's scripts, with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string method;
			public float time;
			public int frame;
			public bool done;
			public Routine(MonoBehaviour owner, string method, float time) { this.owner = owner; this.method = method; this.time = time; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static float fixedClock;
		static int frame;
		internal static string levelToLoad;

		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> buildScene;
		public static string scene { get; private set; }
		public static bool quit;
		/// <summary>Unscaled seconds run so far.</summary>
		public static float realTime { get; private set; }
		public static string prefsPath = "prefs.txt";

		/// <summary>Ends the current scene's objects and builds the named one; Awake runs once all exist.</summary>
		public static void Load(string name) {
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) Kill(go);
			}
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			scene = name;
			Time.timeSinceLevelLoad = 0;
			building = true;
			try {
				buildScene(name);
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null) Wake(go);
			}
		}

		/// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
		public static GameObject Asset(GameObject go) {
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
			return go;
		}

		public static GameObject Find(string name) { return objects.Find(go => go.name == name); }

		public static void Press(KeyCode key) { Input.key = key; }

		public static void Touch(Vector3 screenPosition) {
			Input.mousePosition = screenPosition;
			Input.mouseDown = true;
		}

		public static void Frame() {
			frame++;
			float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
			realTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Starts();
			for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime) {
				foreach (MonoBehaviour m in Live()) {
					if (m.started && Running(m)) Call(m, "FixedUpdate", null);
				}
				foreach (GameObject go in objects.ToArray()) {
					Rigidbody body = go.GetComponent<Rigidbody>();
					if (body != null && go.activeInHierarchy) body.Step(Time.fixedDeltaTime);
				}
			}
			foreach (MonoBehaviour m in Live()) {
				if (m.started && Running(m)) Call(m, "Update", null);
			}
			foreach (Routine r in invokes.ToArray()) {
				if (Time.time < r.time) continue;
				invokes.Remove(r);
				if (r.owner && !Call(r.owner, r.method, null)) Debug.LogError("Trying to Invoke method: " + r.owner.GetType().Name + "." + r.method + " couldn't be called.");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.done && r.frame <= frame && Time.time >= r.time) Step(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
				if (Time.time < d.Value) continue;
				destroys.Remove(d);
				Kill(d.Key);
			}
			Input.key = KeyCode.None;
			Input.mouseDown = false;
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
		}

		/// <summary>Runs Start on each object switched on since it last ran, as before a frame's tap.</summary>
		public static void Starts() {
			foreach (MonoBehaviour m in Live()) {
				if (!m.started && Running(m)) {
					m.started = true;
					Call(m, "Start", null);
				}
			}
		}

		static List<MonoBehaviour> Live() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) live.Add((MonoBehaviour)c);
				}
			}
			return live;
		}

		static bool Running(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

		// Awake runs once for each component of an active object: after a scene is built, when a
		// component is added or copied, and when its object is switched on.
		internal static void Wake(GameObject go) {
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.awoken) {
					m.awoken = true;
					Call(m, "Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void Kill(Object obj) {
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null)) {
				Component c = (Component)obj;
				Ended(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in go.components.ToArray()) Ended(c);
			go.transform.parent = null;
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Ended(Component c) {
			if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy", null);
			c.destroyed = true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine(owner, null, 0);
			r.body = body;
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Routine r in routines) {
				if (r.owner == owner) r.done = true;
			}
		}

		// A coroutine ends with its object: destroyed or switched off, as in Unity.
		static void Step(Routine r) {
			try {
				r.done = !r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext();
			} catch (Exception e) {
				Report(e);
				r.done = true;
			}
			if (r.done) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.time = Time.time + (wait != null ? wait.seconds : 0);
			r.frame = frame + 1;
		}

		/// <summary>Calls a method by name, private ones too, with no parameter or one; false if there is none.</summary>
		internal static bool Call(MonoBehaviour m, string name, object value) {
			string key = m.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = m.GetType(); t != null && method == null; t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) method = candidate;
					}
				}
				methods[key] = method;
			}
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			try {
				method.Invoke(m, parameters.Length == 0 ? null : new object[] { Coerce(value, parameters[0].ParameterType) });
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
			return true;
		}

		static object Coerce(object value, Type type) {
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.Parse(type, value.ToString());
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		// As in Unity, an exception in a script is printed and the frame goes on.
		static void Report(Exception e) {
			string[] lines = e.ToString().Split('\n');
			Debug.LogError(lines[0].Trim() + (lines.Length > 1 ? " " + lines[1].Trim() : ""));
		}
	}
}
