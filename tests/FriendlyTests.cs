/*
 * Walks the friendly flow and its settings through the Play helper. It checks each step against
 * the scene name, the values in GlobalData and PlayerPrefs, and the kit textures drawn on the
 * preview players. Team and opponent are chosen by paging the flag bar; the two tactics are set on
 * the way, and the tutorial touch starts the match. The remaining tests cover kids mode without a
 * joystick, how the flag bar snaps, the option-to-setting maps and the tactic that is remembered.
 */
using UnityEngine;
using Xunit;

public class FriendlyTests {
	/// <summary>
	/// Reads the texture name on the named player's "player_normal_mesh" child, so the preview kit
	/// shows which team is selected.
	/// </summary>
	private static string Kit(string mesh) { return GameObject.Find(mesh + "/player_normal_mesh").renderer.material.mainTexture.name; }

	[Fact]
	public void FriendlyGoesFromTeamsToAStadiumWithTheMatchSetUp() {
		Play.Start();
		// Difficulty and duration are set before the friendly; later the match must start with
		// MEDIUM and 3 minutes.
		Play.Run(Play.Options, Play.HarderDifficulty, Play.ShorterDuration, Play.Next);
		Assert.Contains("label \"Select your team\"", Play.Run(Play.Friendly));
		// The pin's rect is kept so it can be shown to move when the page changes.
		Rect pinAtSpain = Play.Find<SelectTeam>().chincheta.rect;
		Assert.Contains("label \"Brazil\"", Play.Run(Play.Pages(1)));
		Assert.NotEqual(pinAtSpain, Play.Find<SelectTeam>().chincheta.rect);
		Assert.Equal("kits/bra", Kit("player 1"));
		Assert.Contains("label \"Select opponent\"", Play.Run(Play.Next));
		// GlobalData.team1 is filled in only on leaving the first selection with Next.
		Assert.Equal("Brazil", GlobalData.team1.name);
		Play.Run(Play.Pages(2), Play.Next);
		Assert.Equal("match_options", Play.Scene);
		Assert.Equal("France", GlobalData.team2.name);
		// Choosing the opponent also sets its tactic, here 3-5-2.
		Assert.Equal("newTactics/3-5-2", GlobalData.TacticTeam1);
		// Prev from match options goes back to the opponent choice, which is then made again to
		// reach the tactic screen.
		Assert.Contains("label \"Select opponent\"", Play.Run(Play.Prev));
		Play.Run(Play.Pages(2), Play.Next, Play.Next);
		Assert.Equal("select_tactic", Play.Scene);
		// The click picks 4-3-3 and stores its index, 1, under TacticSelected.
		Play.Run("click 256 171", Play.Next);
		Assert.Equal("newTactics/4-3-3", GlobalData.TacticTeam0);
		Assert.Equal(1, PlayerPrefs.GetInt("TacticSelected", 0));
		Assert.Contains("label \"Brazil\\nVS.\\nFrance\"", Play.Run());
		Assert.Equal("kits/fra", Kit("player 2"));
		// Prev from the match preview returns to the tactic screen; two Nexts then reach the
		// tutorial.
		Play.Run(Play.Prev);
		Assert.Equal("select_tactic", Play.Scene);
		Play.Run(Play.Next, Play.Next);
		Assert.Contains("DIRECTION CONTROL", Play.Run());
		Play.Run("touch 480 270 0.1");
		Assert.True(Play.InStadium);
		Assert.Equal("MEDIUM", GlobalData.Difficult);
		Assert.Equal(3, GlobalData.DurationMinutes);
		Assert.NotNull(Play.Find<Globals>());
		Assert.NotNull(GameObject.Find("Joystick"));
	}

	[Fact]
	public void KidsModeLeavesOutTheJoystick() {
		Play.Start();
		// The kids tutorial shows ACTION but has no direction control, and the stadium has no
		// joystick.
		Assert.DoesNotContain("DIRECTION CONTROL", Play.ToTutorial(Play.Kids));
		Assert.Contains("ACTION", Play.Run());
		Play.Run("touch 480 270 0.1");
		Assert.True(Play.InStadium);
		Assert.Equal("KIDS", GlobalData.Control);
		Assert.Null(GameObject.Find("Joystick"));
	}

	[Fact]
	public void FlagBarSnapsToWholeTeamsWithinTheList() {
		Play.Start();
		Play.Run(Play.Friendly);
		// A drag to the right at the start of the list stays on Spain. A 40-pixel drag left snaps
		// back to Spain, and a 100-pixel drag left moves on to Brazil.
		Assert.Contains("label \"Spain\"", Play.Run("drag 300 420 700 420"));
		Assert.Contains("label \"Spain\"", Play.Run("drag 600 420 560 420"));
		Assert.Contains("label \"Brazil\"", Play.Run("drag 600 420 500 420"));
		// Twenty-one page steps end on Nigeria, shown as not allowed.
		Assert.Contains("label \"Nigeria (not allowed)\"", Play.Run(Play.Pages(7), Play.Pages(7), Play.Pages(7)));
	}

	[Fact]
	public void DifficultyAndDurationOptionsMapToTheMatchSettings() {
		string[] difficulties = { "EASY", "MEDIUM", "HARD" };
		int[] minutes = { 3, 5, 10, 15 };
		// Difficulty indexes 0 to 2 map to EASY, MEDIUM and HARD, and duration indexes 0 to 3 map
		// to 3, 5, 10 and 15 minutes.
		for (int i = 0; i < 3; i++) { GlobalData.setDifficult(i); Assert.Equal(difficulties[i], GlobalData.Difficult); }
		for (int i = 0; i < 4; i++) { GlobalData.setDuration(i); Assert.Equal(minutes[i], GlobalData.DurationMinutes); }
	}

	[Fact]
	public void ChosenTacticIsTheOneSelectedNextTime() {
		Play.Start();
		// The click picks tactic 2; going on and then back reopens the tactic screen with that
		// choice kept.
		Play.Run(Play.Friendly, Play.Next, Play.Pages(1), Play.Next, Play.Next, "click 256 221", Play.Next, Play.Prev);
		Assert.Equal("select_tactic", Play.Scene);
		SelectTactic screen = Play.Find<SelectTactic>();
		Assert.Equal(2, screen.sel_tactic);
		// Only the selected button shows the select sprite.
		Assert.Equal("buttontactic_select", screen.botons[2].st.name);
		Assert.Equal("buttontactic", screen.botons[1].st.name);
	}
}
