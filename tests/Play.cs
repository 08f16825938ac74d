using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a user does, through the example host's typed input.
public static class Play {
	public const string Next = "click 900 478", Prev = "click 60 478";
	public const string Friendly = "click 350 486", Cup = "click 550 486", Penalties = "click 750 486", Kids = "click 150 486";
	public const string Options = "click 636 50", Sound = "click 702 50", Credits = "click 768 50";
	// Options rows: difficulty, then duration (70 lower in a friendly, 60 in the cup).
	public const string HarderDifficulty = "click 695 325", ShorterDuration = "click 505 395";
	public const string KickOffCurledShot = "touch 800 270 1.5";
	public static string prefs;
	public static int callsBefore;

	// A fresh start at the main menu: nothing saved unless keepPrefs, billing back to unpaid; the
	// cross-promotion banner is asked for only on the game's firstStart.
	public static string Start(bool keepPrefs = false, bool firstStart = false) {
		if (!keepPrefs || prefs == null) prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");
		MainMenu.fistTime = firstStart;
		AndroidJavaObject.answers.Clear();
		callsBefore = AndroidJavaObject.calls.Count;
		GlobalData.isLite = true;
		GlobalData.currenteurocup = null;
		GlobalData.state = GameState.Main;
		Input.acceleration = new Vector3(0, 0, -1);
		Host.Boot(prefs);
		return Host.Screen();
	}

	public static string Run(params string[] lines) {
		foreach (string line in lines) Host.Run(line);
		Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
		return Host.Screen();
	}

	// Flag-bar drags: one page (one team) to the left per 128 pixels.
	public static string Pages(int n) { return "drag 600 420 " + (600 - 128 * n) + " 420"; }

	// Main menu to the tutorial: 3-minute friendly (or kids) match, Brazil against France.
	public static string ToTutorial(string mode = Friendly) {
		Run(Options, ShorterDuration, Next, mode, Pages(1), Next, Pages(2), Next);
		return Run(Next, Next, Next);
	}

	public static string Scene { get { return Application.loadedLevelName; } }
	public static T Find<T>() where T : class { return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }
	public static bool InStadium { get { return Scene.EndsWith("StadiumLevel"); } }
}
