// The example host's scene table: which scripts and objects each scene holds, built as the
// engine's scene files would build them. Art comes from Resources/ as blank placeholders.
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Components are added in argument order. The object is not handed to the engine, so anything
	/// made but never passed to Add stays out of the scene.
	/// </summary>
	private static GameObject Make(string name, params Component[] components) {
		GameObject go = new GameObject(name);
		foreach (Component c in components) go.AddComponent(c);
		return go;
	}

	/// <summary>
	/// Returns the same object, so a call can be wrapped around Make and still chain.
	/// </summary>
	private static GameObject Add(GameObject go) { Engine.Add(go); return go; }

	/// <summary>
	/// Only the parent is later passed to Add; the child comes along under the parent's transform.
	/// </summary>
	private static GameObject Child(GameObject parent, GameObject child) {
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// The as cast gives null when the resource is missing or is not a Texture2D.
	/// </summary>
	private static Texture2D Art(string path) { return Resources.Load(path) as Texture2D; }

	// A menu screen: its script, the menu music and any kit meshes the screen dresses.
	private static void Menu(Component screen, params string[] meshes) {
		// Every menu scene adds a music object, but MyUnitySingleton.Awake destroys any copy after
		// the first, so one source plays on across menus.
		Add(Make("MenuMusic", new AudioSource(), new MyUnitySingleton()));
		foreach (string mesh in meshes) {
			// Each mesh name becomes a parent object, and its Renderer sits on a child named
			// player_normal_mesh.
			GameObject player = Make(mesh);
			Child(player, Make("player_normal_mesh", new Renderer()));
			Add(player);
		}
		Add(Make("GUI", screen));
	}

	/// <summary>
	/// Maps each scene name to the builder that Application.LoadLevel runs. The three stadium
	/// levels share one builder, so here they differ only in name.
	/// </summary>
	public static void Register() {
		Engine.scenes["main_menu"] = () => Menu(new MainMenu());
		Engine.scenes["match_options"] = () => Menu(new MatchOptions());
		Engine.scenes["credits"] = () => Menu(new Credits());
		Engine.scenes["select_team"] = () => Menu(new SelectTeam(), "player 1");
		Engine.scenes["select_tactic"] = () => Menu(new SelectTactic());
		Engine.scenes["match_preview"] = () => Menu(new MatchPreview(), "player 1", "player 2");
		Engine.scenes["tutorial"] = () => Menu(new Tutorial());
		Engine.scenes["create_competition"] = () => Menu(new CreateCompetition());
		Engine.scenes["group_list"] = () => Menu(new GroupList());
		Engine.scenes["group_board"] = () => Menu(new GroupBoard());
		Engine.scenes["group_games"] = () => Menu(new GroupGames());
		Engine.scenes["finals_games"] = () => Menu(new FinalsGames());
		Engine.scenes["interstitial"] = () => Menu(new Interstitial());
		Engine.scenes["dayStadiumLevel"] = Stadium;
		Engine.scenes["nightStadiumLevel"] = Stadium;
		Engine.scenes["dawnStadiumLevel"] = Stadium;
		Engine.scenes["PenaltiesLevel"] = Penalties;
	}

	/// <summary>
	/// The components through which a match plays a character's animation state and kit.
	/// </summary>
	private static GameObject Footballer(string name) {
		return Make(name, new Renderer(), new Animation(), new AnimationController(), new personalizer());
	}

	/// <summary>
	/// A keeper is a footballer with an extra ball_root child.
	/// </summary>
	private static GameObject Keeper(string name) {
		GameObject k = Footballer(name);
		Child(k, Make("ball_root"));
		return k;
	}

	private static void Stadium() {
		Add(Make("AudioController", new AudioSource(), new AudioController()));
		Add(Make("Joystick", new Joystick()));
		GameObject ball = Make("CompleteBall");
		Child(ball, Make("shadow_01"));
		Child(ball, Make("ball"));
		Add(ball);
		// Two separate arrow objects; the tag is set on the object that Add returns.
		for (int i = 0; i < 2; i++) Add(Make("arrow", new Renderer())).tag = "arrow";
		Add(Make("crowd", new Animation(), new RandomPlay()));
		Globals g = new Globals();
		// Prefabs: copied by Globals, never in the scene themselves.
		g.tallMidLittle = new[] { Footballer("player") };
		g.gk = Keeper("keeper");
		g.gkVisitor = Keeper("keeperVisitor");
		g.refereeGO = Make("referee", new Renderer(), new Animation(), new AnimationController());
		// Unlike the prefabs above, the goal is added to the scene as well as stored in Globals.
		g.goal = Add(Make("goal", new Renderer(), new Animation()));
		GameObject[] cams = new GameObject[4];
		// i / 2 and i % 2 give the suffixes 00, 01, 10 and 11; for example i = 2 gives
		// cameraRepeat10. Every camera starts disabled.
		for (int i = 0; i < 4; i++) cams[i] = Add(Make("cameraRepeat" + i / 2 + i % 2, new Camera { enabled = false }));
		g.cameraRepeat00 = cams[0]; g.cameraRepeat01 = cams[1]; g.cameraRepeat10 = cams[2]; g.cameraRepeat11 = cams[3];
		g.you_win = Art("match/you_win");
		g.you_lose = Art("match/you_lose");
		g.drawn_match = Art("match/drawn_match");
		g.joystickBorder = Art("newGUI/joystick_aureola");
		// Globals is added only after all of its fields are set.
		Add(Make("Globals", g));
		Add(Make("Accelerometer", new accelerometerController()));
	}

	private static void Penalties() {
		GameObject goal = Add(Make("goal", new Renderer(), new Animation()));
		GameObject ball = Add(Make("ball", new PenaltyBall()));
		GameObject arrow = Add(Make("arrow", new Renderer()));
		GameObject gk = Footballer("gk");
		// teamTexture 1 makes personalizer.Start dress this keeper in GlobalData.team2's kit.
		gk.GetComponent<personalizer>().teamTexture = 1;
		gk.transform.position = new Vector3(0, 0, 685);
		// The keeper's AI is given its AnimationController and the scene's ball and arrow before
		// the keeper is added.
		gk.AddComponent(new GateKeeperAI { animation = gk.GetComponent<AnimationController>(), ball = ball, arrow = arrow });
		Add(gk);
		Add(Make("Control", new Control { goal = goal, you_win = Art("match/you_win"), you_lose = Art("match/you_lose") }));
	}
}
