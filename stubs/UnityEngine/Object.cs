// Stand-in for the Unity engine (UnityEngine): the base object, components and behaviours.
// A destroyed object compares equal to null and is false in a condition, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and behaviours whose lifetime and timing are carried out by Host.
	/// Destroy and Invoke queue entries against Host.time, and Instantiate hands the copy to
	/// Host.Clone. StartCoroutine adds a Coroutine to Host.coroutines and passes it straight to
	/// Host.Advance.
	/// </summary>
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Takes effect at the end of the first frame at least t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) {
				Host.destroys.Add(new Host.PendingDestroy(obj, Host.time + t));
			}
		}

		/// <summary>Keeps the root object of target through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) {
				go = ((Component)target).gameObject;
			}
			if (go != null) {
				// Any object is accepted here and its root is kept. Unity keeps only root objects,
				// and warns and ignores a child.
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Host.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Host.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Host.Clone(original, parent, true, position, rotation);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		/// <summary>A copy of this engine component for Instantiate.</summary>
		internal virtual Component Copy() { return (Component)ShallowCopy(); }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled != value) {
					isEnabled = value;
					EnabledChanged();
				}
			}
		}

		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override void EnabledChanged()
		{
			if (awoken && !Host.laying && gameObject.activeInHierarchy) {
				Host.SendEvent(this, enabled ? "OnEnable" : "OnDisable", null);
			}
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Host.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (method == null || method.ReturnType != typeof(IEnumerator)) {
				Debug.LogError("No coroutine named " + methodName + " on " + GetType().Name);
				return null;
			}
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine " + methodName + " not started: " + name + " is inactive");
				return null;
			}
			IEnumerator routine = (IEnumerator)Host.Call(this, method, value);
			return routine == null ? null : StartCoroutine(routine, methodName);
		}

		internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine not started: " + name + " is inactive");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine, methodName);
			Host.coroutines.Add(coroutine);
			Host.Advance(coroutine);
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines) {
				if (c.owner == this && c.methodName == methodName) {
					c.done = true;
				}
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in Host.coroutines) {
				if (c.owner == this && c.routine == routine) {
					c.done = true;
				}
			}
		}

		/// <summary>
		/// Calls the method by name after time seconds of game time; as in the engine, it is called
		/// even when the object has gone inactive meanwhile, but not once it is destroyed.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation(this, methodName, Host.time + time));
		}
	}

	/// <summary>A running coroutine; the host resumes it once what it waits on is over.</summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingOn;
		internal double resumeAt;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type requiredType;

		public RequireComponent(Type requiredComponent)
		{
			requiredType = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped in this stub, unlike Unity, which keeps them in the attribute's
		/// min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
