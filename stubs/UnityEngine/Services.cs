// Stand-in for Unity's UnityEngine services (Unity does not run here): time, random numbers, logging, the
// player's preferences (in memory), scene loading and URLs, keys, and the attributes and yield instructions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float dt)
		{
			realtimeSinceStartup += dt;
			unscaledDeltaTime = dt;
			now += dt * timeScale;
		}

		internal static void Reset()
		{
			now = 0;
			timeScale = 1f;
			realtimeSinceStartup = unscaledDeltaTime = 0f;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run gives the same numbers until InitState is called; Unity seeds
		/// its generator from an arbitrary value at startup.
		/// </summary>
		static System.Random generator = new System.Random(0);

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// max excluded
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " at " + exception.TargetSite);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary and vanish when the process ends, unlike Unity,
		/// which saves them to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Application
	{
		// the scene is loaded at the end of the frame
		public static void LoadLevel(string name)
		{
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			// Only prints the URL; Unity opens it in the default browser.
			Console.WriteLine("Open URL: " + url);
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		// the host lets the key go: it is up in the next frame
		public static void Release(KeyCode key)
		{
			released.Add(key);
		}

		internal static void NextFrame()
		{
			up.Clear();
			up.UnionWith(released);
			released.Clear();
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.IEnumerator routine;
		internal bool done;
		internal object wait;
		internal double until;
		internal int frame;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}
}
