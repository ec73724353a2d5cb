// Stand-in for the Unity engine: objects, components and behaviours. Not the engine itself, only the
// small real part of it that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Registers each GameObject in Host.objects and makes destroyed objects compare equal to null.
	/// World position and rotation come from walking the parent chain.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Takes effect at the end of the frame; Destroy(null) does nothing.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) { Host.destroyQueue.Add(obj); }
		}

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) { return !a && !b; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) { Host.Wake(); }
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) { if (c is T && c) { return (T)c; } }
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, while Unity's GameObject.Find also accepts a
			// slash-separated hierarchy path.
			foreach (GameObject go in Host.objects) { if (go.name == name && go.activeInHierarchy) { return go; } }
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the named method up to its first yield, then once a frame after Update.</summary>
		public void StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Host.Call(this, methodName);
			if (routine != null) { Host.Step(this, routine); }
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRot = Quaternion.identity;
		Vector3? eulerHint;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The local position and rotation stay as they are, so the world position follows
				// the new parent; Unity's parent setter keeps the world position instead.
				if (parentTransform != null) { parentTransform.children.Remove(this); }
				parentTransform = value;
				if (value != null) { value.children.Add(this); }
			}
		}

		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value; eulerHint = null; }
		}

		/// <summary>As the engine does, the angles last set are given back (in 0..360).</summary>
		public Vector3 localEulerAngles
		{
			get { return eulerHint.HasValue ? Quaternion.Wrap(eulerHint.Value) : localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value.x, value.y, value.z); eulerHint = value; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRot : parent.rotation * localRot; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
	}
}
