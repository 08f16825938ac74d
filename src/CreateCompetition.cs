/*
 * Olympic cup start screen. On start it loads a saved cup into GlobalData.currenteurocup if none
 * is in memory. Each GUI pass then draws the box and handles NEW, CONTINUE and back, and each of
 * these sets GlobalData.state before jumping to its scene.
 */
using UnityEngine;

/// <summary>
/// Olympic cup start: NEW begins a cup with the player's team still to choose; CONTINUE, while a
/// cup is under way in memory or saved, goes back to its groups or its knockout rounds.
/// </summary>
[System.Serializable]
public class CreateCompetition : DefaultGUI {

	public GUIObject box;
	public GUIObject bot_new;
	public GUIObject bot_continue;

	public override void CustomStart() {
		title = "Olympic cup";
		has_bg = true;
		title_anim = true;
		// Competicion.load answers null when nothing is saved, so after this the cup is still null
		// only if none exists in memory or in PlayerPrefs.
		if (GlobalData.currenteurocup == null) GlobalData.currenteurocup = Competicion.load();
		box = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0);
		bot_new = new GUIObject("NEW", TextAnchor.MiddleCenter, 0, -50, default_skin.GetStyle("homebutton"));
		bot_continue = new GUIObject("CONTINUE", TextAnchor.MiddleCenter, 0, 50, default_skin.GetStyle("homebutton"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "startAnimUpdate", "time", 1, "easetype", "easeOutCubic"));
		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size) {
		box.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}

	public override void CustomGUI() {
		box.draw();
		if (bot_new.button()) {
			fireButtonAnim("new", bot_new.rect);
			// This replaces any cup in memory, but the saved copy stays in PlayerPrefs until the
			// new cup is saved or cleared.
			GlobalData.currenteurocup = new Competicion(XMLParser.loadTeams().Length);
			GlobalData.state = GameState.EurocupSelectTeam;
			jumpScene("select_team");
		}
		// The && short-circuits, so without a cup CONTINUE is neither drawn nor clickable.
		if (GlobalData.currenteurocup != null && bot_continue.button()) {
			fireButtonAnim("continue", bot_continue.rect);
			// fase 1 is the group phase, so it goes to the group board, and any later phase goes
			// to the knockout rounds.
			if (GlobalData.currenteurocup.fase == 1) {
				GlobalData.state = GameState.EurocupGroupBoard;
				jumpScene("group_board");
			} else {
				GlobalData.state = GameState.EurocupFinalsGames;
				jumpScene("finals_games");
			}
		}
		if (botPrev.button()) goBack();
	}

	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state = GameState.Main;
	}

	/// <summary>
	/// Copies the animated rect back onto the button that fireButtonAnim named, so that button
	/// moves with its animation.
	/// </summary>
	public override void buttonUpdate(Rect r) {
		base.buttonUpdate(r);
		if (anim_button_name == "new") bot_new.rect = r;
		else if (anim_button_name == "continue") bot_continue.rect = r;
	}
}
