/*
 * Checks the main menu by pressing its buttons through the Play helper. It reads the scene,
 * GlobalData.state and the control mode each button leads to. It also checks the external pages
 * opened, the banner shown on a first start, the sound toggle and the back-key prompt. The options
 * test shows the arrows wrapping and the stored values the menu reads back.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void MainMenuButtonsLeadWhereTheCodeSays() {
		Play.Start();
		Play.Run(Play.Options);
		Assert.Equal("match_options", Play.Scene);
		Assert.Equal(GameState.Options, GlobalData.state);
		// Prev returns to the main menu before each next button is pressed.
		Play.Run(Play.Prev, Play.Credits);
		Assert.Equal("credits", Play.Scene);
		Assert.Contains("label \"Credits\"", Play.Run());
		Play.Run(Play.Prev, Play.Friendly);
		Assert.Equal("select_team", Play.Scene);
		Assert.Equal(GameState.FriendlySelectTeam1, GlobalData.state);
		Assert.Equal("NORMAL", GlobalData.Control);
		Play.Run(Play.Prev, Play.Kids);
		Assert.Equal("select_team", Play.Scene);
		Assert.Equal("KIDS", GlobalData.Control);
		Play.Run(Play.Prev, Play.Cup);
		Assert.Equal("create_competition", Play.Scene);
		// The two clicks open two external pages, recorded in Application.openedUrls.
		Play.Run(Play.Prev, "click 505 50", "click 570 50");
		Assert.Contains("http://www.facebook.com/examplegamestudio", Application.openedUrls);
		Assert.Contains("http://www.twitter.com/examplegamestudio", Application.openedUrls);
		Play.Run(Play.Penalties);
		Assert.Equal("PenaltiesLevel", Play.Scene);
		Assert.Equal(GameState.Penalties, GlobalData.state);
	}

	[Fact]
	public void CrossPromotionBannerIsShownOnceAndOkOpensIt() {
		// A first start shows the cross-promotion banner with its text and image.
		string menu = Play.Start(firstStart: true);
		Assert.Contains("label \"Table Tennis Tour\\n\\nOur table tennis game: play the world tour for free.\"", menu);
		Assert.Contains("texture banner3.png", menu);
		// Not yet answered, it is there again when the menu is back.
		Assert.Contains("texture banner3.png", Play.Run(Play.Options, Play.Prev));
		// The OK click opens the banner's click URL, and the banner stays gone even after a first
		// start with the prefs kept.
		Assert.Contains("opened http://www.gamestudio.example/banner_server.php?id_producto=21&accion=click&id_banner=3", Play.Run("click 790 360"));
		Assert.DoesNotContain("Table Tennis Tour", Play.Run());
		Assert.DoesNotContain("Table Tennis Tour", Play.Start(keepPrefs: true, firstStart: true));
	}

	[Fact]
	public void SoundChoiceIsKeptAndReadAtTheNextStart() {
		Play.Start();
		// Turning sound off pauses the listener and stores GameAudio 0.
		Play.Run(Play.Sound);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("GameAudio", 1));
		// The pause is undone by hand, so only the stored choice can bring it back at the next
		// start.
		AudioListener.pause = false;
		Play.Start(keepPrefs: true);
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, AudioListener.volume);
		Play.Run(Play.Sound);
		// A second press turns sound back on and stores 1.
		Assert.False(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("GameAudio", 0));
	}

	[Fact]
	public void BackKeyAsksBeforeLeaving() {
		Play.Start();
		Assert.Contains("Leaving so soon?", Play.Run("key escape"));
		// This click closes the prompt without quitting.
		Assert.DoesNotContain("Leaving so soon?", Play.Run("click 400 290"));
		Assert.False(Engine.quit);
		// This click quits, and the tracking bridge is stopped.
		Play.Run("key escape", "click 560 290");
		Assert.True(Engine.quit);
		Assert.Contains(AndroidJavaObject.calls, c => c.EndsWith(".trackStop()"));
	}

	[Fact]
	public void OptionsKeepDifficultyAndDurationWithArrowsThatWrapAround() {
		Play.Start();
		// Back from the first difficulty wraps to the last.
		Play.Run(Play.Options, "click 505 325", Play.ShorterDuration, Play.Next);
		Assert.Equal("main_menu", Play.Scene);
		// Difficulty 2 is HARD and duration 0 is 3 minutes, both read back from the prefs.
		Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("Duration", 1));
		Assert.Equal("HARD", GlobalData.Difficult);
		Assert.Equal(3, GlobalData.DurationMinutes);
		// Harder from HARD wraps round to easy, and the duration chosen before is still shown.
		string screen = Play.Run(Play.Options, Play.HarderDifficulty);
		Assert.Contains("label \"easy\"", screen);
		Assert.Contains("label \"3 min\"", screen);
	}
}
