/*
 * Lets the player pick a formation, shows its positions as pins on a pitch image, and stores the
 * choice. CustomStart loads the tactics and builds one button for each, stacked 50 units apart. It
 * then restores the last choice from the PlayerPrefs key TacticSelected. Each CustomGUI pass
 * places and draws the pin once per position of the selected tactic and swaps button styles when
 * another tactic is clicked. On next it saves the index, advances the tactic state to its preview
 * state, loads match_preview and records the tactic path in GlobalData.TacticTeam0. goBack picks
 * the earlier scene from the state and, for the cup, from its fase.
 */
using UnityEngine;


[System.Serializable]
public class SelectTactic : DefaultGUI {

	
	public GUIObject bg;
	public GUIObject box;
	public GUIObject map;
	public GUIObject pin;
	public GUIObject[] botons;

	public Rect rtitle;

	public Tactic[] tactics;
	public int sel_tactic;

	public override void  CustomStart ()
	{
		tactics = Tactic.loadTactics();
		title = "Select your tactic";
		has_bg = true;
		title_anim = true;
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0f,0f,null);
		box = new GUIObject("newGUI/menu_tactics",TextAnchor.MiddleCenter,-225f,0f,null);
		map = new GUIObject("newGUI/camp_futbol",TextAnchor.MiddleCenter,144f,16f,null);
		pin = new GUIObject("newGUI/fitxa_tactica",TextAnchor.UpperLeft,0,0,null);

		rtitle = new Rect(box.rect.xMin,box.rect.yMin+5*yp,310*xp,40*yp);
		botons = new GUIObject[tactics.Length];
		// The box corner is divided back by xp and yp, so px and py are in the same unscaled units
		// as the other offsets passed to GUIObject.
		float px = (box.rect.xMin/xp)+76;
		float py = (box.rect.yMin/yp)+54;

		for (int i = 0; i < tactics.Length; i++) {
			botons[i] = new GUIObject(tactics[i].name,TextAnchor.UpperLeft,px,py+(i*50),default_skin.GetStyle("buttontactic"));
		}

		// The saved index picks a button directly, so it has to be below the number of loaded
		// tactics; 0 is used when nothing was saved.
		sel_tactic = PlayerPrefs.GetInt("TacticSelected", 0);
			botons[sel_tactic].st = default_skin.GetStyle("buttontactic_select");

		
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate", "time",1,"easetype","easeOutCubic"));

		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size) {
		bg.animAlpha(size);
		box.animAlpha(size);
		map.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}



	public override void  CustomUpdate () {
	}
	
	//Does all the GUI, must draw everything in the screen
	public override void CustomGUI () {
				bg.draw();
		box.draw();
		map.draw();

		for (int i = 0; i < 10; i++) {
			// x runs from 0 to 14 across 252 scaled units, and y is flipped so that 15 is the top
			// of the map. For example, positionsx 7 gives 126*xp, positionsy 15 gives fy 0, and
			// positionsy 0 gives the full map height.
			float fx = ((0+tactics[sel_tactic].positionsx[i])/14.0f)*252*xp;
			float fy = ((15-(0+tactics[sel_tactic].positionsy[i]))/15.0f)*map.rect.height;
			pin.moveToTop(fx+map.rect.xMin+23*xp,fy+map.rect.yMin);
			pin.draw();
		}

		for (int a = 0; a < botons.Length; a++) {
			if (botons[a].button())
			{
				// The old button's style is reset before the new one is set, so only one button
				// shows the selected style; clicking the current one simply sets it back.
				botons[sel_tactic].st = default_skin.GetStyle("buttontactic");
				botons[a].st = default_skin.GetStyle("buttontactic_select");

				sel_tactic = a;

			}
				}
		GUI.Label(rtitle,"Formations","centeredlabelwhite");
		if (botPrev.button()) goBack();
		if (botNext.button()) {

			PlayerPrefs.SetInt("TacticSelected",sel_tactic);
			PlayerPrefs.Save();

			
			fireButtonAnim("next", botNext.rect);

		if (GlobalData.state == GameState.SelectTacticFriendlyMatch)
			GlobalData.state = GameState.FriendlyMatchPreview;
				else if (GlobalData.state == GameState.EurocupSelectTactic)
					GlobalData.state = GameState.EurocupMatchPreview;

			jumpScene("match_preview");
		// This runs after jumpScene in the same pass and stores the path of the chosen tactic
		// under the newTactics folder.
		GlobalData.TacticTeam0 = "newTactics/"+tactics[sel_tactic].name;

		}



	}
public override void goBack()
{
		fireButtonAnim("prev", botPrev.rect);
if (GlobalData.state == GameState.SelectTacticFriendlyMatch)
	{
			jumpScene("match_options");
			GlobalData.state = GameState.FriendlyMatchOptions;
	}
		else if (GlobalData.state == GameState.EurocupSelectTactic)
		{
		// fase 1 goes back to the group board, and any other fase goes to the finals games.
		if (GlobalData.currenteurocup.fase == 1)
		{
			jumpScene("group_board");
			GlobalData.state = GameState.EurocupGroupBoard;
		}
		else{
		jumpScene("finals_games");
		GlobalData.state = GameState.EurocupFinalsGames;
		}
	}
}




	public override void Main(){

	}


}
