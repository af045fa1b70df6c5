// Stands in for the Unity engine: the base of every engine object, with cloning, destruction and
// the look-ups over the loaded level. No renderer, no physics.
using System;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original) {
			Transform pose = Owner(original).transform;
			return Instantiate(original, pose.position, pose.rotation);
		}

		/// <summary>
		/// Clones the object's GameObject with its children and components into the level, and
		/// returns the clone's counterpart of original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Owner(original).Clone();
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.AwakenTree();
			return original is Component ? clone.GetComponent(original.GetType()) : clone;
		}

		private static GameObject Owner(Object o) {
			Component part = o as Component;
			return part != null ? part.gameObject : (GameObject)o;
		}

		public static void Destroy(Object obj) {
			Component component = obj as Component;
			if (component != null) {
				component.destroyed = true;
				if (component.awoken) EngineHost.Call(component, "OnDestroy");
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToArray()) {
				Destroy(child.gameObject);
			}
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component part in go.components) {
				part.destroyed = true;
				if (part.awoken) EngineHost.Call(part, "OnDestroy");
			}
			EngineHost.objects.Remove(go);
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type) {
			return EngineHost.objects.Where(o => o.active).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}
}
