using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a user does, through the example host's typed input.
public static class Play {
	public static string prefs;

	// A fresh start at the main menu, with nothing saved unless keepPrefs.
	public static void Start(bool keepPrefs = false) {
		if (!keepPrefs || prefs == null) prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");
		AndroidJavaObject.answers.Clear();
		GlobalData.isLite = true;
		GlobalData.state = GameState.Main;
		Host.Boot(prefs);
	}

	public static string Run(params string[] lines) {
		foreach (string line in lines) Host.Run(line);
		Assert.Empty(Engine.errors);
		return Host.Screen();
	}

	public static string Scene { get { return Application.loadedLevelName; } }
	public static T Find<T>() where T : class { return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }
}
