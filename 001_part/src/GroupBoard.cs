/*
 * Shows one first-phase group of the current cup: a standings table for its four teams, the two
 * fixtures of the current round, and previous/next arrows with four indicator balls to switch
 * between groups A to D. CustomStart loads the team list, calls SortTeams on every group, builds
 * the layout rectangles and flag objects, and places each flag once. It starts on the group that
 * holds the player's team. CustomGUI redraws everything on each GUI pass and keeps the player's
 * fixture in nextGame. The base next button uses that fixture to set up the match when fase is 1,
 * and otherwise opens the finals screen.
 */
using UnityEngine;



[System.Serializable]
public class GroupBoard : DefaultGUI {
    
    public GUIObject bg; 
    public GUIObject box1; 
    public GUIObject box2;
    
    public GUIObject[] guiteams;
    public GUIObject[] guiteamsgames;
    public Rect[] tit;
    public GUIObject[] names;
    public GUIObject[] bolas;
    public Team[] teams;
    public GUIObject bprev;
    public GUIObject bnext;
    
    /// <summary>
    /// Passed to drawShrink for the standings flags and also used in their position offsets, so
    /// changing it moves those flags as well as resizing them.
    /// </summary>
    float shrink = 45;   
    
    public Rect tit1, tit2;
    public Rect[] rows;
    public Rect[] games;
    
    /// <summary>
    /// Index 0 to 3 into grupos, grnames and bolas; the arrow handlers keep it in that range.
    /// </summary>
    int currentGroup;
    /// <summary>
    /// Kept between GUI passes; it is overwritten only when the shown group's current round has a
    /// fixture with the player's team, so after switching to another group it keeps the last
    /// fixture found.
    /// </summary>
    Partido nextGame;
    
    string[] grnames = {"A","B","C","D"};
    /// <summary>
    /// Unscaled x offsets from the left edge of box1 for the name column and then the PG, WG, DG,
    /// LG, GF, GA and PT columns; each is multiplied by xp when used.
    /// </summary>
    int[] colspos  = {60, 340, 390, 440, 490, 540, 590, 640};
    /// <summary>
    /// Unscaled x offsets inside box2 for the home team name, its goals, the away team name and its
    /// goals.
    /// </summary>
    int[] colspos2 = {90, 300, 410, 620};
    
    
    public override void CustomStart(){       
        
            
        //initialize teams
        teams = XMLParser.loadTeams();
        
        //Create background       
        bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter, 0, 0);     
        
        box1 = new GUIObject("newGUI/pastilla_partidos", TextAnchor.MiddleCenter, -20, -80);
        box2 = new GUIObject("newGUI/pastilla_results", TextAnchor.MiddleCenter, 0, 180);
        
        // tit1 is one reused header rectangle; CustomGUI moves its xMin to each column before
        // drawing that column's label.
        tit1 = new Rect(box1.rect.xMin+colspos[0]*xp, box1.rect.yMin + 4*yp, 310*xp, 40*yp);
        tit2 = new Rect(box2.rect.xMin + 20*xp, box2.rect.yMin + 4*yp, 310*xp, 40*yp);
        
        rows = new Rect[4]; bolas = new GUIObject[4];
        games = new Rect[2];
        
        for(int i = 0; i<4; i++){

            // Each group is sorted before its equipos order is read below, because that order
            // decides which row a team takes and where its flag goes.
            GlobalData.currenteurocup.fases[0].grupos[i].SortTeams();
            
            // Rows start 60 units below the top of box1 and are 45 apart, so row 2 begins at yMin
            // + 150*yp.
            rows[i] = new Rect(box1.rect.xMin+colspos[0]*xp, box1.rect.yMin +60*yp + i*45*yp, 310*xp, 40*yp);
            // The balls sit 20 units apart at x -40, -20, 0 and 20, between bprev at -80 and bnext
            // at 60. Texture 2 marks the current group and texture 1 marks the others.
            bolas[i] = new GUIObject("newGUI/bola_blanca", TextAnchor.MiddleCenter, -40+20*i, 75);
            bolas[i].loadTexture2("newGUI/bola_roja");
        }
        
        bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.MiddleCenter, -80, 75);
        bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.MiddleCenter, 60, 75); 
        
        
        //init team banners
        guiteams = new GUIObject[teams.Length];
        guiteamsgames = new GUIObject[teams.Length];
        for(int i = 0; i < teams.Length;i++){
            // Each team gets two flag objects, one for the standings table and one for the
            // fixtures panel, because each object is positioned only once and the same team can
            // appear in both places.
            guiteams[i] = new GUIObject("newGUI/banderes/"+teams[i].flag, TextAnchor.UpperLeft, 0, 0);
            guiteamsgames[i] = new GUIObject("newGUI/banderes/"+teams[i].flag, TextAnchor.UpperLeft, 0, 0);
        }
        
        //Select group
        int team; int team2;
        // Every team's flags are placed here for all four groups. The vertical slot depends only
        // on the row index, so switching groups only changes which flags are drawn. Example: with
        // shrink 45 and i = 1, the flag goes to x = box1.xMin + 25*xp, y = box1.yMin + 60*yp.
        for(int j = 0; j < 4;j++){
            for(int i = 0; i<4; i++){
                team = GlobalData.currenteurocup.fases[0].grupos[j].equipos[i].id;
                guiteams[team].moveToTop(box1.rect.xMin - ((shrink-70))*xp, box1.rect.yMin + i*(45)*yp - ((shrink-60))*yp);
                // If no group contains the player's team, currentGroup stays at 0.
                if(team == GlobalData.currenteurocup.equipo)currentGroup = j;
            }
            
            for(int i = 0; i<2; i++){
                // jornada counts from 1, so it is shifted by one to index jornadas.
                team = GlobalData.currenteurocup.fases[0].grupos[j].jornadas[GlobalData.currenteurocup.jornada-1].partidos[i].equipo1;
                team2 = GlobalData.currenteurocup.fases[0].grupos[j].jornadas[GlobalData.currenteurocup.jornada-1].partidos[i].equipo2;
                // With shrink 45, the home flag goes to box2.xMin - 5*xp and the away flag to
                // box2.xMin + 315*xp, at box2.yMin + 3*yp plus 42*yp per fixture. These positions
                // use the round current when the screen opened.
                guiteamsgames[team].moveToTop(box2.rect.xMin - ((shrink-40))*xp, box2.rect.yMin + i*(42)*yp - ((shrink-48))*yp);
                guiteamsgames[team2].moveToTop(box2.rect.xMin - ((shrink-360))*xp, box2.rect.yMin + i*(42)*yp - ((shrink-48))*yp);       
            }
        }
        
        for(int i = 0; i<2; i++)games[i] = new Rect(box2.rect.xMin+colspos2[0]*xp, box2.rect.yMin + 48*yp + i*42*yp, 310*xp, 40*yp);
        

        // Highlights the ball of the starting group.
        bolas[currentGroup].setTexture(2);
        
        title = "Groups Board";
        has_bg = true;
        title_anim = true;
        back_button = "main_menu";
    }
    /// <summary>
    /// Fades the background and both panels and slides in the base prev/next buttons according to
    /// size; the group arrows and balls are not animated.
    /// </summary>
    public override void startAnimUpdate(float size){
        bg.animAlpha(size);
        box1.animAlpha(size);
        box2.animAlpha(size);
        botPrev.animAppearLeft(size);
        botPrev.animAlpha(size);
        botNext.animAppearRight(size);
        botNext.animAlpha(size);
    }
    
    public override void CustomUpdate(){
    }
    
    
    public override void CustomGUI(){
        bg.draw();
        box1.draw();
        box2.draw();
        // Because the previous column moved tit1, both edges are reset here. Later columns only
        // set xMin, which in Unity keeps xMax at the right edge of box1.
        tit1.xMin = box1.rect.xMin+colspos[0]*xp; tit1.xMax = box1.rect.xMax;
        GUI.Label(tit1, "Group "+grnames[currentGroup],GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[1]*xp;
        GUI.Label(tit1,"PG",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[2]*xp;
        GUI.Label(tit1,"WG",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[3]*xp;
        GUI.Label(tit1,"DG",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[4]*xp;
        GUI.Label(tit1,"LG",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[5]*xp;
        GUI.Label(tit1,"GF",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[6]*xp;
        GUI.Label(tit1,"GA",GUI.skin.GetStyle("leftlabelwhite"));
        
        tit1.xMin = box1.rect.xMin+colspos[7]*xp;
        GUI.Label(tit1,"PT",GUI.skin.GetStyle("leftlabelwhite"));
        
        GUI.Label(tit2, "Round "+GlobalData.currenteurocup.jornada,GUI.skin.GetStyle("leftlabelwhite"));
        
        
        int i;
        Equipo eq;
        
        for(i = 0; i<4;i++){
            eq = GlobalData.currenteurocup.fases[0].grupos[currentGroup].equipos[i];

            
            // The name column starts 60 units right of colspos[0] to leave room for the flag. The
            // player's team is drawn in the white style and the others in black.
            rows[i].xMin = box1.rect.xMin+60*xp+colspos[0]*xp; rows[i].xMax = box1.rect.xMax;
            GUI.Label(rows[i], teams[eq.id].name, GUI.skin.GetStyle(eq.id == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
            rows[i].xMin = box1.rect.xMin+colspos[1]*xp;
            GUI.Label(rows[i], ""+eq.partidos_jugados, GUI.skin.GetStyle("leftlabelblack"));
            
            rows[i].xMin = box1.rect.xMin+colspos[2]*xp;
            GUI.Label(rows[i], ""+eq.partidos_ganados, GUI.skin.GetStyle("leftlabelblack"));
            
            rows[i].xMin = box1.rect.xMin+colspos[3]*xp;
            GUI.Label(rows[i], ""+eq.partidos_empatados, GUI.skin.GetStyle("leftlabelblack"));
            
            rows[i].xMin = box1.rect.xMin+colspos[4]*xp;
            GUI.Label(rows[i], ""+eq.partidos_perdidos, GUI.skin.GetStyle("leftlabelblack"));
            
            rows[i].xMin = box1.rect.xMin+colspos[5]*xp;
            GUI.Label(rows[i], ""+eq.goles_favor, GUI.skin.GetStyle("leftlabelblack"));
            
            rows[i].xMin = box1.rect.xMin+colspos[6]*xp;
            GUI.Label(rows[i], ""+eq.goles_contra, GUI.skin.GetStyle("leftlabelblack"));

            rows[i].xMin = box1.rect.xMin+colspos[7]*xp;
            GUI.Label(rows[i], ""+eq.puntos, GUI.skin.GetStyle("leftlabelblack"));
            
            // Only the flags of the shown group's four teams are drawn.
            guiteams[eq.id].drawShrink(shrink);
            bolas[i].button();
        }
        
        int team;
        int team2;
        
        
        
        for(i = 0; i<2;i++){
            Partido game = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[GlobalData.currenteurocup.jornada-1].partidos[i];
            team = game.equipo1;
            team2 = game.equipo2;
            
            games[i].xMin = box2.rect.xMin+colspos2[0]*xp; games[i].xMax = box2.rect.xMax;
            GUI.Label(games[i], teams[team].name, GUI.skin.GetStyle(team == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
            
            games[i].xMin = box2.rect.xMin+colspos2[1]*xp; 
            // A fixture with a nonzero jugado shows its score; otherwise a dash is shown.
            GUI.Label(games[i], game.jugado!=0?(""+game.goles1):"-", GUI.skin.GetStyle("leftlabelblack"));
            
            games[i].xMin = box2.rect.xMin+colspos2[2]*xp; 
            GUI.Label(games[i], teams[team2].name, GUI.skin.GetStyle(team2 == GlobalData.currenteurocup.equipo?"leftlabelwhite":"leftlabelblack"));
            
            games[i].xMin = box2.rect.xMin+colspos2[3]*xp; 
            GUI.Label(games[i], game.jugado!=0?(""+game.goles2):"-", GUI.skin.GetStyle("leftlabelblack"));
            
            guiteamsgames[team].drawShrink(45);
            guiteamsgames[team2].drawShrink(45);
            // Records the player's fixture for the next button; the same fixture is kept if
            // neither game involves the player.
            if(team == GlobalData.currenteurocup.equipo || team2 == GlobalData.currenteurocup.equipo)nextGame = game;
        }
        
        // The arrows stop at group 0 and group 3. The old ball goes back to texture 1 before the
        // index changes, and the new one is set to texture 2.
        if(bprev.button() && currentGroup > 0){
            bolas[currentGroup].setTexture(1);
            currentGroup--;
            bolas[currentGroup].setTexture(2);
        }
        if(bnext.button() && currentGroup < 3){
            bolas[currentGroup].setTexture(1);
            currentGroup++;
            bolas[currentGroup].setTexture(2);
        }
        
        if(botPrev.button()) goBack();
        if(botNext.button()){
            fireButtonAnim("next",botNext.rect);
        
            if(GlobalData.currenteurocup.fase == 1){
                // team1 is always set to the player's team and team2 to the opponent, whichever
                // side the player has in the fixture.
                if(nextGame.equipo1 == GlobalData.currenteurocup.equipo){
                    GlobalData.team1 = teams[nextGame.equipo1];
                    GlobalData.team2 = teams[nextGame.equipo2];
                }else{
                    GlobalData.team2 = teams[nextGame.equipo1];
                    GlobalData.team1 = teams[nextGame.equipo2];
                }
                
                
                // TacticTeam1 gets the tactic path of team2, the opponent.
                GlobalData.TacticTeam1 = "newTactics/"+GlobalData.team2.tactic;
                // Difficulty is the opponent's level plus the cup difficulty minus one, clamped to
                // 0..2. Example: level 2, dificultad 1 gives 2; level 3, dificultad 2 gives 4,
                // which is clamped to 2.
                int dif = GlobalData.team2.level + GlobalData.currenteurocup.dificultad - 1;
                if(dif > 2) dif = 2;
                if(dif < 0) dif = 0;
                GlobalData.setDifficult(dif);
                GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);
                GlobalData.state = GameState.EurocupSelectTactic;           
                jumpScene("select_tactic");
            }else{
                // When fase is not 1, play goes to the finals screen with no match setup.
                jumpScene("finals_games");
                GlobalData.state = GameState.EurocupFinalsGames;
            }
        }
    }    
    /// <summary>
    /// Goes back to the competition creation screen rather than the previous group screen.
    /// </summary>
    public override void goBack(){
        fireButtonAnim("prev",botPrev.rect);
        jumpScene("create_competition");
        GlobalData.state = GameState.CreateCompetition;
    }
    public override void Main(){
    }
}
