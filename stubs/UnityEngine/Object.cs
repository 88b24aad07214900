// Stand-in for the Unity engine's object model: objects, components and scripts, with messages,
// coroutines, Instantiate, Destroy and the Find calls over the active scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);

		public static void Destroy (Object obj, float t = 0) => Host.Destroy(obj, t);

		/// <summary>
		/// The original must be a GameObject here, so passing a component throws
		/// InvalidCastException, whereas Unity copies the component's whole object and returns the
		/// copied component.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original);

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var copy = Host.Clone((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T> () where T : Object =>
			Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

		internal Object Copy () => (Object)MemberwiseClone();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			active = value;
			Host.Wake(this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) AddComponent(r.type);
			}
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage (string methodName, object value = null) {
			if (!Receive(methodName, value)) Host.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Calls the method on every script of the object that has it; false when none has.</summary>
		internal bool Receive (string methodName, object value) {
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToArray()) {
				received |= Host.Call(script, methodName, value);
			}
			return received;
		}

		public static GameObject FindGameObjectWithTag (string tag) =>
			Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public void SendMessage (string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get => isEnabled;
			set {
				bool was = isEnabled;
				isEnabled = value;
				// Only turning a script off sends a message here; turning it back on calls no
				// OnEnable, unlike Unity, which calls OnEnable when a script on an active object
				// is enabled.
				if (was && !value && this is MonoBehaviour script) Host.Call(script, "OnDisable", null);
			}
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float resumeTime;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine { routine = routine };
			if (Host.Advance(c)) coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines () => coroutines.Clear();
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
