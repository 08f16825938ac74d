/*
 * Shows the four groups in a two-by-two grid with each team's flag and name, after first shuffling
 * the teams when the competition-random flag is set. The next button saves the cup and moves on to
 * the group board.
 */
using UnityEngine;


[System.Serializable]
public class GroupList : DefaultGUI {
    
    public GUIObject bg; 
    public GUIObject[] box;
    
    public GUIObject[] guiteams;
    public Rect[] tit;
    public GUIObject[] names;
    public Team[] teams;
    
    public float shrink = 50;   
    
    public string[] grnames = {"A","B","C","D"};
    
    public override void CustomStart(){
        
        teams = XMLParser.loadTeams();
        // The random flag is cleared right after the shuffle, so a later visit does not shuffle
        // again unless the flag is set once more.
        if(GlobalData.competition_random){
            Debug.Log("randomize "+0);
            GlobalData.currenteurocup.ShuffleTeams();
            GlobalData.setCompetitionRandom(false);
        }
        
        bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter, 0, 0);
        box = new GUIObject[4];
        tit = new Rect[4];
        
        for(int i = 0; i < 4;i++){
            // i/2 is integer division. This gives boxes at (-220,-100), (130,-100), (-195,140) and
            // (155,140), so the lower row is shifted 25 units right.
            float x = (i%2 * 350 - 220) + (25*Mathf.Floor(i/2));
            float y = Mathf.Floor(i/2)*240 - 100;
            box[i] = new GUIObject("newGUI/pastilla_group", TextAnchor.MiddleCenter, x, y);
            tit[i] = new Rect(box[i].rect.xMin+10*xp, box[i].rect.yMin + 5*yp, 310*xp, 40*yp);
        }
        
        //init team banners
        guiteams = new GUIObject[teams.Length];
        names = new GUIObject[teams.Length];
        for(int i = 0; i < teams.Length;i++)guiteams[i] = new GUIObject("newGUI/banderes/"+teams[i].flag, TextAnchor.UpperLeft, 0, 0);
        
        //Position each team
        int team;
        for(int j = 0; j < 4;j++){
            for(int i = 0; i<4; i++){
                team = GlobalData.currenteurocup.fases[0].grupos[j].equipos[i].id;
                // With shrink 50, each flag sits 30*xp left of its box and 36 units lower per row,
                // starting 4*yp below the box top.
                guiteams[team].moveToTop(box[j].rect.xMin - (shrink-20)*xp, box[j].rect.yMin + i*(36)*yp - ((shrink-54))*yp);
                // Name labels take unscaled coordinates, so the box position is divided back by xp
                // and yp. They are placed 60 units in and 50 down plus 36 per row. The player's
                // team uses the white style.
                names[team] = new GUIObject(teams[team].name, TextAnchor.UpperLeft,  box[j].rect.xMin / xp + 60, box[j].rect.yMin / yp + i*36 + 50, default_skin.GetStyle(team == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
            }
        }
        
        title = "Olympic cup Groups";
        has_bg = true;
        title_anim = true;
        back_button = "main_menu";
    }
    public override void startAnimUpdate(float size){
        bg.animAlpha(size);
        botPrev.animAppearLeft(size);
        botPrev.animAlpha(size);
    }
    
    public override void CustomUpdate(){
    }
    
    
    public override void CustomGUI(){
        bg.draw();
        int i;
        for(i = 0; i < 4;i++){
            box[i].draw();
            GUI.Label(tit[i], "Group "+grnames[i],GUI.skin.GetStyle("leftlabelwhite"));
        }
        // Draws every loaded team's flag and name; their positions were all set in CustomStart.
        for(i = 0; i < teams.Length;i++){
            guiteams[i].drawShrink(shrink);
            names[i].drawlabel();
        }
        if(botPrev.button())goBack();
        if(botNext.button()){
            fireButtonAnim("next",botNext.rect);
            //Save competition before start a new match, in order to load the games
            GlobalData.currenteurocup.save();
            GlobalData.state = GameState.EurocupGroupBoard;
            jumpScene("group_board");
        }
    }    
    /// <summary>
    /// Goes back to the match options screen.
    /// </summary>
    public override void goBack(){
        fireButtonAnim("prev",botPrev.rect);
        jumpScene("match_options");
        GlobalData.state = GameState.EurocupOptions;
    }
    public override void Main(){
    }
}
