// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Instantiate copies an object with its children and components into the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference gives false here; in Unity a destroyed object also converts to
		/// false.
		/// </summary>
		public static implicit operator bool(Object exists) => (object)exists != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = Copy((GameObject)original, copies);
			// References inside the copied hierarchy point at the copies, as in Unity.
			foreach (Component component in copy.GetComponentsInChildren(typeof(Component)))
				foreach (var field in component.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
					if (field.GetValue(component) is Object value && copies.TryGetValue(value, out object mapped))
						field.SetValue(component, mapped);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Place(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Renderer renderer)
					renderer.material = new Material { mainTexture = renderer.material.mainTexture };
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>
		/// Only takes a root GameObject out of the scene list, at once. Unity destroys any object,
		/// with its components and children, after the current Update loop, and it then tests as
		/// null.
		/// </summary>
		public static void Destroy(Object obj) => Engine.roots.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public Component[] GetComponentsInChildren(Type type)
		{
			return components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren(type))).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public GUIText guiText => gameObject.GetComponent<GUIText>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);
	}

	// Position and rotation are kept local to the parent; the world values compose through the parents.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform = value;
				// Setting null throws here, and the old parent keeps this child in its list. Unity
				// accepts null to detach and moves the child between parents.
				value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 up => rotation * new Vector3(0, 1, 0);

		// Degrees from 0 to 360, the angles that Quaternion.Euler takes back to this rotation.
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				return new Vector3(Degrees(Math.Asin(2 * (q.w * q.x - q.y * q.z))),
					Degrees(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
					Degrees(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
			}
		}

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

		public Transform Find(string name) => children.Find(child => child.gameObject.name == name);

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}
}
