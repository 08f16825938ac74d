/*
 * Lists all three rounds of first-phase fixtures for the group that contains the player's team,
 * with one results box per round holding two games with flags and scores. The next button leads to
 * the group board.
 */
using UnityEngine;

[System.Serializable]
public class GroupGames : DefaultGUI {
    
    public GUIObject bg; 
    public GUIObject[] box;
    
    public GUIObject[] guiteamsgames;
    public Rect[] tit;
    public GUIObject[] names;
    public Team[] teams;
    
    float shrink = 45;  
    public Rect[] rows;
    public Rect[] games;
    int currentGroup;
    
    string[] grnames = {"A","B","C","D"};
    int[] colspos2 = {90, 300, 410, 620};    
    
    public override void CustomStart(){
        teams = XMLParser.loadTeams();
        
        // Finds the player's group once; if the player's team is not found, group 0 is shown.
        for(int j = 0; j < 4;j++){
            for(int i = 0; i<4; i++){
                int team = GlobalData.currenteurocup.fases[0].grupos[j].equipos[i].id;
                if(team == GlobalData.currenteurocup.equipo)currentGroup = j;
            }
        }
        
        box = new GUIObject[3];
        tit = new Rect[3];
        // Six fixture rectangles, addressed as round*2 + game.
        games = new Rect[6];
        
        bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter, 0, 0);
        
        for(int i = 0; i<3;i++){
            // The three boxes sit at y -150, 0 and 150 around the screen centre.
            box[i] = new GUIObject("newGUI/pastilla_results", TextAnchor.MiddleCenter, 0, -150+150*i);
            tit[i] = new Rect(box[i].rect.xMin + 20*xp, box[i].rect.yMin + 4*yp, 310*xp, 40*yp);
            for(int j = 0; j<2; j++){
                // Within a box, games start 48 units below its top and are 42 apart.
                games[i*2+j] = new Rect(box[i].rect.xMin+colspos2[0]*xp, box[i].rect.yMin + 48*yp + j*42*yp, 310*xp, 40*yp);
            }
        }
        
        guiteamsgames = new GUIObject[teams.Length];
        for(int i = 0; i < teams.Length;i++)guiteamsgames[i] = new GUIObject("newGUI/banderes/"+teams[i].flag, TextAnchor.UpperLeft, 0, 0);
        
        title = "Groups Games";
        has_bg = true;
        title_anim = true;
        back_button = "main_menu";
        
    }
    public override void startAnimUpdate(float size){
        bg.animAlpha(size);
        box[0].animAlpha(size);
        box[1].animAlpha(size);
        box[2].animAlpha(size);
        botPrev.animAppearLeft(size);
        botPrev.animAlpha(size);
        botNext.animAppearRight(size);
        botNext.animAlpha(size);
    }
    
    public override void CustomUpdate(){
    }
    
    public override void CustomGUI(){
        int team; int team2; int i; int j;
        bg.draw();
        
        for(i = 0; i<3; i++){
            box[i].draw();
            GUI.Label(tit[i], "Round "+(i+1),GUI.skin.GetStyle("leftlabelwhite"));
            for(j = 0; j<2; j++){
                Partido game = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[i].partidos[j];
                team = game.equipo1;
                team2 = game.equipo2;
                
                games[i*2+j].xMin = box[i].rect.xMin+colspos2[0]*xp; games[i*2+j].xMax = box[i].rect.xMax;
                GUI.Label(games[i*2+j], teams[team].name, GUI.skin.GetStyle(team == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
                
                games[i*2+j].xMin = box[i].rect.xMin+colspos2[1]*xp; 
                GUI.Label(games[i*2+j], game.jugado!=0?(""+game.goles1):"-", GUI.skin.GetStyle("leftlabelblack"));
                
                games[i*2+j].xMin = box[i].rect.xMin+colspos2[2]*xp; 
                GUI.Label(games[i*2+j], teams[team2].name, GUI.skin.GetStyle(team2 == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
                
                games[i*2+j].xMin = box[i].rect.xMin+colspos2[3]*xp; 
                GUI.Label(games[i*2+j], game.jugado!=0?(""+game.goles2):"-", GUI.skin.GetStyle("leftlabelblack"));
                
                // Each team has a single flag object but plays in every round, so the flag is
                // moved just before each draw. With shrink 45 the home flag goes to box xMin -
                // 5*xp and the away flag to xMin + 315*xp.
                guiteamsgames[team].moveToTop(box[i].rect.xMin - ((shrink-40))*xp, box[i].rect.yMin + j*(42)*yp - ((shrink-48))*yp);
                guiteamsgames[team2].moveToTop(box[i].rect.xMin - ((shrink-360))*xp, box[i].rect.yMin + j*(42)*yp - ((shrink-48))*yp);
                
                guiteamsgames[team].drawShrink(45);
                guiteamsgames[team2].drawShrink(45);
            }
        }
        
        if(botPrev.button()) goBack();
        // Moves on to the group board.
        if(botNext.button()){
            fireButtonAnim("next",botNext.rect);
            GlobalData.state = GameState.EurocupGroupBoard;
            jumpScene("group_board");
        }
    }    
    /// <summary>
    /// Returns to competition creation.
    /// </summary>
    public override void goBack(){
        fireButtonAnim("prev",botPrev.rect);
        jumpScene("create_competition");
        GlobalData.state = GameState.CreateCompetition;
    }
    public override void Main(){
    }
}
