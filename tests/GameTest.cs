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
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return output.ToString().Substring(start);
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
