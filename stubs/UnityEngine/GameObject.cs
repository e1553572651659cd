// A plain stand-in for the Unity engine, not the engine itself: a scene is the list of objects the
// host has made since the last Application.LoadLevel.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		/// <summary>
		/// Every object of the loaded scene, in the order the host made them.
		/// </summary>
		public static readonly List<GameObject> Scene = new List<GameObject>();

		private readonly List<Component> _components = new List<Component>();

		public string tag;
		public readonly Transform transform;

		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			_components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return _components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component that has one, with
		/// value as its argument where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in _components.ToArray())
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}

		public static GameObject Find(string name)
		{
			return Scene.FirstOrDefault(obj => obj.activeSelf && obj.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.Where(obj => obj.activeSelf && obj.tag == tag).ToArray();
		}
	}
}
