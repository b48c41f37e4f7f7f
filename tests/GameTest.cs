// What every test starts from: an empty host, empty prefs in a file of the test run's own, and the
// invariant culture. Tests share the engine's static state, so they run one at a time.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.txt"));
	}

	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset();
		PlayerPrefs.DeleteAll();
		HeyzapAds.Calls.Clear();
	}

	/// <summary>Loads a level built as its scene holds it, and runs its first frame.</summary>
	protected static void Level(Action build, string name = "test")
	{
		Host.Level(name, build);
		Host.Load(name);
		Host.Step();
	}

	protected static void Click(Component c) { Host.Click(c.gameObject); }
	protected static bool Shown(Component c) { return c.gameObject.activeSelf; }
}
