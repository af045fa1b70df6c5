// Stands in for the Unity engine: a GameObject of the level, with its components and children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		/// <summary>
		/// Unity 3 style: only this object; an object is awoken when it is first activated.
		/// </summary>
		public bool active {
			get { return activeSelf; }
			set {
				activeSelf = value;
				Awaken();
			}
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T AddComponent<T>() where T : Component {
			T part = (T)Add(typeof(T));
			Awaken();
			return part;
		}

		private Component Add(Type type) {
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponentInChildren<T>() where T : Component {
			T part = GetComponent<T>();
			foreach (Transform child in transform.children) {
				if (part != null) break;
				part = child.gameObject.GetComponentInChildren<T>();
			}
			return part;
		}

		public void SendMessage(string methodName) {
			Send(methodName);
		}

		public void SendMessage(string methodName, object value) {
			Send(methodName, value);
		}

		/// <summary>
		/// Calls the method on every script that has it; one that returns IEnumerator is started
		/// as a coroutine.
		/// </summary>
		private void Send(string methodName, params object[] args) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
				object result = EngineHost.Call(script, methodName, args);
				if (result is IEnumerator) {
					script.StartCoroutine((IEnumerator)result);
				}
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return EngineHost.objects.FirstOrDefault(o => o.active && o.tag == tag);
		}

		public static GameObject Find(string name) {
			return EngineHost.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		internal GameObject Clone() {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (Component part in components.Skip(1)) {
				CopyFields(part, copy.Add(part.GetType()));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone().transform.parent = copy.transform;
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields that a component type adds to Component, as they are.
		/// </summary>
		private static void CopyFields(Component source, Component target) {
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object value = f.GetValue(source);
					// Lists and dictionaries are copied, so the clone doesn't share them.
					if (value is Array) value = ((Array)value).Clone();
					else if (value is ICollection) value = Activator.CreateInstance(value.GetType(), value);
					f.SetValue(target, value);
				}
			}
		}

		/// <summary>
		/// Runs Awake once for each component of an active object of the level, unless the level
		/// is still being built.
		/// </summary>
		internal void Awaken() {
			if (!activeSelf || EngineHost.building || !EngineHost.objects.Contains(this)) return;
			foreach (Component part in components.ToArray()) {
				if (!part.awoken) {
					part.awoken = true;
					EngineHost.Call(part, "Awake");
				}
			}
		}

		internal void AwakenTree() {
			Awaken();
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.AwakenTree();
			}
		}
	}
}
