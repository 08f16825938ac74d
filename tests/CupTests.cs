/*
 * Drives the cup mode through the Play helper and also checks the Competicion, Grupo and Partido
 * rules directly. The long test plays a cup from team choice through the group rounds, restarts
 * with the saved prefs, continues the cup and runs it until the main menu comes back. The other
 * tests build cups in code to check the schedule, the standings order, knockout progress and the
 * save and load round trip. GlobalData.currenteurocup and PlayerPrefs are shared state here. Each
 * test first calls Play.Start or points PlayerPrefs at a fresh temp file, so no saved cup is
 * carried over between tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CupTests {
	/// <summary>
	/// Read anew on each use, so after a restart this gives the reloaded cup object, not the one
	/// captured before.
	/// </summary>
	private static Competicion Cup { get { return GlobalData.currenteurocup; } }

	// From the group board or the finals screen: tactic, preview, tutorial, and the match played
	// with a curled shot from the kick-off; a drawn knockout match goes on to penalties.
	private static void PlayMatch() {
		// The three Next steps pass the tactic, preview and tutorial screens; the touch starts the
		// match before the tilt and the shot.
		Play.Run(Play.Next, Play.Next, Play.Next, "touch 480 270 0.1", "tilt 0 0.5", Play.KickOffCurledShot);
		// Capped at 100 waits of 5 seconds, 500 game seconds in all, so a match that never ends
		// fails the later asserts instead of hanging the run.
		for (int i = 0; i < 100 && Play.InStadium; i++) Play.Run("wait 5");
		// Even turns swipe to (650, 80) and odd turns to (380, 300), each followed by a tap; 40
		// turns bound the shoot-out.
		for (int i = 0; i < 40 && Play.Scene == "PenaltiesLevel"; i++) Play.Run("drag 480 500 " + (i % 2 == 0 ? "650 80" : "380 300"), "click 100 100");
	}

	[Fact]
	public void CupRunsFromGroupsThroughKnockoutAndIsContinuedAfterARestart() {
		Play.Start();
		// With fresh prefs there is no saved cup, so the cup screen offers no CONTINUE.
		Assert.DoesNotContain("CONTINUE", Play.Run(Play.Cup));
		Assert.Contains("label \"Select your team\"", Play.Run("click 480 220"));
		Assert.Contains("Competition type", Play.Run(Play.Next));
		// The assertions show that these steps land on the group list with all groups drawn, down
		// to Group D.
		string groups = Play.Run("click 505 365", Play.Next);
		Assert.Equal("group_list", Play.Scene);
		Assert.Contains("label \"Group D\"", groups);
		Assert.Contains("label \"Nigeria\"", groups);
		string board = Play.Run(Play.Next);
		Assert.Contains("label \"Group A\"", board);
		Assert.Contains("label \"Round 1\"", board);
		Assert.Contains("label \"PT\"", board);
		// The two clicks page forward to Group B and back to Group A on the board.
		Assert.Contains("label \"Group B\"", Play.Run("click 540 345"));
		Assert.Contains("label \"Group A\"", Play.Run("click 400 345"));

		PlayMatch();
		Assert.Equal("group_games", Play.Scene);
		// The player's first group opponent is Brazil, and the default duration of 3 minutes
		// applies.
		Assert.Equal("Brazil", GlobalData.team2.name);
		Assert.Equal(3, GlobalData.DurationMinutes);
		// The player's match is the first match of the first round of the first group.
		Partido first = Cup.fases[0].grupos[0].jornadas[0].partidos[0];
		Assert.Equal(1, first.jugado);
		Assert.Equal(GlobalData.goals_1, first.goles1);
		// Playing the player's match also settles every other group's first-round match, so round
		// 0 is marked played everywhere.
		Assert.True(Cup.fases[0].grupos.All(g => g.jornadas[0].partidos.All(p => p.jugado == 1)));
		// Run with no steps returns the current screen, here the results showing the player's
		// goals.
		Assert.Contains("label \"" + first.goles1 + "\"", Play.Run());
		Assert.Contains("label \"Round 2\"", Play.Run(Play.Next));
		// Team id 0 is the player's team; its one played match must already be counted before the
		// restart.
		Equipo spain = Cup.fases[0].grupos[0].equipos.First(e => e.id == 0);
		Assert.Equal(1, spain.partidos_jugados);

		// Keeping the prefs lets the saved cup come back: CONTINUE appears, the cup resumes at
		// round 2 and team 0's points match the ones captured before.
		Play.Start(keepPrefs: true);
		Assert.Contains("CONTINUE", Play.Run(Play.Cup));
		Play.Run("click 480 320");
		Assert.Equal("group_board", Play.Scene);
		Assert.Equal(2, Cup.jornada);
		Assert.Equal(spain.puntos, Cup.fases[0].grupos[0].equipos.First(e => e.id == 0).puntos);

		// Tracks the highest phase reached. The loop passes result screens with Next, and passes
		// the board once the knockout phases start. It goes on from the finals screen once its
		// round is played or the cup is over, and otherwise plays a match. At most 30 steps are
		// taken.
		int furthest = 1;
		for (int i = 0; i < 30 && Play.Scene != "main_menu"; i++) {
			furthest = System.Math.Max(furthest, Cup.fase);
			if (Play.Scene == "group_games") Play.Run(Play.Next);
			else if (Play.Scene == "group_board" && Cup.fase > 1) Play.Run(Play.Next);
			else if (Play.Scene == "finals_games" && (Cup.roundPlayed() || Cup.finished())) Play.Run(Play.Next);
			else PlayMatch();
		}
		// Ending the cup drops the global cup and its saved key, whether the player was knocked
		// out or won.
		Assert.Equal("main_menu", Play.Scene);
		Assert.True(furthest >= 2);
		Assert.Null(GlobalData.currenteurocup);
		Assert.False(PlayerPrefs.HasKey(Competicion.PREFS_KEY));
	}

	[Fact]
	public void ATeamOutAfterTheGroupsEndsTheCupOnTheFinalsScreen() {
		Play.Start();
		// A cup already in phase 2 whose draw leaves out team 0, so the player's team is out after
		// the groups.
		Competicion cup = new Competicion(16) { fase = 2 };
		cup.fases[1] = Fase.knockout(new[] { 1, 5, 4, 2, 8, 13, 12, 9 });
		// Saved and then restarted with the prefs kept, so the cup the screens use is the loaded
		// one.
		cup.save();
		Play.Start(keepPrefs: true);
		Play.Run(Play.Cup, "click 480 320");
		Assert.Equal("finals_games", Play.Scene);
		// Next on the finals screen ends the cup and removes the save, so CONTINUE is gone.
		Play.Run(Play.Next);
		Assert.Equal("main_menu", Play.Scene);
		Assert.DoesNotContain("CONTINUE", Play.Run(Play.Cup));
	}

	[Fact]
	public void EachGroupMeetsEveryPairOnceOneMatchATeamARound() {
		// Four teams a group give 4·3/2 = 6 pairs over 3 rounds of 2 matches, one match a team
		// each round.
		Competicion cup = new Competicion(16);
		cup.ShuffleTeams();
		Assert.Equal(16, cup.fases[0].grupos.SelectMany(g => g.equipos).Select(e => e.id).Distinct().Count());
		foreach (Grupo g in cup.fases[0].grupos) {
			int[] ids = g.equipos.Select(e => e.id).ToArray();
			// Each pair is keyed smaller id first, so 3 v 7 and 7 v 3 count as the same pair.
			var pairs = g.jornadas.SelectMany(j => j.partidos).Select(p => System.Math.Min(p.equipo1, p.equipo2) + "-" + System.Math.Max(p.equipo1, p.equipo2)).ToList();
			Assert.Equal(6, pairs.Distinct().Count());
			foreach (Jornada j in g.jornadas)
				Assert.Equal(ids.OrderBy(i => i), j.partidos.SelectMany(p => new[] { p.equipo1, p.equipo2 }).OrderBy(i => i));
		}
	}

	[Fact]
	public void StandingsGoByPointsThenGoalDifferenceThenGoalsFor() {
		Grupo g = new Competicion(16).fases[0].grupos[0];
		// 0: win 1-0, draw 0-0 (4 pts); 1: win 3-2, draw 1-1 (4 pts, same difference, more goals);
		// 2: win 4-0 (3 pts); 3: three defeats.
		g.equipos[0].addResult(1, 0); g.equipos[0].addResult(0, 0);
		// Team 1 has 4-3 in goals, +1 like team 0's 1-0, but more goals for, so it ranks first.
		g.equipos[1].addResult(3, 2); g.equipos[1].addResult(1, 1);
		// Team 2 has one win and one loss, 3 points, below the two teams on 4.
		g.equipos[2].addResult(4, 0); g.equipos[2].addResult(0, 1);
		g.equipos[3].addResult(0, 1); g.equipos[3].addResult(0, 4);
		// SortTeams reorders equipos in place, so the indexes below follow the standings.
		g.SortTeams();
		Assert.Equal(new[] { 1, 0, 2, 3 }, g.equipos.Select(e => e.id));
		Assert.Equal(new[] { 4, 4, 3, 0 }, g.equipos.Select(e => e.puntos));
		Assert.Equal(1, g.equipos[0].partidos_ganados);
		Assert.Equal(1, g.equipos[0].partidos_empatados);
		// Team 3 lost both of its recorded matches.
		Assert.Equal(2, g.equipos[3].partidos_perdidos);
	}

	[Fact]
	public void GroupWinnersMeetRunnersUpAndKnockoutWinnersGoOn() {
		// A fresh temp file for PlayerPrefs, so anything the cup saves here stays out of other
		// tests.
		PlayerPrefs.path = System.IO.Path.GetTempFileName();
		PlayerPrefs.Reload();
		Competicion cup = new Competicion(16);
		// The player's team (0) wins its group; in every group the first slot wins every match
		// and the second slot comes second.
		for (int r = 0; r < 3; r++) {
			foreach (Grupo g in cup.fases[0].grupos)
				foreach (Partido p in g.jornadas[r].partidos) {
					// Rank is the team's slot in equipos; the lower slot wins 2-0. So the first
					// slot wins all its matches and the second slot loses only to it.
					int rank1 = System.Array.FindIndex(g.equipos, e => e.id == p.equipo1), rank2 = System.Array.FindIndex(g.equipos, e => e.id == p.equipo2);
					p.goles1 = rank1 < rank2 ? 2 : 0;
					p.goles2 = rank1 < rank2 ? 0 : 2;
					p.jugado = 1;
				}
			// The player's match is set back to unplayed and then settled through EndMatch as a
			// 2-0 win, which must lead back to the results screen.
			Partido mine = cup.playerGame();
			mine.jugado = 0;
			Assert.Equal("group_games", cup.EndMatch(2, 0, 0));
		}
		Assert.Equal(2, cup.fase);
		// After three rounds the draw is read as four pairs in match order, with team 0 meeting
		// team 5.
		Assert.Equal(new[] { 0, 5, 4, 1, 8, 13, 12, 9 }, cup.currentGames().SelectMany(p => new[] { p.equipo1, p.equipo2 }));

		// A drawn knockout match waits for the penalties, whose winner goes on.
		Assert.Equal("PenaltiesLevel", cup.EndMatch(1, 1, 0));
		Assert.Equal(0, cup.playerGame().jugado);
		// With 1 as the last argument, team 0 is recorded as the winner, and every other
		// quarter-final has one of its two teams as winner.
		Assert.Equal("finals_games", cup.EndMatch(1, 1, 1));
		Assert.Equal(0, cup.playerGame().ganador);
		Assert.True(cup.currentGames().All(p => p.ganador == p.equipo1 || p.ganador == p.equipo2));
		Assert.False(cup.finished());
		// Four winners make the two matches of phase 3.
		cup.nextPhase();
		Assert.Equal(3, cup.fase);
		Assert.Equal(2, cup.currentGames().Length);
		// Losing 0-2 gives the match to equipo2, and with the player's team out the cup counts as
		// finished.
		Assert.Equal("finals_games", cup.EndMatch(0, 2, 0));
		Assert.Equal(cup.playerGame().equipo2, cup.playerGame().ganador);
		Assert.True(cup.finished());
	}

	[Fact]
	public void SavedCupLoadsBackTheSame() {
		PlayerPrefs.path = System.IO.Path.GetTempFileName();
		PlayerPrefs.Reload();
		Competicion cup = new Competicion(16);
		cup.ShuffleTeams();
		cup.equipo = 7;
		cup.dificultad = 2;
		cup.fases[0].grupos[1].equipos[2].puntos = 3;
		cup.save();
		// Reloading between save and load makes load read the stored prefs, not values held in
		// memory.
		PlayerPrefs.Reload();
		Competicion loaded = Competicion.load();
		// Serializing with fields included compares every field, so the changed team, difficulty
		// and points must all survive the round trip.
		Assert.Equal(System.Text.Json.JsonSerializer.Serialize(cup, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }),
			System.Text.Json.JsonSerializer.Serialize(loaded, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
		// After clear, load finds nothing and returns null.
		Competicion.clear();
		Assert.Null(Competicion.load());
	}
}
