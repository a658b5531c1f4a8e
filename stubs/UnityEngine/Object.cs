// Stand-in for the Unity engine's UnityEngine.Object (Unity itself is not to be had here): a name,
// Destroy at the end of the frame, a destroyed object comparing equal to null as in Unity, and
// Instantiate as a deep copy of an object and its children with their components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && o.alive; }

		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component part = original as Component;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = (part != null ? part.gameObject : (GameObject)original).Copy(null, copies);
			copy.name += "(Clone)";
			foreach (Object o in copies.Values) {
				if (o is Component) Relink((Component)o, copies);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return part != null ? copies[part] : copy;
		}

		// Fields that point into the copied hierarchy point at the copies, and lists are copied, as
		// Unity does for serialized fields.
		static void Relink(Component c, Dictionary<Object, Object> copies) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					Object o = v as Object;
					if (o != null && copies.ContainsKey(o)) {
						f.SetValue(c, copies[o]);
					} else if (v is IList && !(v is string)) {
						IList list = v is Array ? (IList)((Array)v).Clone() : (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < list.Count; i++) {
							o = list[i] as Object;
							if (o != null && copies.ContainsKey(o)) list[i] = copies[o];
						}
						f.SetValue(c, list);
					}
				}
			}
		}
	}
}
