// Stand-in for Unity's player loop (Unity does not run here). One frame of dt: realtimeSinceStartup += dt,
// time += dt * timeScale; pending Starts; the host's input; Update of enabled behaviours on active objects;
// due Invokes; coroutines; destruction; then the scene that Application.LoadLevel asked for, which the host
// builds. Exceptions in the scripts are printed and the frame goes on, as Unity logs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal sealed class Invocation
		{
			public readonly MonoBehaviour target;
			public readonly string method;
			public double due;
			public readonly float rate;

			public Invocation(MonoBehaviour target, string method, double due, float rate)
			{
				this.target = target;
				this.method = method;
				this.due = due;
				this.rate = rate;
			}
		}

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const double Epsilon = 1e-5;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferred;
		internal static string levelToLoad;
		internal static int frameCount;

		// the host's scenes: the builder of the scene of that name, or null when the build has no such scene
		public static Func<string, Action> scenes;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Frame(float dt, Action input = null)
		{
			frameCount++;
			Time.Advance(dt);
			Input.NextFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			if (input != null) Guard(input);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started) Send(b, "Update");
			foreach (Invocation i in invocations.ToArray())
			{
				if (!invocations.Contains(i) || Time.now + Epsilon < i.due) continue;
				if (i.rate > 0f) i.due += i.rate;
				else invocations.Remove(i);
				Guard(() => Call(i.target, i.method));
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy)
					foreach (Coroutine c in b.routines.ToArray())
						if (!c.done && Ready(c)) Step(c);
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (d.Value <= Time.now + Epsilon)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			if (levelToLoad != null) LoadLevel();
		}

		// builds objects whose behaviours wake only once all of them are set, as a loaded scene's do
		public static void Build(Action build)
		{
			deferred++;
			try { build(); }
			finally { deferred--; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Sync(go);
		}

		// a new launch: every object gone, the clock back to zero
		public static void Reset()
		{
			DestroyScene();
			objects.Clear();
			behaviours.Clear();
			invocations.Clear();
			levelToLoad = null;
			frameCount = 0;
			Time.Reset();
		}

		static void LoadLevel()
		{
			string level = levelToLoad;
			levelToLoad = null;
			Action build = scenes == null ? null : scenes(level);
			if (build == null)
			{
				Debug.Log("Scene '" + level + "' couldn't be loaded: it is not in this build");
				return;
			}
			DestroyScene();
			Build(build);
		}

		static void DestroyScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			doomed.Clear();
		}

		internal static void Sync(GameObject go)
		{
			if (deferred > 0 || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) Sync(c);
			foreach (Transform child in go.transform) Sync(child.gameObject);
		}

		internal static void Sync(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || deferred > 0 || b.destroyed) return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool on = active && b.enabled && !b.destroyed;
			if (on == b.live) return;
			b.live = on;
			Send(b, on ? "OnEnable" : "OnDisable");
			if (!active && b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
		}

		// the declaration nearest to the object's own class
		static MethodInfo Find(Type type, string name, int arguments)
		{
			string key = type.FullName + ":" + name + ":" + arguments;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(object); t = t.BaseType)
				found = Array.Find(t.GetMethods(Declared), m => m.Name == name && m.GetParameters().Length == arguments);
			return methods[key] = found;
		}

		static void Send(Component c, string message)
		{
			MethodInfo m = Find(c.GetType(), message, 0);
			if (m != null) Guard(() => m.Invoke(c, null));
		}

		internal static object Call(MonoBehaviour target, string method)
		{
			MethodInfo m = Find(target.GetType(), method, 0);
			if (m == null) throw new MissingMethodException(target.GetType().Name, method);
			return Unwrap(() => m.Invoke(target, null));
		}

		internal static void SendMessage(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Find(c.GetType(), name, value == null ? 0 : 1) ?? Find(c.GetType(), name, value == null ? 1 : 0);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				Guard(() => m.Invoke(c, args));
			}
			if (!received) Debug.Log("SendMessage " + name + " has no receiver on " + go.name + "!");
		}

		static object Unwrap(Func<object> call)
		{
			try { return call(); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static void Guard(Action action)
		{
			try { Unwrap(() => { action(); return null; }); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			owner.routines.Add(c);
			Step(c);
			return c;
		}

		// WaitForSeconds counts scaled time, null is the next frame, a yielded Coroutine is waited for
		static bool Ready(Coroutine c)
		{
			if (c.frame >= frameCount) return false;
			if (c.wait is WaitForSeconds) return Time.now + Epsilon >= c.until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			// Any other yielded value, WaitForEndOfFrame among them, waits for the next frame just
			// as null does, while Unity resumes after WaitForEndOfFrame at the end of the same
			// frame.
			return true;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more || c.done)
			{
				c.done = true;
				c.owner.routines.Remove(c);
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frameCount;
			c.until = c.wait is WaitForSeconds ? Time.now + ((WaitForSeconds)c.wait).seconds : 0;
		}

		internal static void Destroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, t > 0f ? Time.now + t : double.MinValue));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				if (go.transform.parent != null) go.transform.parent = null;
				objects.Remove(go);
			}
			else if (component != null)
			{
				Behaviour b = component as Behaviour;
				if (b != null && b.live)
				{
					b.live = false;
					Send(b, "OnDisable");
				}
				if (b != null && b.awoken) Send(b, "OnDestroy");
				MonoBehaviour m = component as MonoBehaviour;
				if (m != null)
				{
					m.StopAllCoroutines();
					behaviours.Remove(m);
					invocations.RemoveAll(i => ReferenceEquals(i.target, m));
				}
				if (!(component is Transform)) component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		// clones the whole hierarchy: each component's fields copied, references into the original pointing at
		// the clone's matching object, arrays and lists copied per clone
		internal static Object Instantiate(Object original)
		{
			Component component = original as Component;
			if (component != null)
			{
				GameObject copy = (GameObject)Instantiate(component.gameObject);
				return copy.components[component.gameObject.components.IndexOf(component)];
			}
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			deferred++;
			try
			{
				clone = CloneTree(source, null, map);
				clone.transform.localPosition = source.transform.position;
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally { deferred--; }
			clone.name = source.name + "(Clone)";
			Sync(clone);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// the serialized fields: public ones, and those marked SerializeField
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			// Every public instance field is copied, even one that is readonly or marked
			// NonSerialized, while Unity's Instantiate copies neither kind.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object mapped;
			if (obj != null) return map.TryGetValue(obj, out mapped) ? mapped : obj;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain Serializable class, is shared by
			// the original and the clone, where Unity gives the clone its own copy.
			return value;
		}
	}
}
