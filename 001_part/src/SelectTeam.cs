/*
 * Lets the player pick a team from a horizontally scrolling row of flags, with a pin on the map
 * and a player mesh showing the current team. CustomStart loads the teams and lays one flag entry
 * per team scrollWidth apart. It sets the title from the state and starts the one-second intro
 * tween. Each CustomGUI pass draws the panels and runs the scroll between startScroll and
 * endScroll. When the scrolled-to index differs from lastSelection, it updates the label, the pin,
 * the mesh texture and the team animation. Next and goBack both branch on GlobalData.state: the
 * friendly mode picks two teams in turn, and the cup mode picks one.
 */
using UnityEngine;

[System.Serializable]
public class SelectTeam : DefaultGUI {
	
	public GUIObject bar;
	public GUIObject map;
	public GUIObject sel;
	public GUIObject efe;
	public GUIObject player;
	public GUIObject chincheta;

	public GUIObject[] guiteams;
	
	/// <summary>
	/// -1 means nothing is picked yet, so the first time the scroll loop reaches the current index
	/// it counts as a change and fills in the label, pin, texture and selectedTeam.
	/// </summary>
	public int lastSelection = -1;
	public GUIObject selectedTeam;


	//Just the transparency of the rik effect
	public float alpharik = 1; 

	//Team list
	public Team[] teams;
	public string sel_label;

	public Rect rtitle;

	private GameObject playerobject;

	public override void  CustomStart ()
	{
		teams = XMLParser.loadTeams();

		playerobject = GameObject.Find("player 1/player_normal_mesh");



		//Create flag buttons
		scrollWidth = 128;
		scrollCount = teams.Length;
		guiteams = new GUIObject[teams.Length];
		for (int i = 0; i < teams.Length; i++) {
			guiteams[i] = new  GUIObject("newGUI/banderes/"+teams[i].flag,TextAnchor.LowerLeft,i*scrollWidth,96,null);
			// In the lite build, teams not marked open are drawn at half alpha but can still be
			// scrolled to; on next they show an interstitial instead of advancing.
			if (GlobalData.isLite && teams[i].open == false) guiteams[i].alpha = 0.5f;
			
		}




		//Set title matching the state
		if (GlobalData.state == GameState.FriendlySelectTeam1 || GlobalData.state == GameState.EurocupSelectTeam ) title = "Select your team";
		else if (GlobalData.state == GameState.FriendlySelectTeam2) title = "Select opponent";
		has_bg = true;
		title_anim = true;

		sel = new GUIObject("newGUI/menu_jugador_seleccio",TextAnchor.UpperRight,0f,2f,null);
		sel.st.normal.textColor = Color.white;
		sel.st.padding.top = (int)(22*yp);
		sel.st.padding.left = (int)(28*xp);
		bar = new GUIObject("newGUI/menu_banderes",TextAnchor.LowerCenter,0f,54f,null);
		// The map top is worked out in unscaled units as half the space above the bar and its
		// 54-unit offset, raised by 140. For example, finalh 768 and a bar texture 100 high give
		// (768-54-100)/2 = 307, then 167.
		float altura = (finalh-54-bar.tx.height)/2;
		altura -= 140;
		map = new GUIObject("newGUI/mapa_europa",TextAnchor.UpperLeft,0,altura,null);
		efe = new GUIObject("newGUI/efecte_bandera",TextAnchor.LowerCenter,0f,60f,null);
	
		chincheta = new GUIObject("newGUI/chincheta",TextAnchor.UpperLeft,0,0,null);

player = new GUIObject(TextAnchor.UpperRight, 40f,-90f,300,600,false);
		iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate", "time",1,"easetype","easeOutCubic"));
has_scrolling = true;
		// The label starts on the first team to match the pin's default in startAnimUpdate until
		// the scroll loop sets a selection.
		sel_label = teams[0].name;
		rtitle = new Rect(sel.rect.xMin + 30*xp,sel.rect.yMin+12*yp,300*xp,44*yp);
		// The scroll area is one scaled flag width tall and the full screen wide; half that height
		// is taken off to center it on the bar.
		scrollRect = new Rect(bar.rect.xMin,Screen.height - bar.rect.yMin - bar.rect.height/2 - scrollWidth*xp/2, Screen.width,scrollWidth*xp);
	}

	public override void startAnimUpdate(float size) {
		this.bar.animAppearBottom(size);
		bar.animAlpha(size);
		this.sel.animAppearRight(size);
		this.sel.animAlpha(size);
		
		this.map.animAppearLeft(size);
		this.map.animAlpha(size);
		
		this.efe.animAppearBottom(size);
		this.efe.animAlpha(size);
		
		 botNext.animAppearRight(size);
		botNext.animAlpha(size);
		
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);


		// Re-placed every animation tick because map slides in, so the pin follows its moving
		// position, on the first team until the scroll loop has picked one.
		int pinned = lastSelection < 0 ? 0 : lastSelection;
		chincheta.moveTo(map.rect.xMin + teams[pinned].x*xp, map.rect.yMin+teams[pinned].y*yp);
	}

	public override  void CustomUpdate () {
	}
	
	//Does all the GUI, must draw everything in the screen
	public override void  CustomGUI () {
		
		map.draw();

		sel.draw();
		bar.draw();

		GUI.Label(rtitle,sel_label);



		if (botPrev.button()) goBack();
		if (botNext.button()) {
			fireButtonAnim("next", botNext.rect);
		// lastSelection is read here before the scroll loop below runs, so next acts on the
		// selection made in an earlier pass.
		if (GlobalData.isLite && teams[lastSelection].open == false) GlobalData.goToInterstital("select_team",teams[lastSelection].name+" not available");
		else if (GlobalData.state == GameState.FriendlySelectTeam1)
		{
			jumpScene("select_team");
			GlobalData.state = GameState.FriendlySelectTeam2;
			// team1 is kept, and the same scene reloads in FriendlySelectTeam2, so its next
			// CustomStart titles it "Select opponent".
			GlobalData.team1 = teams[lastSelection];

		}

		else if (GlobalData.state == GameState.FriendlySelectTeam2)
		{
			jumpScene("match_options");
				GlobalData.state = GameState.FriendlyMatchOptions;
			GlobalData.team2 = teams[lastSelection];
			// Only the opponent's tactic path is set here; the player's own path is set in
			// TacticTeam0 by the tactic screen.
			GlobalData.TacticTeam1 = "newTactics/"+teams[lastSelection].tactic;
		}
		else if (GlobalData.state == GameState.EurocupSelectTeam)
		{
			jumpScene("match_options");
			// For the cup, only the index into the loaded team list is stored, not the Team
			// itself.
			GlobalData.currenteurocup.equipo = lastSelection;
			GlobalData.state = GameState.EurocupOptions;
		}


		}

		efe.draw();
		chincheta.draw();
		player.draw();


		startScroll();
		for (int a = 0; a < teams.Length; a++) {
			
			// Abs maps a negative scroll index onto a positive one, so the comparison and the
			// array index use the same non-negative value.
			if (a == Mathf.Abs(scrollCurrentSelection))
			{
				
				guiteams[a].draw();
				if (lastSelection != Mathf.Abs(scrollCurrentSelection))
				{
					lastSelection = Mathf.Abs(scrollCurrentSelection);
					sel_label = teams[lastSelection].name;
					if (GlobalData.isLite && teams[lastSelection].open== false) sel_label+=" (not allowed)";
					chincheta.moveTo(map.rect.xMin + teams[lastSelection].x*xp, map.rect.yMin+teams[lastSelection].y*yp);
					selectedTeam = guiteams[lastSelection];
					// The player mesh found in CustomStart is re-textured only when the selection
					// changes, not on every pass.
					playerobject.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(teams[lastSelection].texture);
					fireButtonAnim("team",guiteams[lastSelection].rect);
				}

			}
			else if (guiteams[a].buttonShrink(15))
			{
			}
		}

		endScroll();



	}


	public override void goBack()
	{
	 	fireButtonAnim("prev", botPrev.rect);
			if (GlobalData.state == GameState.FriendlySelectTeam1)
			{
		jumpScene("main_menu");
			GlobalData.state = GameState.Main;

		}
	else if (GlobalData.state == GameState.FriendlySelectTeam2)
		{
			jumpScene("select_team");
				GlobalData.state = GameState.FriendlySelectTeam1;
		}
		else if (GlobalData.state == GameState.EurocupSelectTeam)
		{
		jumpScene("create_competition");
		GlobalData.state = GameState.CreateCompetition;
	}

	}

	public override void buttonUpdate (Rect r) {
		base.buttonUpdate(r);
		// While the "team" animation runs, the rect produced by the base update is written back
		// onto the selected flag, which is what moves it on screen.
		if (anim_button_name == "team") guiteams[lastSelection].rect = r;

	}

	public override void Main(){

	}


}
