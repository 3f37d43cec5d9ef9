// Stand-in for Unity's UnityEngine (Unity does not run here): its objects, game objects, components and
// behaviours, on a plain engine with no rendering, sound or physics. Engine.cs runs their player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj != null) Engine.Destroy(obj, t);
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original);
		}

		// a destroyed object compares equal to null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Awake and OnEnable come at once (or when the object becomes active); Start before its first Update
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
			Engine.Sync(c);
			return c;
		}

		// the first component that is a T or a subclass of it
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		// calls that method, public or not, on each component: the most derived declaration
		public void SendMessage(string methodName, object value = null)
		{
			Engine.SendMessage(this, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	// position is the parent's position plus localPosition; setting parent keeps the world position
	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.Sync(gameObject);
			}
		}

		public Vector3 position
		{
			// The parents' rotation and scale play no part here, while Unity applies both to
			// localPosition when it works out the world position.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Parent rotations are not combined, so this is only the local rotation, where Unity's
		/// rotation is the world one.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, live;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; Engine.Sync(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Stop(c => c.routine == routine);
		}

		public void StopAllCoroutines()
		{
			Stop(c => true);
		}

		void Stop(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines.FindAll(which)) c.done = true;
			routines.RemoveAll(which);
		}

		// invokes count scaled time
		public void Invoke(string methodName, float time)
		{
			Engine.invocations.Add(new Engine.Invocation(this, methodName, Time.now + time, 0f));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invocations.Add(new Engine.Invocation(this, methodName, Time.now + time, repeatRate));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invocations.RemoveAll(i => i.target == this && i.method == methodName);
		}
	}
}
