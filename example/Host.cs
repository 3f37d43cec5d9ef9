/*
 * Starts a game session and replays text commands against it. Launch resets the engine, seeds
 * Random, hands Engine the scene builder, sets up the store unless the launch goes into MainMenu,
 * builds the scene and runs one frame. Run strips a #-comment and splits the line on whitespace.
 * It resolves the second word with Find, then queues an action inside a frame, steps frames, or
 * prints state. Show prints an object's state by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// The engine's part: builds the game's scenes, runs frames of 1/30 s, follows Application.LoadLevel and plays
/// the player's commands, one a line: click, drag, wait, key, type, show, pref, balance.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 30f;

	// a new launch in that scene; the store is set up first when the launch skips the menu, which does it
	public static void Launch(string scene = "MainMenu", int seed = 0)
	{
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		Engine.scenes = Scenes.Builder;
		Action build = Scenes.Builder(scene);
		if (build == null) throw new ArgumentException("No scene " + scene + " here: MainMenu, Loading or MainGame");
		// The name test ignores case, so "mainmenu" also leaves store setup to the menu.
		if (!SoomlaStore.Initialized && !scene.Equals("MainMenu", StringComparison.OrdinalIgnoreCase)) SoomlaStore.Initialize(new Assets());
		Engine.Build(build);
		Engine.Frame(FrameTime);
	}

	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		// Splitting on null splits on any whitespace, and empty entries are dropped, so "click  A
		// B # note" gives click, A, B.
		string[] words = (hash < 0 ? line : line.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string command = words[0], text = string.Join(" ", words.Skip(2));
		GameObject target = words.Length > 1 ? Find(words[1]) : null;
		// wait, key, pref and balance take a value rather than an object as their second word, so
		// only they skip this check.
		if (words.Length > 1 && target == null && command != "wait" && command != "key" && command != "pref" && command != "balance")
		{
			Console.WriteLine("No object " + words[1]);
			return;
		}
		switch (words.Length > 1 ? command : "")
		{
		case "click":
			if (!target.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods().Any(m => m.Name == words[2])))
			{
				Console.WriteLine("No button calls " + words[2] + " on " + target.name + ": a button calls a public method");
				break;
			}
			object arg = words.Length < 4 ? null : Argument(words[3]);
			// The message is sent during the next frame rather than at once; ARG, if given, goes
			// through Argument first.
			Engine.Frame(FrameTime, () => target.SendMessage(words[2], arg));
			break;
		case "drag":
			GameObject surface = words.Length > 2 ? Find(words[2]) : null;
			if (surface == null) Console.WriteLine("No surface " + text);
			else Engine.Frame(FrameTime, () => { if (!UICamera.Drag(target, surface)) Console.WriteLine(target.name + " can't be touched"); });
			break;
		case "wait":
			// Invariant culture keeps "0.5" a number under any locale.
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "key":
			Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			Engine.Frame(FrameTime);
			break;
		case "type":
			target.GetComponent<UILabel>().text = text;
			break;
		case "show":
			Show(target);
			break;
		case "pref":
			Console.WriteLine(words[1] + " = " + (!PlayerPrefs.HasKey(words[1]) ? "(not set)" : PlayerPrefs.GetString(words[1], null) ?? PlayerPrefs.GetInt(words[1]).ToString()));
			break;
		case "balance":
			Console.WriteLine(words[1] + ": " + StoreInventory.GetItemBalance(words[1]));
			break;
		default:
			Console.WriteLine("Commands: click OBJECT METHOD [ARG], drag ITEM SURFACE, wait SECONDS, key KEYCODE, type OBJECT [TEXT], show OBJECT, pref KEY, balance ITEMID");
			break;
		}
	}

	static void Wait(float seconds)
	{
		// Rounded to whole frames: 0.5 s runs 15 frames, while 0.01 s or a negative time runs
		// none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
	}

	// an int, or an object's name (that GameObject), else a string
	static object Argument(string word)
	{
		int number;
		if (int.TryParse(word, out number)) return number;
		// An int wins over an object named like one, so "3" stays the number 3.
		return (object)Find(word) ?? word;
	}

	// a name or a path parent/child: the first match, active ones first
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		GameObject inactive = null;
		foreach (GameObject go in Engine.Objects)
		{
			if (!Matches(go.transform, parts, parts.Length - 1)) continue;
			if (go.activeInHierarchy) return go;
			if (inactive == null) inactive = go;
		}
		// With no active match, this is the first inactive match in Engine.Objects order, or null.
		return inactive;
	}

	static bool Matches(Transform t, string[] parts, int i)
	{
		// Checks the last part against t, then each earlier part against the next parent up. The
		// path is not tied to the root, so "Panel/Label" matches a Label under any Panel.
		return t != null && t.name == parts[i] && (i == 0 || Matches(t.parent, parts, i - 1));
	}

	// active or not, its children, each component's public fields of plain types
	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + ": " + (go.activeInHierarchy ? "active" : "hidden") + (go.tag == "Untagged" ? "" : ", tag " + go.tag));
		List<string> children = new List<string>();
		foreach (Transform child in go.transform) children.Add(child.name + (child.gameObject.activeSelf ? "" : " (hidden)"));
		if (children.Count > 0) Console.WriteLine("  children: " + string.Join(", ", children));
		foreach (Component c in go.GetComponents<Component>())
		{
			List<string> values = new List<string>();
			// Walks from the concrete type up to Component; DeclaredOnly lists each member only
			// under the type that declares it.
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (IsPlain(f.FieldType)) values.Add(f.Name + "=" + Text(f.GetValue(c)));
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (IsPlain(p.PropertyType) && p.GetIndexParameters().Length == 0) values.Add(p.Name + "=" + Text(p.GetValue(c)));
			}
			if (!(c is Transform)) Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	static bool IsPlain(Type t)
	{
		// Arrays and List<T> count by element type: string[] and List<int> are plain, GameObject[]
		// is not.
		Type item = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : t;
		return item.IsPrimitive || item.IsEnum || item == typeof(string);
	}

	static string Text(object value)
	{
		IEnumerable items = value as IEnumerable;
		// A string is itself IEnumerable, so it is tested first; null prints as an empty string.
		if (value is string || items == null) return Convert.ToString(value, CultureInfo.InvariantCulture);
		return "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]";
	}
}
