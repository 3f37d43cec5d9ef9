using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh install launched in a scene of the example, played with its commands; what the game prints is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>
	/// Tests share one process and run one at a time, so each static value a test can change is put
	/// back here first.
	/// </summary>
	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		SoomlaStore.Initialized = false;
		Billing.Pays = false;
		GooglePlayCenterWrapper.signedIn = false;
		GooglePlayCenterWrapper.achievements.Clear();
		GooglePlayCenterWrapper.scores.Clear();
		StartScreenGUIAnimation.comingFromGamePlay = false;
		AudioListener.volume = 1f;
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
	}

	// the commands' output
	protected string Run(params string[] lines)
	{
		// Output from before this call is cut off, so each call returns only what its own commands
		// printed.
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return output.ToString().Substring(start);
	}

	// MainGame at that level (or endless) with every tutorial done, as in ordinary play
	protected static void Play(int level = 1, int seed = 0, bool endless = false)
	{
		// With every tutorial flag set, no tutorial step holds up the level.
		foreach (string done in new[] { "tut1complete", "tut2complete", "tut3complete", "tut4acomplete", "tut4bcomplete", "cookingtut", "pancaketut" })
			PlayerPrefs.SetInt(done, 1);
		PlayerPrefs.SetInt("levelno", level);
		PlayerPrefs.SetInt("EndlessModeGame", endless ? 1 : 0);
		Host.Launch("MainGame", seed);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static T Get<T>(string path) where T : Component
	{
		return Host.Find(path).GetComponent<T>();
	}

	protected static string Text(string label)
	{
		return Get<UILabel>(label).text;
	}

	protected static bool Shown(string path)
	{
		return Host.Find(path).activeInHierarchy;
	}

	protected static int Balance(string itemId)
	{
		return StoreInventory.GetItemBalance(itemId);
	}
}
