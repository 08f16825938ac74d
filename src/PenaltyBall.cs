using UnityEngine;

/// <summary>
/// The ball of the penalty scene. Once Control sets penaltyShoot it flies from the spot with
/// penaltyForce as its speed, falling under gravity. A keeper within reach as it passes his line
/// saves it (penaltyOut); a ball that crosses the goal line inside the posts and under the bar
/// scores (penaltyGoal); any other misses (penaltyOut). Between kicks it waits on the spot.
/// </summary>
public class PenaltyBall : MonoBehaviour {
	public const float goalLine = 690f;
	public const float postX = 60f;
	public const float barY = 40f;
	// How far the keeper reaches sideways from his body, and how high.
	public const float reach = 14f;
	public const float reachY = 30f;
	public const float gravity = 200f;
	public Vector3 spot = new Vector3(0, 0, 510);
	private Vector3 velocity;
	private bool flying;
	private float flightTime;
	private Transform keeper;

	void Start() {
		keeper = GameObject.Find("gk").transform;
		transform.position = spot;
	}

	void Update() {
		if (!GlobalData.penaltyShoot) {
			flying = false;
			transform.position = spot;
			return;
		}
		if (GlobalData.penaltyGoal || GlobalData.penaltyOut) return;
		if (!flying) {
			flying = true;
			flightTime = 0;
			velocity = GlobalData.penaltyForce;
		}
		Vector3 from = transform.position;
		velocity.y -= gravity * Time.deltaTime;
		Vector3 to = from + velocity * Time.deltaTime;
		if (to.y < 0) { to.y = 0; velocity.y = 0; }
		transform.position = to;
		flightTime += Time.deltaTime;
		float kz = keeper.position.z;
		if (from.z < kz && to.z >= kz && Mathf.Abs(to.x - keeper.position.x) < reach && to.y < reachY) GlobalData.penaltyOut = true;
		else if (to.z >= goalLine) {
			if (Mathf.Abs(to.x) < postX && to.y < barY) GlobalData.penaltyGoal = true;
			else GlobalData.penaltyOut = true;
		} else if (flightTime > 3) GlobalData.penaltyOut = true;
	}
}
