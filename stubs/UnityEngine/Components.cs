// Stand-ins for the Unity engine's built-in components the game's scripts use. Plain: a Rigidbody
// falls under gravity on each fixed step, a Camera maps world and screen orthographically, a
// ParticleSystem is alive until its duration has played; nothing is drawn or heard.
namespace UnityEngine {
	public enum RigidbodyInterpolation { None, Interpolate }

	public enum WrapMode { Default, Once, Loop }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public RigidbodyInterpolation interpolation;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		// A force acts over one fixed step on a body of mass 1; a kinematic body takes none.
		public void AddForce(Vector3 force) {
			if (!isKinematic) velocity = velocity + force * Time.fixedDeltaTime;
		}

		// The project's physics settings are not in this code: this gravity lets a piece launched by
		// Spawner cross the screen.
		internal void Step(float dt) {
			if (isKinematic) return;
			velocity = velocity + new Vector3(0, -1.5f, 0) * dt;
			transform.position = transform.position + velocity * dt;
			transform.eulerAngles = transform.eulerAngles + angularVelocity * (57.29578f * dt);
		}
	}

	public class Camera : Behaviour {
		const float orthographicSize = 6;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		float pixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 eye = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - eye.x) * pixelsPerUnit, Screen.height / 2f + (p.y - eye.y) * pixelsPerUnit, p.z - eye.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (s.x - Screen.width / 2f) / pixelsPerUnit, eye.y + (s.y - Screen.height / 2f) / pixelsPerUnit, eye.z + s.z);
		}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		// Each copy gets its own material, as renderer.material gives in Unity.
		internal override Component Clone(GameObject to) {
			Renderer copy = (Renderer)base.Clone(to);
			copy.material = new Material { color = material.color, mainTexture = material.mainTexture };
			return copy;
		}
	}

	public class TrailRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer {}

	public class Animation : Behaviour {}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class ParticleSystem : Component {
		const float duration = 1;
		float born = Time.time;

		public bool IsAlive(bool withChildren) {
			if (Time.time - born < duration) return true;
			if (withChildren) {
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) {
					if (p != this && p.IsAlive(false)) return true;
				}
			}
			return false;
		}

		internal override Component Clone(GameObject to) {
			ParticleSystem copy = (ParticleSystem)base.Clone(to);
			copy.born = Time.time;
			return copy;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {}

		public void Stop() {}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1;
	}

	public class TextAsset : Object {
		public string text;
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public sealed class RequireComponent : System.Attribute {
		public RequireComponent(System.Type requiredComponent) {}
	}
}
