/*
 * Runs one match scene by passing touch and joystick input to the native StrikerLogic library and
 * applying the positions and animation states it returns to spawned players, keepers, referees,
 * ball and arrows. Start lays out the HUD, loads both tactics, calls init and then spawns the
 * puppets. Each Update sends input and keeper hand positions, steps the simulation, reads the
 * state back, poses the puppets and records the frame for replay. OnGUI draws the scoreboard,
 * clock, event icons and pause menu, and runs the end-of-match sequence from the same result code.
 * After closeGame sets dontCallDLL, neither Update nor OnGUI calls the library again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

public class Globals : MonoBehaviour {
	/// <summary>
	/// Match event codes returned by getState or getOnlineState into result; OnGUI and processState
	/// branch on them.
	/// </summary>
	private const int GAME_START = 0;
	private const int GAME_PLAYING = 1;
	private const int GAME_END = 2;
	private const int GAME_PAUSE = 3;
	private const int GAME_FREEKICK = 4;
	private const int GAME_THROWIN = 5;
	private const int GAME_GOAL = 6;
	private const int GAME_GOALKICK = 7;
	private const int GAME_CORNER = 8;
	private const int GAME_WAITING = 9;
	private const int GAME_FAULT = 10;
	private const int GAME_PENALTY = 11;
	private const int GAME_HALFTIME = 12;
	private const int GAME_OFFSIDE = 13;
	private const int GAME_YELLOW = 14;
	private const int GAME_RED = 15;

	/// <summary>
	/// Connection-phase codes numbered 0 to 14, kept alongside the match codes.
	/// </summary>
	private const int waitingTracker = 0;
	private const int waitingMatch = 1;
	private const int tryingConnection = 2;
	private const int waitingConnection = 3;
	private const int signaling = 4;
	private const int synchronizing = 5;
	private const int testSynch = 6;
	private const int onGame = 7;
	private const int canNotConectToTracker = 8;
	private const int canNotConectToPeer = 9;
	private const int Disconected = 10;
	private const int socketCreationProblem = 11;
	private const int errorWithSignalingTracker = 12;
	private const int errorWithSignaling = 13;
	private const int errorSynchronizing = 14;

	#region StrikerLogic

	/// <summary>
	/// Every entry point below binds by name to the native StrikerLogic library, and init must run
	/// before the others are useful, which Start guarantees.
	/// </summary>
	[DllImport ("StrikerLogic")]
	private static extern int init(byte[] tactic0, byte[] tactic1, bool online, byte[] ipServer, int typeOfIA, int cameraType, int minutes, int typeOfControl);

	[DllImport ("StrikerLogic")]
	private static extern void setInputs(float x, float y, bool push);

	[DllImport ("StrikerLogic")]
	private static extern void updateState();

	/// <summary>
	/// Fills both caller-allocated arrays in place and returns a match event code, so the arrays
	/// must be at least as large as the layout setPuppetsFrame reads: 111 floats and 25 ints.
	/// </summary>
	[DllImport ("StrikerLogic")]
	private static extern int getState(float[] positionsAndDirections, int[] states);

	[DllImport ("StrikerLogic")]
	private static extern int getMatchTime();

	[DllImport ("StrikerLogic")]
	private static extern int getOnlineState(float[] positionsAndDirections, int[] states);

	[DllImport ("StrikerLogic")]
	private static extern int getOnlineStatus();

	[DllImport ("StrikerLogic")]
    private static extern void closeLibrary(bool online);

    [DllImport ("StrikerLogic")]
	private static extern int getLocalGoals();

	[DllImport ("StrikerLogic")]
	private static extern int getVisitorGoals();

	[DllImport ("StrikerLogic")]
	private static extern int getForceStatus();

	[DllImport ("StrikerLogic")]
	private static extern int collisionType();

	/// <summary>
	/// Passes both keepers' hand bone positions in world space plus a per-keeper collision flag for
	/// the current frame.
	/// </summary>
	[DllImport ("StrikerLogic")]
	private static extern int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1,
													 bool collision0, bool collision1);


	[DllImport ("StrikerLogic")] 
	private static extern void release(bool timeWait);

	#endregion


	//state
	private float[] positionsAndDirections;
	/// <summary>
	/// Animation state per puppet, sized 25 in Start: 10 home players, home keeper, 10 away
	/// players, away keeper, 3 referees.
	/// </summary>
	private int[] states;

	//input
	private float inputX;
	private float inputY;
	/// <summary>
	/// True for a frame when any touch lies on the right half of the screen.
	/// </summary>
	private bool shot;
	
	private Joystick joystick;

	/// <summary>
	/// Last event code from the library, read by OnGUI on every GUI event until the next Update
	/// replaces it.
	/// </summary>
	private int result;
	private int lastResult = 9;
	/// <summary>
	/// Starts at -1 so the first real code always counts as a change in processState.
	/// </summary>
	private int previousState = -1;

	//objectes
	public GameObject[] tallMidLittle;
	public GameObject gk;
	public GameObject gkVisitor;
	public GameObject refereeGO;
	private GameObject[] team0Richard;
	private AnimationController[] team0Script;
	private personalizer auxPersonalizerScript;
	private GameObject[] team1Richard;
	private AnimationController[] team1Script;
	private GameObject[] keeper0Richard;
	private AnimationController[] keeper0Script;
	private GameObject[] keeper1Richard;
	private AnimationController[] keeper1Script;
	private GameObject[] refereesRichard;
	private AnimationController[] refereesScript;
	private GameObject ball;
	private GameObject shadowBall;
	private GameObject[] arrows;
	/// <summary>
	/// Bones named ball_root found under each spawned keeper; their positions are sent to the
	/// library every Update.
	/// </summary>
	private Transform keeper0Hands;
	private Transform keeper1Hands;
	
	private GameObject individu;

	//Actualitzador General
	private Vector3 auxV3;
	private Vector3 diffV3;
	private float last_dist;
	
	//You win!
	public Texture2D you_win;
	public Texture2D you_lose;
	public Texture2D drawn_match;

	//gameSound
	private AudioController audioController;
	
	private double lastInterval;
	private int frames;
	private float fps;
	public float updateInterval = 1;
	
	private float currentTime;
	
	/// <summary>
	/// Set by closeGame after closeLibrary so neither Update nor OnGUI calls into the native
	/// library again.
	/// </summary>
	private bool dontCallDLL = false;

	/// <summary>
	/// Any application pause puts the match into the in-game pause menu, which Update respects by
	/// returning early.
	/// </summary>
	void OnApplicationPause() {
		GlobalData.pauseState = true;
	}

	void OnGUI() {
		if (dontCallDLL)
			return;

		// The clock arrives in milliseconds and is shown as zero-padded mm:ss, e.g. 125000 ms
		// becomes 125 s, then "02" and "05".
		mobileIntegration.autoHideAd(10);

		if(GlobalData.Control != "KIDS") {
			GUI.Label(joystickBoderRect, string.Empty, joystickBorderStyle);
		} 

		int current_time = Globals.getMatchTime();
        current_time /= 1000;

		GUI.Label(rect_marcador, string.Empty, buttonstyle);
		GUI.Label(localFlagRect, string.Empty, localFlagStyle);
		GUI.Label(visitorFlagRect, string.Empty, visitorFlagStyle);

		GuiStaticFunctions.showLabel(localNameRect.x, localNameRect.y, localNameRect.width, localNameRect.height, 18, GlobalData.team1.name.Substring(0,3) ,true);
		GuiStaticFunctions.showLabel(visitorNameRect.x, visitorNameRect.y, visitorNameRect.width, visitorNameRect.height, 18, GlobalData.team2.name.Substring(0,3) ,true);
		// The score is pulled from the library on every GUI event and stored in GlobalData, where
		// the end-of-match branch compares it.
		GlobalData.goals_1 = Globals.getLocalGoals();
		GlobalData.goals_2 = Globals.getVisitorGoals();
		localGoals = GlobalData.goals_1.ToString();
		visitorGoals = GlobalData.goals_2.ToString();
		GuiStaticFunctions.showLabel(localRect.x, localRect.y, localRect.width, localRect.height, 18, localGoals, false);
		GuiStaticFunctions.showLabel(visitorRect.x, visitorRect.y, visitorRect.width, visitorRect.height, 18, visitorGoals, false);

		minutes = (current_time/60).ToString();
		if (minutes.Length == 1)
			minutes = '0' + minutes;
		seconds = (current_time%60).ToString();
		if (seconds.Length == 1)
			seconds = '0' + seconds;
		
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleRight;
		GuiStaticFunctions.showLabel (rect_minutes.x, rect_minutes.y, rect_minutes.width, rect_minutes.height, 18, minutes ,false);
		GuiStaticFunctions.showLabel (rect_two_points.x, rect_two_points.y, rect_two_points.width, rect_two_points.height, 18, ":" ,false);
		GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
		GuiStaticFunctions.showLabel (rect_seconds.x, rect_seconds.y, rect_seconds.width, rect_seconds.height, 18, seconds ,false);

		// Restores the pause icon after the pause menu swapped the shared pauseStyle background to
		// its play and exit textures.
		if (!GlobalData.pauseState)
			pauseStyle.normal.background = pauseTexture;

		// Square button 0.1 of screen width wide, inset 4% of screen height from the right; on
		// 1280x720 its left edge is 1280 - 128 - 28.8 = 1123.2.
		if (GUI.Button (new Rect(Screen.width-Screen.width*0.1f - 4*Screen.height*0.01f, Screen.height*0.01f + Screen.width*0.1f*189f/136f - Screen.width*0.1f,
		                         Screen.width*0.1f, Screen.width*0.1f), 
            string.Empty, 
		                pauseStyle)) {
			GlobalData.pauseState = true;
		}

		// End sequence timed from the GAME_END moment: after 1.5 s the result banner shows once,
		// after 2.7 s it hides, after 3 s closeGame(true) runs.
		if (GlobalData.endGameState) {

			// Pushing timeEndGame 1000 s ahead makes this block fire only once per match end.
			if ((timeEndGame+1.5f) < Time.realtimeSinceStartup) {
				timeEndGame = Time.realtimeSinceStartup+1000;
				goal.transform.renderer.enabled = true;
				// The banner compares home goals with away goals: more shows you_win, fewer shows
				// you_lose, equal shows drawn_match.
				if (GlobalData.goals_1 > GlobalData.goals_2)
					goal.transform.renderer.material.mainTexture = you_win;
				else if(GlobalData.goals_1 < GlobalData.goals_2)
					goal.transform.renderer.material.mainTexture = you_lose;
				else
					goal.transform.renderer.material.mainTexture = drawn_match;

				goal.animation.Stop();
				goal.animation.Play();
			}

			if ((goalTime+1.5f+1.2f) < Time.realtimeSinceStartup) {
				goal.transform.renderer.enabled = false;
			}

			if ((goalTime+3f) < Time.realtimeSinceStartup) {
				closeGame(true);
			}
		} else {

			// OnGUI runs several times per frame, so while result keeps one of these codes each
			// call restarts the notification timer, and the icon stays up for as long as the code
			// lasts plus 1.5 s.
			switch(result) {
				case GAME_START:
					break;
				case GAME_PLAYING:
					break;
				case GAME_END:
					// Entering the end state here stops this switch from running again, because
					// the branch above takes over on later calls.
					GlobalData.endGameState = true;
					timeEndGame = Time.realtimeSinceStartup;
					goalTime = Time.realtimeSinceStartup;
					break;
				case GAME_PAUSE:
					break;
				case GAME_FREEKICK:
					break;
				case GAME_THROWIN:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_GOAL:
					mobileIntegration.showAd();
					break;
				case GAME_GOALKICK:
					break;
				case GAME_CORNER:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_corner"];
					break;
				case GAME_WAITING:
					break;
				case GAME_FAULT:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_PENALTY:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_falta"];
					break;
				case GAME_HALFTIME:
					mobileIntegration.showAd();
					break;
				case GAME_OFFSIDE:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_fuerajuego"];
					break;
				case GAME_YELLOW:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_yellowcard"];
					break;
				case GAME_RED:
					timeStartNotification = Time.realtimeSinceStartup;
					hudNotificationsStyle.normal.background = dictionary["icon_redcard"];
					break;
			}

			// timeStartNotification starts at -1, so no icon is drawn before the first notifying
			// event.
			if ((timeStartNotification + 1.5f) > Time.realtimeSinceStartup) {
				GUI.Label (hudNotificationsRect, string.Empty, hudNotificationsStyle);
			}

			if (GlobalData.pauseState) {
				GUI.Label (new Rect (0, 0, Screen.width, Screen.height), string.Empty, backgroundPause);
				GUI.Label (pausePastillaRect, string.Empty, pastillaPauseStyle);
				pauseStyle.normal.background = pausePastillaPlay;
				// Resuming calls release(false) and clears dontCallDLL before unpausing, so the
				// next Update runs the simulation again.
				if (GUI.Button (pausePastillaPlayRect, string.Empty, pauseStyle)) {
					Globals.release(false);
					this.dontCallDLL=false;
					GlobalData.pauseState = false;
				}
				pauseStyle.normal.background = pausePastillaExit;
				if (GUI.Button (pausePastillaExitRect, string.Empty, pauseStyle)) {
					closeGame(false);
				}
			}
		}
	}

	/// <summary>
	/// Shared exit for a finished match and for the pause menu's exit button; the library is closed
	/// with the same online flag init received.
	/// </summary>
	private void closeGame(bool finished_ok) {

		MyUnitySingleton.playMusic();

		Globals.closeLibrary(GlobalData.ONLINE_GAME == 1);
		
		dontCallDLL = true;
		GlobalData.pauseState = false;
		GlobalData.endGameState = false;
		
		// A finished match goes through GlobalData.EndMatch, while an abandoned one returns to the
		// main menu through the interstitial.
		if (finished_ok) {
			GlobalData.EndMatch();
		} else {
			GlobalData.state = GameState.Main;
            GlobalData.goToInterstital("main_menu", string.Empty);
		}
		
	}

	/// <summary>
	/// Reads a tactic TextAsset from Resources and returns its raw bytes for init; a missing asset
	/// leaves aux null and the .bytes access throws.
	/// </summary>
	public static byte[] loadTactic(string fileName) {
		TextAsset aux = (TextAsset) Resources.Load(fileName,typeof (TextAsset) );
		byte[] Content = aux.bytes;
		return Content;
	}

	
	//get a bone from skeleton to use pointer
	public Transform getTransform (Transform obj, string mesh)
	{
		
		// Depth-first search over the children, returning the first match in pre-order; the root
		// itself is never compared, and null means no descendant has that name.
		foreach (Transform item in obj) {
			if (item.name == mesh)
				return item;
			Transform found = getTransform (item, mesh);
			if (found != null)
				return found;
		}
		return null;
	}
	
	/* variables i funciones para el HUD de juego*/
	private Texture2D marcador;
	private Rect rect_marcador;
	private GUIStyle buttonstyle;
	private string minutes;
	private Rect rect_minutes;
	private string seconds;
	private Rect rect_seconds;
	private Rect rect_two_points;
	private string visitorGoals;
	private string localGoals;
	private Rect visitorRect;
	private Rect localRect;
	private Rect visitorNameRect;
	private Rect localNameRect;
	private Rect visitorFlagRect;
	private Rect localFlagRect;
	private GUIStyle localFlagStyle;
	private GUIStyle visitorFlagStyle;

	private Dictionary<string, Texture2D> dictionary; 
	private GUIStyle hudNotificationsStyle;
	private Rect hudNotificationsRect;
	/// <summary>
	/// Starts in the past so the notification check in OnGUI fails until an event sets it.
	/// </summary>
	private float timeStartNotification = -1f;
	private float timeEndGame = 0;

	private GUIStyle backgroundPause;

	private Texture2D pauseTexture;
	private GUIStyle pauseStyle;

	private Texture2D pausePastillaTexture;
	private GUIStyle pastillaPauseStyle;
	private Rect pausePastillaRect;
	
	private Texture2D pausePastillaPlay;
	private Rect pausePastillaPlayRect;
	private Rect continuePastillaPlayRect; 
	private Texture2D pausePastillaExit;
	private Rect pausePastillaExitRect;

	public Texture2D joystickBorder;
	private Rect joystickBoderRect;
	private GUIStyle joystickBorderStyle;

	/// <summary>
	/// Width-to-height ratio of the pause panel: its rect is Screen.height*0.4 tall and that height
	/// times this value wide.
	/// </summary>
	private static float proporcioPastilla = 3.5751295f;
	
	//Goal
	public GameObject goal;
	/// <summary>
	/// Moment after which Update hides the goal graphic; processState sets it 1.2 s after a goal,
	/// and OnGUI reuses it to time the end sequence.
	/// </summary>
	private float goalTime = 0;

	//Replay
	private Replay replaySystem = null;
	/// <summary>
	/// Replay bookkeeping: replayState marks a scheduled or running replay, replayStartTime is when
	/// playback begins (0 when idle), replayCount is the next recorded frame to show.
	/// </summary>
	private bool replayState;
	private float replayStartTime;
	private int replayCount;

	//Cameras for repeat
	public GameObject cameraRepeat00;
	public GameObject cameraRepeat01;
	public GameObject cameraRepeat10;
	public GameObject cameraRepeat11;
	private bool cameraStart = false;
	/// <summary>
	/// Camera now used for the replay, disabled and cleared when the replay ends or is skipped.
	/// </summary>
	GameObject currentReplayCam;

	// Use this for initialization
	void Start () {

		mobileIntegration.trackPageView(Application.loadedLevelName);
		
		GlobalData.penalty_winner = 0;
		goal.transform.renderer.enabled = false;
		
		// Background music is paused for the match and resumed in closeGame.
		MyUnitySingleton.pauseMusic();
		
		// Caps rendering at 40 frames per second, the same pace as the online 0.025 s throttle in
		// Update.
		Application.targetFrameRate  = 40;
		
		audioController = GameObject.Find("AudioController").GetComponent<AudioController>();

		lastInterval = Time.realtimeSinceStartup;
		frames       = 0;

		//Estilo botón de pausa
		pauseTexture = (Texture2D) Resources.Load("strikerGui/strikerHUD/boto_pause", typeof (Texture2D)); 	
		pauseStyle = new GUIStyle ();
		pauseStyle.normal.background = pauseTexture;

		// The screen-width scale is replaced by the device XDPI, so the joystick border is one
		// inch square, centred at 0.75 of that size from the left and bottom edges.
		float joystickScale = Screen.width*0.24f;
		mobileIntegration.DisplayMetricsAndroid();
		joystickScale = mobileIntegration.XDPI;
		joystickBoderRect =  new Rect (joystickScale/2*1.5f - joystickScale/2, Screen.height - joystickScale/2*1.5f - joystickScale/2,
		                               joystickScale, joystickScale);
		joystickBorderStyle = new GUIStyle();
		joystickBorderStyle.normal.background = joystickBorder;

		//Estilo background pausa
		backgroundPause = new GUIStyle();
		backgroundPause.normal.background = (Texture2D) Resources.Load("newGUI/blackBackGround", typeof (Texture2D));
		
		//Estilo pastilla pausa
		pausePastillaTexture = (Texture2D) Resources.Load("newGUI/pastilla_presentacio_partit", typeof (Texture2D));
		pastillaPauseStyle = new GUIStyle();
		pastillaPauseStyle.normal.background = pausePastillaTexture;
		pausePastillaRect = new Rect (Screen.width/2-Screen.height*0.2f*proporcioPastilla, Screen.height/2-Screen.height*0.2f,
		                              Screen.height*0.4f*proporcioPastilla, Screen.height*0.4f); 
		//Botón play                     
		pausePastillaPlay = (Texture2D) Resources.Load("newGUI/boto_play", typeof (Texture2D)); 	
		pausePastillaPlayRect = new Rect (Screen.width/2-Screen.height*0.3f, Screen.height/2-Screen.height*0.1f,
		                              Screen.height*0.2f, Screen.height*0.2f); 
		//Botón exit                     
		pausePastillaExit = (Texture2D) Resources.Load("newGUI/boto_exit", typeof (Texture2D)); 	
		pausePastillaExitRect = new Rect (Screen.width/2+Screen.height*0.1f, Screen.height/2-Screen.height*0.1f,
		                              Screen.height*0.2f, Screen.height*0.2f); 
		//Botón Continuar Play                     
		continuePastillaPlayRect = new Rect (Screen.width/2-Screen.height*0.1f, Screen.height/2-Screen.height*0.1f,
		                              Screen.height*0.2f, Screen.height*0.2f); 

		/* HUD notifications*/
		string[] dict = new string[] {"icon_corner", "icon_falta", "icon_fuerajuego", "icon_redcard", "icon_yellowcard" };
		dictionary = new Dictionary<String, Texture2D>();
		
		foreach (string s in dict) {
			Texture2D texture = (Texture2D) Resources.Load("strikerGui/strikerHUD/" + s, typeof (Texture2D));
			dictionary.Add(s, texture);
		}
		hudNotificationsStyle = new GUIStyle();
		// Square notification slot placed directly left of the pause button, 0.1*width*199/136 on
		// a side; on 1280x720 it is about 187 px wide with its left edge near 936.
		hudNotificationsRect = new Rect (Screen.width-Screen.width*0.1f - 4*Screen.height*0.01f - Screen.width*0.1f*199f/136f, Screen.height*0.01f, Screen.width*0.1f*199f/136f,
		                                 Screen.width*0.1f*199f/136f);

		/* HUD MARCADOR SIMULADOR */
        marcador = (Texture2D)Resources.Load("strikerGui/strikerHUD/marcador_simulador", typeof(Texture2D));
        Texture2D localFlag = (Texture2D)Resources.Load("newGUI/banderes/" + GlobalData.team1.flag, typeof(Texture2D));
        Texture2D visitorFlag = (Texture2D)Resources.Load("newGUI/banderes/" + GlobalData.team2.flag, typeof(Texture2D));
		buttonstyle = new GUIStyle();
		localFlagStyle = new GUIStyle();
		visitorFlagStyle = new GUIStyle();
		// Scoreboard width is 52% of the screen, with height from the texture aspect ratio; every
		// sub-rect below is measured in a 620 by 50 grid on it, e.g. at 1280 px wide the home name
		// starts 665.6*155/620 = 166.4 px in.
		rect_marcador = new Rect(0.02f * Screen.width, 0.03f * Screen.height, Screen.width * 0.52f, Screen.width * 0.52f * marcador.height / marcador.width);
		localNameRect = new Rect(rect_marcador.x + rect_marcador.width * 155.0f / 620.0f,
								 rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
			                     rect_marcador.width * 50.0f / 620.0f,
								 rect_marcador.height * 24.0f / 50.0f);
		// Flags are squares whose side is the label height, 24/50 of the scoreboard height.
		localFlagRect = new Rect(rect_marcador.x + rect_marcador.width * 215.0f / 620.0f,
								 rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
								 rect_marcador.height * 24.0f / 50.0f,
								 rect_marcador.height * 24.0f / 50.0f);
		
		visitorNameRect = new Rect(rect_marcador.x + rect_marcador.width * 405.0f / 620.0f,
								   rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
								   rect_marcador.width * 50.0f / 620.0f,
								   rect_marcador.height * 24.0f / 50.0f);
		visitorFlagRect = new Rect(rect_marcador.x + rect_marcador.width * 465.0f / 620.0f,
									rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
									rect_marcador.height * 24.0f / 50.0f,
									rect_marcador.height * 24.0f / 50.0f);		
		localRect = new Rect(rect_marcador.x + rect_marcador.width * 270.0f / 620.0f,
		                     rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
		                     rect_marcador.width * 40.0f / 620.0f,
		                     rect_marcador.height * 24.0f / 50.0f);
		visitorRect = new Rect(rect_marcador.x + rect_marcador.width * 330.0f / 620.0f,
		                       rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
		                       rect_marcador.width * 40.0f / 620.0f,
		                       rect_marcador.height * 24.0f / 50.0f);	
		rect_minutes = new Rect(rect_marcador.x + rect_marcador.width * 537.0f / 620.0f,
		                        rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
		                        rect_marcador.width * 60.0f / 620.0f * 0.45f,
		                        rect_marcador.height * 24.0f / 50.0f);
		// The timer slot, 60 grid units wide, is split 45% minutes, 10% colon and 45% seconds.
		rect_two_points = new Rect(rect_marcador.x + rect_marcador.width * 537.0f / 620.0f + rect_marcador.width * 60.0f / 620.0f * 0.45f,
		                           rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
		                           rect_marcador.width * 60.0f / 620.0f * 0.1f,
		                           rect_marcador.height * 24.0f / 50.0f);
		rect_seconds = new Rect(rect_marcador.x + rect_marcador.width * 537.0f / 620.0f + rect_marcador.width * 60.0f / 620.0f * 0.55f,
		                        rect_marcador.y + rect_marcador.height * 13.0f / 50.0f,
		                        rect_marcador.width * 60.0f / 620.0f * 0.45f,
		                        rect_marcador.height * 24.0f / 50.0f);

		buttonstyle.normal.background = marcador;
		localFlagStyle.normal.background = localFlag;
		visitorFlagStyle.normal.background = visitorFlag;
		/* END */



		team0Richard = new GameObject[10];
		team1Richard = new GameObject[10];
		keeper0Richard = new GameObject[1];
		keeper1Richard = new GameObject[1];
		refereesRichard = new GameObject[3];
		
		// Float layout: 4 values (x, z, look x, look z) for each of 25 puppets in indices 0 to 99,
		// ball x, height, z at 100 to 102, then two arrows with position and look target at 103 to
		// 110.
		positionsAndDirections = new float[111];
		states = new int[25];

		for (int i=0; i<103; ++i)
			positionsAndDirections[i] = 0.0f;
	
		for (int i=0; i<25; ++i)
			states[i] = 0;

		auxV3 = new Vector3 (0f, 0f, 0f);

		byte[] tactic0 = Globals.loadTactic(GlobalData.TacticTeam0);
		byte[] tactic1 = Globals.loadTactic(GlobalData.TacticTeam1);
		
		// Difficulty and control strings map to the integers init expects; any unrecognised string
		// falls back to 0.
		int difficult = 0;
		if (GlobalData.Difficult.Equals("EASY"))
			difficult = 0;
		else if (GlobalData.Difficult.Equals("MEDIUM"))
			difficult = 1;
		else if (GlobalData.Difficult.Equals("HARD"))
			difficult = 2;
		
		int controlType = 0;
		if (GlobalData.Control.Equals("NORMAL"))
			controlType = 0;
		else if (GlobalData.Control.Equals("KIDS"))
			controlType = 1;

		// init must run before anything below, since Update sends inputs on the first frame and
		// expects the library ready.
		Globals.init(tactic0,
		             tactic1,
		             GlobalData.ONLINE_GAME == 1,
		             Encoding.UTF8.GetBytes(GlobalData.IP_String),
		             difficult,
		             GlobalData.cameraType,
		             GlobalData.DurationMinutes,
					 controlType);

		arrows = GameObject.FindGameObjectsWithTag("arrow");

		// In KIDS control the on-screen joystick is destroyed, so Update sends zero stick input
		// instead of reading it.
		if(GlobalData.Control == "KIDS") {
			GameObject go = GameObject.Find("Joystick");
			GameObject.Destroy(go);
		} else {
			joystick = GameObject.Find ("Joystick").GetComponent<Joystick>(); 
		}
		
		team0Script = new AnimationController[10];
		team1Script = new AnimationController[10];
		keeper0Script = new AnimationController[1];
		keeper1Script = new AnimationController[1];
		refereesScript = new AnimationController[3];
		// currentTeam is set to each team's index before its ten outfield players and keeper are
		// created, so anything reading it during instantiation sees that team.
		for (int i=0; i<2; ++i) {
			GlobalData.currentTeam = i;
			for (int j=0; j<10; ++j) {
				if (i == 0) {
					team0Richard[j] = Instantiate (tallMidLittle[0], Vector3.zero, Quaternion.identity) as GameObject;
					team0Script[j] = team0Richard[j].GetComponent<AnimationController>();
					auxPersonalizerScript = team0Richard[j].GetComponent<personalizer>();
					auxPersonalizerScript.teamTexture = 0;
					// For these two team names each player gets darkSkin from the parity of a
					// random 0 to 99 integer, roughly even odds.
					if (GlobalData.team1.name.Equals("France") || GlobalData.team1.name.Equals("England"))
						auxPersonalizerScript.darkSkin = (((int)(UnityEngine.Random.value*100)) % 2) == 0;
				}
				else {
					// Both teams spawn from the same outfield prefab and are told apart only by
					// teamTexture.
					team1Richard[j] = Instantiate (tallMidLittle[0], Vector3.zero, Quaternion.identity) as GameObject;
					team1Script[j] = team1Richard[j].GetComponent<AnimationController>();
					auxPersonalizerScript = team1Richard[j].GetComponent<personalizer>();
					auxPersonalizerScript.teamTexture = 1;
					if (GlobalData.team2.name.Equals("France") || GlobalData.team2.name.Equals("England"))
						auxPersonalizerScript.darkSkin = (((int)(UnityEngine.Random.value*100)) % 2) == 0;
				}
			}
			if (i == 0) {
				keeper0Richard[0] = Instantiate (gk, Vector3.zero, Quaternion.identity) as GameObject;
				keeper0Script[0] = keeper0Richard[0].GetComponent<AnimationController>();
				// Hand bone looked up by name once here; Update reads its position every frame.
				keeper0Hands = getTransform (keeper0Richard[0].transform, "ball_root");
			}
			else {
				keeper1Richard[0] = Instantiate (gkVisitor, Vector3.zero, Quaternion.identity) as GameObject;
				keeper1Script[0] = keeper1Richard[0].GetComponent<AnimationController>();
				keeper1Hands = getTransform (keeper1Richard[0].transform, "ball_root");
			}
		}

		for (int i=0; i<3; ++i) {
			refereesRichard[i] = Instantiate (refereeGO, Vector3.zero, Quaternion.identity) as GameObject;
			refereesRichard[i].tag = "referee";
			refereesScript[i] = refereesRichard[i].GetComponent<AnimationController>();
		}
		
		ball = GameObject.Find ("CompleteBall");
		shadowBall = ball.transform.Find ("shadow_01").gameObject;

        mobileIntegration.showAd();        
	}

	/// <summary>
	/// Picks the replay camera from the ball's side of the pitch when playback starts, then
	/// switches to that side's second camera once replayCount reaches the buffer size, halfway
	/// through the 2*size frames Update plays.
	/// </summary>
	private void updateCameraReply() {
		if (!replayState) {
			if (currentReplayCam != null)
				currentReplayCam.camera.enabled = false;
			return;
		}

		if (!cameraStart && replayStartTime < Time.realtimeSinceStartup) {
			// Positive ball z selects cameraRepeat00 then 01; otherwise cameraRepeat10 then 11.
			if (ball.transform.position.z > 0)
				currentReplayCam = cameraRepeat00;
			else 
				currentReplayCam = cameraRepeat10;
			currentReplayCam.camera.enabled = true;
			cameraStart = true;
		} else if (replayCount == replaySystem.size()) {
			currentReplayCam.camera.enabled = false;
			if (currentReplayCam == cameraRepeat00)
				currentReplayCam = cameraRepeat01;
			else 
				currentReplayCam = cameraRepeat11;

			currentReplayCam.camera.enabled = true;
		}
	}

	// Update is called once per frame
	void Update () {
		
		// Nothing runs while paused or after closeGame, so the native simulation is frozen during
		// the pause menu.
		if (dontCallDLL || GlobalData.pauseState) return;
		
		// Hides the goal graphic 1.2 s after a goal, but not during the end sequence, where OnGUI
		// controls it.
		if (goalTime < Time.realtimeSinceStartup && !GlobalData.endGameState) {
			goal.transform.renderer.enabled = false;
		}

		int touches = 0;
		updateCameraReply();

		// During a replay each frame shows one recorded frame and returns before any input or
		// simulation step; the native simulation is not stepped until the replay ends.
		if (replayState && replayStartTime < Time.realtimeSinceStartup && replayCount < 2*replaySystem.size()) {
			touches = Input.touchCount;
			// Any touch skips the rest of the replay and resets all replay state at once.
			if (touches > 0) {
				replayStartTime = 0;
				replayState = false;
				replayCount = 0;

				Globals.release(true);

				currentReplayCam.camera.enabled = false;
				currentReplayCam = null;
				cameraStart = false;
				return; 
			}
			setPuppetsFrame(replaySystem.getFrame(replayCount), replaySystem.getAnimState(replayCount));
			++replayCount;
			
			Globals.release(true);
			
			return;
		} 

		// With replayStartTime at 0 this runs on ordinary frames and clears any finished replay;
		// it is skipped only while a replay is scheduled but not yet started, so play continues
		// during the 3 s wait.
		if (replayStartTime < Time.realtimeSinceStartup) {
			replayStartTime = 0;
			replayCount = 0;
			if (currentReplayCam != null) currentReplayCam.camera.enabled = false;
			currentReplayCam = null;
			cameraStart = false;
			replayState = false;
		}
				
		if (Input.GetKey(KeyCode.Escape))
			GlobalData.pauseState = true;

		// Online matches step the simulation at most once per 0.025 s, about 40 times per second,
		// whatever the frame rate.
		if (GlobalData.ONLINE_GAME == 1) {
			if (((currentTime+0.025f) > Time.realtimeSinceStartup)) return;
			else currentTime = Time.realtimeSinceStartup;
		}

		// Measure average update time (fps)
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        // fps holds the number of frames counted in the last full interval, which is per-second
        // only while updateInterval is 1.
        if (timeNow >= lastInterval + updateInterval) {
			fps = frames;                 
			frames = 0;
			lastInterval = timeNow;
        }
		
		touches = Input.touchCount;
		
		shot = false;
		for (int i=0; i<touches && !shot; i++) {
			if (Input.GetTouch(i).position.x > Screen.width/2)
				shot = true;
		}
		
		if(GlobalData.Control == "KIDS") {
			inputX = 0;
			inputY = 0;
		} else {
			// Get input in Vector2 format
			inputX = (joystick.position).x;
			// The stick's y is negated before it is sent to the library.
			inputY = -(joystick.position).y;
		}

		Globals.setInputs(inputX, inputY,shot);
		
		Vector3 keepHand = keeper0Hands.position;
		
		// The keeper collision flags are passed and then cleared, so each raised flag reaches the
		// library in one frame only.
		Globals.setKeepersHandPosition(keepHand.x, keeper0Hands.position.y, keeper0Hands.position.z,
										keeper1Hands.position.x, keeper1Hands.position.y, keeper1Hands.position.z,
										GlobalData.keeperCollisionTeam1, GlobalData.keeperCollisionTeam2);
		GlobalData.keeperCollisionTeam1 = false;
		GlobalData.keeperCollisionTeam2 = false;
		
		// Order matters: inputs and hand positions are sent, the simulation steps, then the state
		// is read into the shared arrays used by everything below.
		Globals.updateState();
		if (GlobalData.ONLINE_GAME == 1)
			result = Globals.getOnlineState(positionsAndDirections, states);
		else
			result = Globals.getState(positionsAndDirections, states);

		setPuppetsFrame(positionsAndDirections, states);

		// processState reacts only when the code differs from the previous frame, so sounds and
		// the goal graphic fire once per event.
		processState(result);
		
		GlobalData.forceBall = Globals.getForceStatus();

		audioController.playCollision(collisionType());

		// The buffer is created from the first simulated frame and fed every frame after, so a
		// goal replay shows the frames just before it.
		if (replaySystem == null) {
			replaySystem = new Replay(positionsAndDirections, states);
		} else {
			replaySystem.setFrame(positionsAndDirections, states);
		}
	}
	
	/// <summary>
	/// Plays sounds and starts goal effects only on a change of event code; repeated codes are
	/// ignored through previousState.
	/// </summary>
	private void processState (int state) {
		
		if (previousState == state)
			return;
		
		previousState = state;

		switch (state) {
		case GAME_GOAL:
			audioController.playAnimation(1);
			audioController.playAnimation(6);
			
			goal.transform.renderer.enabled = true;
			goal.animation.Stop();
			goal.animation.Play();

			goalTime = Time.realtimeSinceStartup+1.2f;

			// A new replay is scheduled 3 s later only when none is pending or running, since
			// replayStartTime is 0 only when idle.
			if (replayStartTime == 0) {
				replayState = true;
				replayStartTime = Time.realtimeSinceStartup+3;
			}

			break;
		
		case GAME_THROWIN:
		case GAME_GOALKICK:
		case GAME_CORNER:
			audioController.playAnimation(1);
			break;
		
		case GAME_FAULT:
			audioController.playAnimation (7);
			audioController.playAnimation(1);
			break;
			
		case GAME_END:
		case GAME_HALFTIME:
			audioController.playAnimation(5);
			break;
		}
	}

	

	/// <summary>
	/// Shared by live play and replay: walks the float array in blocks of 4 and the state array by
	/// puppet index, e.g. the away keeper reads floats 84 to 87 and states[21], referees read
	/// floats 88 to 99 and states 22 to 24.
	/// </summary>
	private void setPuppetsFrame (float[] positionsAndDirections, int[] states) {

		int pos = 0;
		int i;

		// Puppets stand at a fixed height of 0.5; only x and z come from the simulation.
		auxV3.y = 0.5f;
		
		for (i=0; i<10; ++i) {
			auxV3.x = positionsAndDirections[pos];
			auxV3.z = positionsAndDirections[pos+1];
			team0Richard[i].transform.position = auxV3;
			auxV3.x = positionsAndDirections[pos+2];
			auxV3.z = positionsAndDirections[pos+3];
			team0Richard[i].transform.LookAt(auxV3);
			team0Script[i].setState(states[i]);
			pos = pos + 4;
		}

		auxV3.x = positionsAndDirections[pos];
		auxV3.z = positionsAndDirections[pos+1];
		keeper0Richard[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[pos+2];
		auxV3.z = positionsAndDirections[pos+3];
		keeper0Richard[0].transform.LookAt(auxV3);
		keeper0Script[0].setStateKeeper(states[10]);
		pos = pos + 4;
 
		for (i=0; i<10; ++i) {
			auxV3.x = positionsAndDirections[pos];
			auxV3.z = positionsAndDirections[pos+1];
			team1Richard[i].transform.position = auxV3;	
			auxV3.x = positionsAndDirections[pos+2];
			auxV3.z = positionsAndDirections[pos+3];
			team1Richard[i].transform.LookAt(auxV3);
			team1Script[i].setState(states[i+11]);
			pos = pos + 4;
		}
		
		auxV3.x = positionsAndDirections[pos];
		auxV3.z = positionsAndDirections[pos+1];
		keeper1Richard[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[pos+2];
		auxV3.z = positionsAndDirections[pos+3];
		keeper1Richard[0].transform.LookAt(auxV3);
		keeper1Script[0].setStateKeeper(states[10+11]);
		pos = pos + 4;
		
		for (i=0; i<3; ++i) {
			auxV3.x = positionsAndDirections[pos];
			auxV3.z = positionsAndDirections[pos+1];
			refereesRichard[i].transform.position = auxV3;
			auxV3.x = positionsAndDirections[pos+2];
			auxV3.z = positionsAndDirections[pos+3];
			refereesRichard[i].transform.LookAt(auxV3);
			refereesScript[i].setStateReferee(states[i+22]);
			pos = pos + 4;
		}
		
		auxV3.x = positionsAndDirections[pos];
		// The ball is drawn 4 units above the simulated height, and rotateBall runs before the
		// position is assigned so it can compare old and new positions.
		auxV3.y = positionsAndDirections[pos+1] + 4.0f;
		auxV3.z = positionsAndDirections[pos+2];
		if (ball.transform.position != auxV3) {
			rotateBall();
		}
		// Shadow shrinks as the ball rises: the drawn height over 200 is clamped to 1 and mapped
		// from 0.2 down to 0.03, e.g. height 100 gives 0.5 and a scale of 0.115.
		float scaleValue = auxV3.y/200.0f;
		if (scaleValue > 1.0f) scaleValue = 1.0f;
		scaleValue = Mathf.Lerp(0.2f, 0.03f, scaleValue);
		diffV3.x = scaleValue;
		diffV3.y = scaleValue;
		diffV3.z = 1.0f;
		shadowBall.transform.localScale = diffV3;

		ball.transform.position = auxV3;
		auxV3.y = 0.5f;
		shadowBall.transform.position = auxV3;

		/* Arrows */
		auxV3.x = positionsAndDirections[103];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[104];
		arrows[0].transform.position = auxV3;
		auxV3.x = positionsAndDirections[105];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[106];
		// Facing is skipped when the target equals the arrow's position, where there is no
		// direction to face.
		if (auxV3 != arrows[0].transform.position)
			arrows[0].transform.LookAt(auxV3);

		auxV3.x = positionsAndDirections[107];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[108];
		arrows[1].transform.position = auxV3;
		auxV3.x = positionsAndDirections[109];
		auxV3.y = 2.5f;
		auxV3.z = positionsAndDirections[110];
		if (auxV3 != arrows[1].transform.position)
			arrows[1].transform.LookAt(auxV3);

	}
	
	/// <summary>
	/// Spins and orients the ball from the step between its current position and the new one in
	/// auxV3, and publishes a speed estimate.
	/// </summary>
	private void rotateBall () {

		diffV3 = ball.transform.position - auxV3;

		// Squared distance is used for both speed and spin, e.g. a 2-unit step gives 4, so
		// GlobalData.ballVelocity is squared distance per second.
		float dist = diffV3.sqrMagnitude;

		// A zero frame time returns before the division, leaving both the rotation and the
		// published speed unchanged.
		if (Time.deltaTime <= 0.0f) return;

		GlobalData.ballVelocity = dist/Time.deltaTime;
				
		// Spin is 18/6 = 3 degrees per unit of squared distance, applied to the child mesh named
		// ball.
		dist = dist * 18;
		ball.transform.Find("ball").Rotate(dist/6.0f, 0, 0);
		
		// Facing the new position points the ball along its travel; the shadow is a child, so its
		// world rotation is reset to stay flat.
		ball.transform.LookAt(auxV3);
		shadowBall.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
	}
}
