/*
 * Checks penalty shoot-outs from the main menu and from a drawn cup knockout match. It also checks
 * the scoring rule that ends a shoot-out and the ball's flight for given kick forces. ShootOut
 * alternates two swipes with taps until the scene changes, and Kick sets the shot flags in
 * GlobalData and steps frames until a goal or a miss. The cup test fills GlobalData with a
 * knockout match drawn 1-1 by hand, then lets EndMatch send it to penalties.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PenaltyTests {
	// One turn: a swipe (the player's shot, or the dive while the computer shoots), then a tap.
	private static void ShootOut(string end) {
		// At most 40 turns, so a shoot-out that never ends fails the scene check instead of
		// hanging.
		for (int i = 0; i < 40 && Play.Scene == "PenaltiesLevel"; i++)
			Play.Run("drag 480 500 " + (i % 2 == 0 ? "650 80" : "380 300"), "click 100 100");
		Assert.Equal(end, Play.Scene);
	}

	[Fact]
	public void ShootOutFromTheMainMenuPlaysToItsEndAndGoesBack() {
		Play.Start();
		Play.Run(Play.Penalties);
		GameObject goal = GameObject.Find("goal");
		ShootOut("main_menu");
		// penalty_winner is 1 for the player and 2 for the computer, and it picks the result
		// texture.
		Assert.Contains(GlobalData.penalty_winner, new[] { 1, 2 });
		Assert.Equal(GlobalData.penalty_winner == 1 ? "match/you_win" : "match/you_lose", goal.renderer.material.mainTexture.name);
		Assert.Equal(GameState.Main, GlobalData.state);
	}

	[Fact]
	public void DrawnCupKnockoutMatchIsDecidedByTheShootOut() {
		Play.Start();
		// Teams 0 and 5 are set as the two sides, matching the draw's first pair.
		Team[] teams = XMLParser.loadTeams();
		Competicion cup = GlobalData.currenteurocup = new Competicion(16);
		cup.fases[1] = Fase.knockout(new[] { 0, 5, 4, 1, 8, 13, 12, 9 });
		cup.fase = 2;
		GlobalData.team1 = teams[0];
		GlobalData.team2 = teams[5];
		GlobalData.state = GameState.EurocupMatch;
		GlobalData.goals_1 = GlobalData.goals_2 = 1;
		GlobalData.penalty_winner = 0;
		// A 1-1 score with no penalty winner yet makes EndMatch lead to penalties after a short
		// wait.
		GlobalData.EndMatch();
		Play.Run("wait 0.1");
		Assert.Equal("PenaltiesLevel", Play.Scene);
		Renderer keeper = GameObject.Find("gk").renderer;
		Play.Run("drag 480 500 650 80", "click 100 100");
		// The keeper's kit changes between the first and second turns as the sides swap.
		Assert.Equal("kits/esp", keeper.material.mainTexture.name);
		Play.Run("drag 480 500 380 300", "click 100 100");
		Assert.Equal("kits/ita", keeper.material.mainTexture.name);
		ShootOut("finals_games");
		Partido mine = cup.playerGame();
		// The match keeps its 1-1 score; penalty winner 1 gives the match to team 0, otherwise to
		// team 5.
		Assert.Equal(1, mine.goles1);
		Assert.Equal(1, mine.goles2);
		Assert.Equal(GlobalData.penalty_winner == 1 ? 0 : 5, mine.ganador);
	}

	[Fact]
	public void ShootOutIsDecidedWhenOneSideCanNoLongerCatchUpThenInSuddenDeath() {
		// Feeds kicks into fresh stats and returns the last result: −1 while open, 0 for a player
		// win, 1 for a computer win, −2 with no kicks.
		System.Func<string, int> after = kicks => {
			GlobalData.resetPenaltyStats();
			int result = -2;
			// kicks alternate player, computer: 'g' scores, 'x' misses
			for (int i = 0; i < kicks.Length; i++) {
				GlobalData.penaltyGoal = kicks[i] == 'g';
				GlobalData.updatePenaltyStatus(i % 2);
				result = GlobalData.checkPenaltyResult();
			}
			return result;
		};
		Assert.Equal(-1, after("gg"));
		Assert.Equal(-1, after("gxgxg"));
		// After "gxgxgx" it is 3-0 with two kicks each left, so the computer can reach at most 2
		// and the player has won. After "gxgxg" the computer still has three kicks and could draw
		// level, so it is still open.
		Assert.Equal(0, after("gxgxgx"));
		Assert.Equal(1, after("xgxgxg"));
		// 5-5 after ten kicks goes on to sudden death, which is decided only after both sides kick
		// in a round. Eleven kicks are still open.
		Assert.Equal(-1, after("gggggggggg"));
		Assert.Equal(-1, after("gggggggggggg"));
		Assert.Equal(0, after("gggggggggggx"));
		Assert.Equal(1, after("ggggggggggxg"));
		Assert.Equal(-1, after("ggggggggggg"));
	}

	private static bool Kick(Vector3 force) {
		GlobalData.penaltyForce = force;
		GlobalData.penaltyShoot = true;
		// Steps up to 150 frames until the shot scores or goes out, and fails if neither happens.
		for (int i = 0; i < 150 && !GlobalData.penaltyGoal && !GlobalData.penaltyOut; i++) Engine.Frame();
		bool goal = GlobalData.penaltyGoal;
		Assert.True(goal || GlobalData.penaltyOut);
		// The flags are cleared and a short wait follows, so the next kick starts with the ball
		// back on the spot.
		GlobalData.penaltyShoot = GlobalData.penaltyGoal = GlobalData.penaltyOut = false;
		Play.Run("wait 0.1");
		Assert.Equal(Play.Find<PenaltyBall>().spot, Play.Find<PenaltyBall>().transform.position);
		return goal;
	}

	[Fact]
	public void BallScoresUnderTheBarOutOfReachAndMissesOtherwise() {
		Play.Start();
		Play.Run(Play.Penalties);
		Assert.True(Kick(new Vector3(0, 130, 200)));
		// A lower, a wider and a higher kick all miss.
		Assert.False(Kick(new Vector3(0, 20, 220)));
		Assert.False(Kick(new Vector3(150, 40, 200)));
		Assert.False(Kick(new Vector3(0, 200, 200)));
	}
}
