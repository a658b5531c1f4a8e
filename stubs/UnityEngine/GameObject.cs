// Stand-in for the Unity engine's GameObject: components, tag, layer, the active flag, messages by
// name and the lookups the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		/// <summary>
		/// Any string is taken here; Unity throws when a tag not defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public bool active {
			get { return activeInHierarchy; }
			// Switching on only runs Awake for components not yet woken; unlike Unity, no OnEnable
			// or OnDisable is called either way.
			set { activeSelf = value; Engine.Wake(this); }
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActiveRecursively(bool state) {
			foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.gameObject.activeSelf = state;
			Engine.Wake(this);
		}

		/// <summary>
		/// The name is matched whole; Unity's Find also takes a path through parents separated by
		/// '/'.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		// Unity finds components on active objects only.
		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component {
			if (includeInactive || activeInHierarchy) {
				foreach (Component c in components) {
					if (c is T) found.Add((T)c);
				}
			}
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		// A message that no component receives prints an error, as Unity does.
		public void SendMessage(string methodName, object value = null) {
			if (!Send(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && Engine.Call((MonoBehaviour)c, methodName, value)) received = true;
			}
			return received;
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelf = activeSelf;
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component c in components) {
				if (c != transform) copies[c] = c.Clone(copy);
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, copies);
			return copy;
		}
	}
}
