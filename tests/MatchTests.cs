/*
 * Plays matches frame by frame through the Engine and the Input presses. It checks the drawn HUD,
 * the sounds played, the replay cameras, the joystick, pause and the kick-off placement. Kickoff
 * gives every stadium test the same start: a fresh game, the tutorial, and a touch that starts the
 * match. The last test checks the Replay buffer on its own: it keeps the newest frames and gives
 * them back oldest first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests {
	/// <summary>
	/// Returns the HUD drawn once the match has started.
	/// </summary>
	private static string Kickoff() {
		Play.Start();
		Play.ToTutorial();
		return Play.Run("touch 480 270 0.1");
	}

	/// <summary>
	/// The menu music lives on the singleton; it is silent during the match and playing again after
	/// it.
	/// </summary>
	private static AudioSource Music { get { return Play.Find<MyUnitySingleton>().GetComponent<AudioSource>(); } }

	[Fact]
	public void MatchIsPlayedToItsEndWithAGoalFromInput() {
		string hud = Kickoff();
		Assert.True(Play.InStadium);
		Assert.Contains("label \"Bra\"", hud);
		Assert.Contains("label \"Fra\"", hud);
		Assert.Contains("image newGUI/joystick_aureola [60,240 240x240]", hud);
		Assert.False(Music.isPlaying);
		GameObject goal = GameObject.Find("goal");
		AudioSource sounds = Play.Find<AudioController>().GetComponent<AudioSource>();
		// Every camera object is captured before the goal, so the replay can be seen switching
		// them on and off.
		GameObject[] cams = Engine.objects.Where(o => o.camera != null).ToArray();

		// A long push shows the tilt pointer; the tilt bends the shot past the keeper.
		Play.Run("tilt 0 0.5");
		// Held for 45 frames, long enough for the tilt pointer to be drawn.
		Input.Press(800, 270);
		for (int i = 0; i < 45; i++) Engine.Frame();
		Assert.Contains("image strikerGui/strikerHUD/pointer", string.Join("\n", GUI.drawn));
		Input.Release(800, 270);
		hud = Play.Run("wait 1.5");
		Assert.Equal(1, GlobalData.goals_1);
		Assert.Contains("label \"1\"", hud);
		Assert.Equal(1, goal.animation.plays);
		// The goal state lasts, but its sound plays once.
		Play.Run("wait 1");
		// The goal sound must appear exactly once in the played list, though the goal state lasts.
		Assert.Single(sounds.played, "sounds/animation6");
		// Three seconds after the goal the replay runs, and a touch skips it.
		Play.Run("wait 1.5");
		Assert.Contains(cams, c => c.camera.enabled);
		Play.Run("touch 300 100 0.1");
		Assert.DoesNotContain(cams, c => c.camera.enabled);

		// With a 3-minute match, 175 seconds plus half-second steps reach the end, where the clock
		// reads 03 00.
		Play.Run("wait 175");
		while (!GlobalData.endGameState && Play.InStadium) hud = Play.Run("wait 0.5");
		Assert.Contains("label \"03\"", hud);
		Assert.Contains("label \"00\"", hud);
		// sounds/animation5 must have played exactly twice by the end.
		Assert.Equal(2, sounds.played.Count(s => s == "sounds/animation5"));
		Play.Run("wait 4");
		// The result texture is chosen by the final score, so the test works for any score.
		string result = GlobalData.goals_1 > GlobalData.goals_2 ? "match/you_win" : GlobalData.goals_1 < GlobalData.goals_2 ? "match/you_lose" : "match/drawn_match";
		Assert.Equal(result, goal.renderer.material.mainTexture.name);
		Assert.Equal("interstitial", Play.Scene);
		Assert.Equal("main_menu", GlobalData.nextScene);
		Assert.Equal(GameState.Main, GlobalData.state);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void JoystickMovesThePlayersFootballer() {
		Kickoff();
		// Same touch as in the pause test, made before the joystick is used.
		Play.Run("touch 800 270 0.1");
		GameObject arrow = GameObject.FindGameObjectsWithTag("arrow")[0];
		float z = arrow.transform.position.z;
		// The ring's centre (180, 360) is the joystick's zero; its radius (120) up gives 1.
		Input.Press(180, 360);
		Engine.Frame();
		Assert.Equal(Vector2.zero, Play.Find<Joystick>().position);
		// 160 pixels up is more than the 120 radius, so y is capped at 1 (160/120 ≈ 1.33).
		Input.Move(180, 200);
		for (int i = 0; i < 10; i++) Engine.Frame();
		Assert.Equal(1f, Play.Find<Joystick>().position.y);
		// Ten frames of full push move the player under the arrow more than 20 forward in z.
		Assert.True(arrow.transform.position.z > z + 20);
		Input.Release(180, 200);
		// Two frames after release are needed before the joystick reads 0 again.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(0f, Play.Find<Joystick>().position.y);
	}

	[Fact]
	public void PauseStopsTheClockUntilPlayAndExitLeavesTheMatch() {
		Kickoff();
		Play.Run("touch 800 270 0.1", "wait 3");
		// The click pauses; the two-second wait then redraws the same screen, so the clock is
		// stopped.
		string paused = Play.Run("click 890 90");
		Assert.True(GlobalData.pauseState);
		Assert.Contains("image newGUI/pastilla_presentacio_partit", paused);
		Assert.Equal(paused, Play.Run("wait 2"));
		// This click resumes play, and the screen changes again over two seconds.
		Play.Run("click 372 270");
		Assert.False(GlobalData.pauseState);
		Assert.NotEqual(paused, Play.Run("wait 2"));
		// Escape also pauses, and the exit click leaves for the interstitial with the menu music
		// back on.
		Play.Run("key escape");
		Assert.True(GlobalData.pauseState);
		Play.Run("click 588 270");
		Assert.Equal("interstitial", Play.Scene);
		Assert.Equal(GameState.Main, GlobalData.state);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void LibraryBuffersPlaceEveryBodyOfTheKickOff() {
		Kickoff();
		GameObject[] players = Engine.objects.Where(o => o.name == "player").ToArray();
		Assert.Equal(20, players.Length);
		// Team 0's players stand at negative z and team 1's at positive z.
		Assert.All(players, p => Assert.True((p.transform.position.z < 0) == (p.GetComponent<personalizer>().teamTexture == 0)));
		// Keepers stand at z −515 and +515, to within one decimal place.
		Assert.Equal(-515f, GameObject.Find("keeper").transform.position.z, 1);
		Assert.Equal(515f, GameObject.Find("keeperVisitor").transform.position.z, 1);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("referee").Length);
		Assert.Equal(new Vector3(0, 4, 0), GameObject.Find("CompleteBall").transform.position);
		Assert.Equal(0.5f, GameObject.Find("CompleteBall").transform.Find("shadow_01").position.y);
		Assert.Equal("kits/fra", players.First(p => p.GetComponent<personalizer>().teamTexture == 1).renderer.material.mainTexture.name);
	}

	[Fact]
	public void ReplayGivesBackTheLastFramesOldestFirst() {
		// Frames hold 111 floats and 25 ints; slot 100 carries the frame's number.
		Replay replay = new Replay(new float[111], new int[25]);
		for (int k = 1; k <= 200; k++) {
			float[] frame = new float[111];
			frame[100] = k;
			replay.setFrame(frame, new int[25]);
		}
		// 200 frames go in and frame 21 is the oldest kept, so the buffer holds 200 − 21 + 1 = 180
		// frames.
		Assert.Equal(21f, replay.getFrame(0)[100]);
		Assert.Equal(200f, replay.getFrame(replay.size() - 1)[100]);
		// Index 181 is past the 180 frames and gives frame 22, the same as index 1.
		Assert.Equal(22f, replay.getFrame(181)[100]);
	}
}
