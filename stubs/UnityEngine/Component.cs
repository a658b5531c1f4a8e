// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the shortcuts of Unity 4
// (renderer, rigidbody, audio, collider, light, particleSystem), coroutines and Invoke.
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal virtual Component Clone(GameObject to) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			to.components.Add(c);
			return c;
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: switching it runs no OnEnable or OnDisable, which Unity's enabled
		/// property calls.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing, while Unity's StartCoroutine returns a Coroutine that another coroutine
		/// can yield on.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Routine(this, methodName, Time.time + time)); }

		public static void print(object message) { Debug.Log(message); }

		internal override Component Clone(GameObject to) {
			MonoBehaviour copy = (MonoBehaviour)base.Clone(to);
			copy.awoken = copy.started = false;
			return copy;
		}
	}
}
