// Stand-in for the Unity engine's Transform: a child's world position is its parent's plus its local
// one; rotation is kept as Euler angles and does not turn the children.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = angles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		// As in Unity, a new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Unlike Unity, whose Find also follows a slash-separated path such as "a/b", this stub
		/// only compares the names of direct children.
		/// </summary>
		public Transform Find(string name) {
			foreach (Transform child in children) {
				if (child.name == name) return child;
			}
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		public int GetChildCount() { return children.Count; }

		public void Rotate(Vector3 eulers) { eulerAngles = angles + eulers; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Vector3 k = axis * (1f / (float)System.Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
			Vector3 v = position - point;
			float cos = (float)System.Math.Cos(angle * System.Math.PI / 180), sin = (float)System.Math.Sin(angle * System.Math.PI / 180);
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			position = point + v * cos + cross * sin + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
			eulerAngles = angles + k * angle;
		}

		static float Wrap(float a) { return ((a % 360) + 360) % 360; }
	}
}
