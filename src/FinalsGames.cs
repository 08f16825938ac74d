using UnityEngine;

/// <summary>
/// The cup's current knockout round: its matches with their results. Next plays the player's
/// match; once the round is played it opens the next round, or, when the player is out or has won
/// the final, ends the cup and returns to the main menu.
/// </summary>
[System.Serializable]
public class FinalsGames : DefaultGUI {

	public GUIObject bg;
	public GUIObject box;
	public Team[] teams;
	public Rect rtitle;
	public Rect[] games;
	// Kept for the whole screen: the cup is cleared while the screen fades out after the last match.
	public Competicion cup;

	string[] roundNames = {"Quarter-finals", "Semi-finals", "Final"};
	int[] colspos2 = {90, 300, 410, 620};

	public override void CustomStart() {
		teams = XMLParser.loadTeams();
		cup = GlobalData.currenteurocup;
		bg = new GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0, 0);
		box = new GUIObject("newGUI/pastilla_partidos", TextAnchor.MiddleCenter, -20, 0);
		rtitle = new Rect(box.rect.xMin + 20*xp, box.rect.yMin + 4*yp, 310*xp, 40*yp);
		games = new Rect[4];
		for (int i = 0; i < 4; i++) games[i] = new Rect(box.rect.xMin, box.rect.yMin + 60*yp + i*45*yp, 310*xp, 40*yp);
		title = "Olympic cup Finals";
		has_bg = true;
		title_anim = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "startAnimUpdate", "time", 1, "easetype", "easeOutCubic"));
		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size) {
		bg.animAlpha(size);
		box.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
	}

	public override void CustomGUI() {
		bg.draw();
		box.draw();
		GUI.Label(rtitle, roundNames[cup.fase - 2], GUI.skin.GetStyle("leftlabelwhite"));
		Partido[] round = cup.currentGames();
		for (int i = 0; i < round.Length; i++) {
			Partido game = round[i];
			string[] cells = { teams[game.equipo1].name, game.jugado != 0 ? "" + game.goles1 : "-", teams[game.equipo2].name, game.jugado != 0 ? "" + game.goles2 : "-" };
			for (int c = 0; c < 4; c++) {
				games[i].xMin = box.rect.xMin + colspos2[c]*xp;
				games[i].xMax = box.rect.xMax;
				bool mine = c % 2 == 0 && (c == 0 ? game.equipo1 : game.equipo2) == cup.equipo;
				GUI.Label(games[i], cells[c], GUI.skin.GetStyle(mine ? "leftlabelwhite" : "leftlabelblack"));
			}
		}
		if (botPrev.button()) goBack();
		if (botNext.button()) {
			fireButtonAnim("next", botNext.rect);
			if (cup.finished()) {
				Competicion.clear();
				GlobalData.state = GameState.Main;
				jumpScene("main_menu");
			} else if (cup.roundPlayed()) {
				cup.nextPhase();
				cup.save();
				jumpScene("finals_games");
			} else {
				// Set up as the group board does for a group match: the player is team1.
				Partido next = cup.playerGame();
				GlobalData.team1 = teams[cup.equipo];
				GlobalData.team2 = teams[next.equipo1 == cup.equipo ? next.equipo2 : next.equipo1];
				GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
				int dif = GlobalData.team2.level + cup.dificultad - 1;
				if (dif > 2) dif = 2;
				if (dif < 0) dif = 0;
				GlobalData.setDifficult(dif);
				GlobalData.setDuration(cup.tiempo_partidos);
				GlobalData.state = GameState.EurocupSelectTactic;
				jumpScene("select_tactic");
			}
		}
	}

	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("create_competition");
		GlobalData.state = GameState.CreateCompetition;
	}
}
