using UnityEngine;

/// <summary>
/// Plays the animation of the state the native library gives a footballer, keeper or referee;
/// a clip starts only when the state changes.
/// </summary>
public class AnimationController : MonoBehaviour {
	public int state = -1;

	public void setState(int s) { play("player", s); }
	public void setStateKeeper(int s) { play("keeper", s); }
	public void setStateReferee(int s) { play("referee", s); }

	private void play(string kind, int s) {
		if (s == state) return;
		state = s;
		animation.Play(kind + s);
	}
}

/// <summary>
/// A footballer's look: the kit of team teamTexture (0 the player's, 1 the rival's), the skin
/// variant Globals picks, and in the penalty scene the keeper's kit of the side defending.
/// </summary>
public class personalizer : MonoBehaviour {
	public int teamTexture;
	public bool darkSkin;

	void Start() { wear(teamTexture == 0 ? GlobalData.team1 : GlobalData.team2); }

	// teamTorn 0: the player shoots, so the rival keeps goal; 1: the player keeps.
	public void keeperChangeTexture(int teamTorn) { wear(teamTorn == 0 ? GlobalData.team2 : GlobalData.team1); }

	private void wear(Team team) {
		if (team != null) renderer.material.mainTexture = PlayerTextures.getPlayerTexture(team.texture);
	}
}

/// <summary>
/// The match sounds through the scene's AudioSource: a collision type from the library (0 none)
/// and the whistles and crowd of the match's events.
/// </summary>
public class AudioController : MonoBehaviour {
	public void playCollision(int type) {
		if (type > 0) GetComponent<AudioSource>().PlayOneShot(Resources.Load("sounds/collision" + type) as AudioClip);
	}

	public void playAnimation(int id) {
		GetComponent<AudioSource>().PlayOneShot(Resources.Load("sounds/animation" + id) as AudioClip);
	}
}

/// <summary>
/// The menu music: one object kept from the main menu on, paused during a match.
/// </summary>
public class MyUnitySingleton : MonoBehaviour {
	private static MyUnitySingleton instance;

	void Awake() {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		GetComponent<AudioSource>().Play();
	}

	public static void playMusic() { if (instance != null) instance.GetComponent<AudioSource>().Play(); }
	public static void pauseMusic() { if (instance != null) instance.GetComponent<AudioSource>().Pause(); }
}

/// <summary>
/// The touch joystick: a touch that begins on the left half of the screen moves it by where it is
/// from the joystick's centre, a full radius giving 1, bounded by Boundary; it goes back to zero
/// when the touch ends. Centre and radius are those of the ring that Globals draws, one XDPI wide.
/// </summary>
public class Joystick : MonoBehaviour {
	public Vector2 position = Vector2.zero;
	// From the top left, as the GUI draws the ring.
	public Vector2 centre;
	public float radius;
	public Boundary boundary = new Boundary { min = new Vector2(-1, -1), max = new Vector2(1, 1) };
	private bool touching;

	void Start() {
		float scale = mobileIntegration.XDPI;
		centre = new Vector2(scale * 0.75f, Screen.height - scale * 0.75f);
		radius = scale / 2;
	}

	void Update() {
		if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended) {
			touching = false;
			position = Vector2.zero;
			return;
		}
		Vector2 p = Input.GetTouch(0).position;
		if (Input.GetTouch(0).phase == TouchPhase.Began) touching = p.x < Screen.width / 2;
		if (!touching) return;
		// Touches count from the bottom left, so up on the screen is a positive y.
		position.x = Mathf.Clamp((p.x - centre.x) / radius, boundary.min.x, boundary.max.x);
		position.y = Mathf.Clamp((p.y - (Screen.height - centre.y)) / radius, boundary.min.y, boundary.max.y);
	}
}
