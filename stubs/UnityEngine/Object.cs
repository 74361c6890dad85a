// A plain stand-in for Unity's engine: only what the game's scripts call; no physics, rendering or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Base of everything a scene holds; a reference that is set counts as true.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) {
			return o != null;
		}

		/// <summary>
		/// Copies a GameObject with its children and components into the scene, named NAME(Clone).
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach(Component c in original.GetComponents<Component>()) {
				if(!(c is Transform)) {
					copy.Add((Component)c.MemberwiseClone());
				}
			}
			foreach(Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Takes a GameObject and its children out of the scene.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			foreach(Transform t in gameObject.GetComponentsInChildren<Transform>()) {
				GameObject.scene.Remove(t.gameObject);
			}
			gameObject.transform.parent = null;
		}
	}

	/// <summary>
	/// A named, tagged object of the scene with its components.
	/// </summary>
	public class GameObject : Object {
		/// <summary>
		/// The live objects, in the order they came in; the host reads and resets it.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject>();

		public string tag = "Untagged";
		public readonly Transform transform;
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Add(new T());
		}

		internal Component Add(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return scene.FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(o => o.tag == tag).ToArray();
		}
	}

	/// <summary>
	/// A part of a GameObject, with Unity's shortcuts to its siblings.
	/// </summary>
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return gameObject.name; }
		}

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// A component that the engine may switch; here only a base.
	/// </summary>
	public class Behaviour : Component {
	}

	/// <summary>
	/// Base of the game's scripts; the host sends them Start, FixedUpdate, Update and the mouse, collision and trigger messages.
	/// </summary>
	public class MonoBehaviour : Behaviour {
	}
}
