using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state shared by every scene: where the player is in the menus, the match set-up,
/// what the match and the penalty scenes report, the current cup and the lite version's state.
/// </summary>
public class GlobalData {

	public static GameState state = GameState.Main;

	//match set-up
	public static Team team1;
	public static Team team2;
	public static string TacticTeam0 = "newTactics/4-4-2";
	public static string TacticTeam1 = "newTactics/4-4-2";
	public static string Difficult = "EASY";
	public static int DurationMinutes = 5;
	public static string Control = "NORMAL";
	public static int ONLINE_GAME = 0;
	public static string IP_String = string.Empty;
	public static int cameraType = 0;
	public static int currentTeam;

	//what the match reports
	public static int goals_1;
	public static int goals_2;
	public static bool pauseState;
	public static bool endGameState;
	public static int forceBall;
	public static float ballVelocity;
	public static bool keeperCollisionTeam1;
	public static bool keeperCollisionTeam2;

	//penalties: the kicks of each side, 0 the player's and 1 the computer's; penalty_winner is 0
	//until the shoot-out is decided, then 1 when the player has won it and 2 when the computer has
	public static int penalty_winner;
	public static Vector3 penaltyForce = Vector3.zero;
	public static bool penaltyShoot;
	public static bool penaltyGoal;
	public static bool penaltyOut;
	public static bool keeperControlled;
	public static int keeperDecision = -1;
	private static List<bool>[] penaltyKicks = { new List<bool>(), new List<bool>() };

	//cup
	public static Competicion currenteurocup;
	public static bool competition_random;

	//lite version
	public static bool isLite = true;
	public static string interstitialMsg = string.Empty;
	public static string nextScene = "main_menu";

	private static readonly string[] difficulties = { "EASY", "MEDIUM", "HARD" };
	private static readonly int[] durations = { 3, 5, 10, 15 };

	public static void setDifficult(int level) { Difficult = difficulties[level]; }
	public static void setDuration(int option) { DurationMinutes = durations[option]; }
	public static void setCompetitionRandom(bool random) { competition_random = random; }

	public static void resetPenaltyStats() {
		penaltyKicks = new List<bool>[] { new List<bool>(), new List<bool>() };
		penaltyForce = Vector3.zero;
		penaltyShoot = penaltyGoal = penaltyOut = keeperControlled = false;
		keeperDecision = -1;
	}

	// Records the kick just taken by the side whose turn it was.
	public static void updatePenaltyStatus(int teamTorn) { penaltyKicks[teamTorn].Add(penaltyGoal); }

	/// <summary>
	/// -1 while undecided, 0 when the player has won, 1 when the computer has. Five kicks each,
	/// decided as soon as one side can no longer catch up; then sudden death in pairs.
	/// </summary>
	public static int checkPenaltyResult() {
		int kicks0 = penaltyKicks[0].Count, kicks1 = penaltyKicks[1].Count;
		int goals0 = penaltyKicks[0].FindAll(g => g).Count, goals1 = penaltyKicks[1].FindAll(g => g).Count;
		if (kicks0 <= 5 && kicks1 <= 5) {
			if (goals0 > goals1 + 5 - kicks1) return 0;
			if (goals1 > goals0 + 5 - kicks0) return 1;
			return -1;
		}
		if (kicks0 != kicks1 || goals0 == goals1) return -1;
		return goals0 > goals1 ? 0 : 1;
	}

	/// <summary>
	/// Where a finished match or shoot-out goes: a cup match into the cup, the penalties from the
	/// main menu back to it, a friendly back to the main menu.
	/// </summary>
	public static void EndMatch() {
		if (state == GameState.EurocupMatch) {
			string scene = currenteurocup.EndMatch(goals_1, goals_2, penalty_winner);
			if (scene == "group_games") state = GameState.EurocupGroupGames;
			else if (scene == "finals_games") state = GameState.EurocupFinalsGames;
			Application.LoadLevel(scene);
		} else if (state == GameState.Penalties) {
			state = GameState.Main;
			Application.LoadLevel("main_menu");
		} else {
			state = GameState.Main;
			goToInterstital("main_menu", string.Empty);
		}
	}

	// In the lite version the interstitial comes first, with its message, and then the scene.
	public static void goToInterstital(string scene, string message) {
		if (isLite) {
			nextScene = scene;
			interstitialMsg = message;
			Application.LoadLevel("interstitial");
		} else {
			Application.LoadLevel(scene);
		}
	}

	// The game stays lite until the purchase is found.
	public static void checkVersionComplete() {
		if (inApp.purchased(mobileIntegration.PRODUCT_ID)) {
			isLite = false;
			mobileIntegration.disableAds();
		}
	}

	public static void checkInApp() {
		if (isLite) checkVersionComplete();
	}

	public static void initInApp() { inApp.initInApp(); }

	public static void purchaseComplete() { inApp.purchase(mobileIntegration.PRODUCT_ID); }

	public static string getUrlCurrent() { return mobileIntegration.MARKET_URL; }
}
