// Stand-in for the Unity engine (namespace UnityEngine), the host program that no registry serves and
// that is not rebuilt: objects, components and transforms, with only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		// Copies a game object and its components, as a prefab is placed in the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			// The copy is active even when the original is not, unlike Unity, whose copy keeps the
			// original's active state. Only the object's own components are copied, member by
			// member, and none of its children.
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var c in source.components)
				if (!(c is Transform))
					copy.Add((Component)c.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { activeSelf = value; }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T();
			Add(c);
			return c;
		}

		internal void Add (Component c)
		{
			c.gameObject = this;
			c.name = name;
			c.awoken = c.started = false;
			components.Add(c);
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (var c in components)
				if (c is T found)
					return found;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return components.OfType<T>().ToArray(); }

		public static GameObject Find (string name) { return scene.Find(o => o.activeInHierarchy && o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return scene.Find(o => o.activeInHierarchy && o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return scene.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray(); }

		// Calls the method on each component that declares it; like Unity, a message nobody takes is an error.
		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				var method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
					continue;
				method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
				received = true;
			}
			if (!received)
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine (IEnumerator routine) { PlayerLoop.StartCoroutine(routine); }
	}

	// Position and rotation are kept relative to the parent, so a child moves and turns with it.
	public class Transform : Component
	{
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// The parent's localScale is ignored here, unlike Unity, whose world position includes
			// the parents' scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var p = position;
				var r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}
	}
}
