/*
 * Shows the two chosen teams before a match and moves the shared game state on from there.
 * CustomStart builds the screen pieces and puts each team's texture from GlobalData.team1 and
 * team2 onto the two scene player meshes. It then starts a one-second iTween value from 0 to 1
 * whose updates call startAnimUpdate. Each CustomGUI pass draws everything and handles the two
 * buttons: next turns a preview state into its match state and loads the tutorial scene, while
 * goBack turns it back into its tactic-selection state.
 */
using UnityEngine;

[System.Serializable]
public class MatchPreview : DefaultGUI
{
	
	public GUIObject logo;
	public GUIObject banda;
	public GUIObject bandera1;
	public GUIObject bandera2;
	public GUIObject player1;

	public Rect labelr;

	public override void  CustomStart ()
	{
		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0f,12f,null);
		banda = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.UpperCenter,0f,250f,null);
		// The image paths come from each team's flag field, so GlobalData.team1 and team2 must
		// already be set when this screen starts.
		bandera1 = new GUIObject("newGUI/banderes/"+GlobalData.team1.flag,TextAnchor.UpperLeft,220f,280f,null);
		bandera2 = new GUIObject("newGUI/banderes/"+GlobalData.team2.flag,TextAnchor.UpperRight,220f,280f,null);
		player1 = new GUIObject(TextAnchor.UpperLeft, -140f,40f,1200,600, true);


		// Both lookups need "player 1" and "player 2" objects with a player_normal_mesh child in
		// the scene; GameObject.Find returns null otherwise.
		GameObject p1 = GameObject.Find("player 1/player_normal_mesh");
		p1.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team1.texture);
		p1 = GameObject.Find("player 2/player_normal_mesh");
		p1.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team2.texture);
		// The label spans the full screen width at banda's height, so the "VS." text lines up on
		// that strip.
		labelr = new Rect(0,banda.rect.yMin,Screen.width,banda.rect.height);
		has_bg = true;


		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate", "time",1,"easetype","easeOutCubic"));
		back_button = "main_menu";
	}
	public override void startAnimUpdate(float size) {
		this.banda.animAppearLeft(size);
		this.bandera1.animAlpha(size);
		this.bandera2.animAlpha(size);
		this.banda.animAlpha(size);
	}

	public override void  CustomUpdate () {
	}
	
	//Does all the GUI, must draw everything in the screen
	public override void CustomGUI () {
		logo.draw();
		banda.draw();

		bandera1.draw();
		bandera2.draw();
		player1.draw();
		GUI.Label(labelr,GlobalData.team1.name + "\nVS.\n" + GlobalData.team2.name,"centeredlabel");
		if (botPrev.button()) goBack();
		if (botNext.button()) {
			fireButtonAnim("next", botNext.rect);
			// Only the two preview states are advanced; in any other state the tutorial scene
			// still loads with the state unchanged.
			if (GlobalData.state == GameState.FriendlyMatchPreview)
				GlobalData.state = GameState.FriendlyMatch;
			else if (GlobalData.state == 	GameState.EurocupMatchPreview)
				GlobalData.state = GameState.EurocupMatch;
			jumpScene("tutorial");
		}

	}
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);

		if (GlobalData.state == GameState.FriendlyMatchPreview)
		{
			jumpScene("select_tactic");
			GlobalData.state = GameState.SelectTacticFriendlyMatch;
		}
		else if (GlobalData.state == GameState.EurocupMatchPreview)
		{
			jumpScene("select_tactic");
			GlobalData.state = GameState.EurocupSelectTactic;
		}

	}
	public override void Main(){

	}

}
