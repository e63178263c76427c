// Stand-in for the Unity engine (UnityEngine): game objects, their components and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		bool active = true;
		internal bool rootInScene;
		internal bool keepOnLoad;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		/// <summary>
		/// Any string is accepted, unlike Unity, which throws for a tag that is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		/// <summary>A new object is a root of the scene that is loaded.</summary>
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			if (inScene) {
				rootInScene = true;
				Host.roots.Add(this);
			}
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!active || destroyed) {
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent == null ? rootInScene : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				Host.ActivationChanged(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.requiredType) == null) {
					AddComponent(required.requiredType);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			if (component is MonoBehaviour) {
				Host.FillUnsetFields(component);
			}
			components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null && !Host.laying && activeInHierarchy) {
				Host.Wake(script);
			}
			return component;
		}

		Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too, unlike Unity's default, which returns only
			// components on active objects.
			for (Transform t = ownTransform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>Components of this object and its active descendants.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> found)
		{
			foreach (Component c in go.components) {
				if (!c.destroyed && c is T) {
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transform.children) {
				if (child.gameObject.activeSelf) {
					CollectInChildren(child.gameObject, found);
				}
			}
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true);
		}

		/// <summary>
		/// Calls the method on every script of this object, with the value where it takes one, as a
		/// coroutine where it returns one; logs an error where no script has it.
		/// </summary>
		void Send(string methodName, object value, bool hasValue)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in components.ToArray()) {
					MonoBehaviour script = c as MonoBehaviour;
					if (script == null || script.destroyed) {
						continue;
					}
					MethodInfo method = Host.FindMethod(script.GetType(), methodName, -1);
					if (method == null) {
						continue;
					}
					received = true;
					if (method.GetParameters().Length == 1 && !hasValue) {
						Debug.LogError(methodName + " of " + script.GetType().Name + " needs a value");
						continue;
					}
					Host.Dispatch(script, method, value);
				}
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>The first active object of that name, or null.</summary>
		public static GameObject Find(string name)
		{
			// The name is compared whole, unlike Unity, which reads a name containing slashes as a
			// path.
			foreach (GameObject root in Host.roots.ToArray()) {
				GameObject found = FindIn(root, name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		static GameObject FindIn(GameObject go, string name)
		{
			if (!go.activeSelf || go.destroyed) {
				return null;
			}
			if (go.name == name) {
				return go;
			}
			foreach (Transform child in go.transform.children) {
				GameObject found = FindIn(child.gameObject, name);
				if (found != null) {
					return found;
				}
			}
			return null;
		}
	}
}
