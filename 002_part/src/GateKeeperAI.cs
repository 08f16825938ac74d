/*
 * Moves the goalkeeper during a penalty. While no shot is in flight, it snaps the keeper back to
 * the start pose and shows the arrow only on the keeper-controlled turn. Shortly after a shot
 * starts, updatePosition makes one decision per shot: the swiped keeperDecision, or else a dive
 * computed from the shot line. selectDecision turns that decision into an animation, a speed and
 * two timers. blocketTime holds the keeper in its action, and timeAtSpeed moves it sideways during
 * a dive. After that, the keeper chases the ball or plays the goal or miss reaction.
 */
using UnityEngine;

public class GateKeeperAI : MonoBehaviour {
	
	public AnimationController animation;
	public float speed;
	private float timeStart;
	private float blocketTime;
	private float timeAtSpeed;
	
	public GameObject ball;
	private Vector3 initialPos;
	
	private float xDest;
	private float zDest;
	
	public const float speedStopped = 0.0f;
	public const float speedLateralSave = 70.0f;
	public const float speedRunning = 60.0f;
	
	
	private Vector3 auxiliar = Vector3.zero;
	private Vector3 dir = Vector3.zero;
	
	public GameObject arrow;
	
	private bool firstSelect;
	
	void setAction(int id)
	{
		animation.setStateKeeper(id);
	}
	
	void setDestination(float x, float z)
	{
		xDest = x;
		// The target is clamped to x in [-80, 80] and z in [612, 690]. The keeper turns to face it
		// at its own height, and dir keeps only the flat x/z heading.
		if (xDest < -80.0f) xDest = -80.0f;
		if (xDest > 80.0f) xDest = 80.0f;
		
		zDest = z;
		if (zDest < 612.0f) zDest = 612.0f;
		if (zDest > 690.0f) zDest = 690.0f;
		
		transform.LookAt(new Vector3(xDest, transform.position.y, zDest));
		//normalized direction
		dir.x = xDest - transform.position.x;
		dir.z = zDest - transform.position.z;
		dir.Normalize();
	}
	
	void updatePosition()
	{
		// firstSelect allows one decision per shot; Update clears it whenever no shot is active.
		if ((GlobalData.keeperControlled) && (!firstSelect))
		{
			setAction(0);
			selectDecision(GlobalData.keeperDecision);
			firstSelect = true;
			return;
		}
		else if ( (blocketTime < Time.realtimeSinceStartup) && (!firstSelect) && (!GlobalData.keeperControlled))
		{
			blocketTime = 0.0f;
			setAction(0);
			selectDecision(-1);
			firstSelect = true;
			return;
		}
		
		// During a dive, only x changes, by ±70 units per second.
		if ((timeAtSpeed > Time.realtimeSinceStartup) && (timeAtSpeed != 0.0f))
		{
			auxiliar = transform.position;
			auxiliar.x += speed* Time.deltaTime;
			transform.position = auxiliar;
			return;
		}
		
		if (blocketTime < Time.realtimeSinceStartup)
		{
			if (GlobalData.penaltyGoal) setAction(12); //keeper VSGoal
			else if (GlobalData.penaltyOut) setAction(11); //Keeper VSGoal Wrong
			else
			{
				//we we have not selected we select a random one or the normal one
				Vector3 ballPos = ball.transform.position;
				// The ball is past z 690, so the keeper stands still.
				if (ballPos.z > 690.0f)  //penal area
				{
					setAction(0);
					speed = 0.0f;
				}
				else if (getDistance(xDest, zDest) > 5.0f)
				{
					//change to running set destination and right anim runnning
					speed = speedRunning;
					setAction(2);
					setDestination(ball.transform.position.x, ball.transform.position.z);
				}
				else
				{
					//change to stoped
					speed = 0.0f;
					setAction(0);
				}
				auxiliar = transform.position;
				auxiliar.x += dir.x* speed*Time.deltaTime;
				auxiliar.z += dir.z* speed*Time.deltaTime;
				transform.position = auxiliar;
			}
		}
	}
	
	float getDistance()
	{
		return ((ball.transform.position - transform.position).magnitude);
	}
	
	float getDistance(float x, float z)
	{
		// The point is taken at y 0, so the keeper's own height adds to this distance.
		auxiliar = Vector3.zero;
		auxiliar.x = x;
		auxiliar.z = z;
		return ( (auxiliar - transform.position).magnitude);
	}
	
	int getCorrectJump()
	{
	//		crosspoint of player and keeper position, line of ball trajectory. (x=ax+b)
		float a,b;
		
		
		// Predicts where the shot crosses the keeper's z, treating the path as x changing linearly
		// with z at slope force.x / force.z: b = ball.x + a·(keeper.z − ball.z). Example: slope
		// 0.5, ball z 600, keeper z 650, both x 0 gives res 25, above 10, so a right dive (6).
		Vector3 auxPos = transform.position;
		float x1 = auxPos.z;
		float y2 = GlobalData.penaltyForce.z;
		// A shot with almost no z component cannot be projected, so the keeper stays in place.
		if (Mathf.Abs(y2) < 0.01f)
		{
			//blocket
			return 4;
		}
		
		a =  (GlobalData.penaltyForce.x / y2);
		
		auxPos = ball.transform.position;
		
		float aux1 = auxPos.x - (a * ball.transform.position.z);
		
		b = a*x1 + aux1;
		
		float res = b - transform.position.x;
		
		if (res < -10.0f  )
		{
			//jump left
			return 5;
		}
		else if (res > 10.0f)
		{
			//jump right
			return 6;
		}
		else if (getDistance() < speedRunning)
		{
			
			// If the ball is close and its lift is under 30, the keeper walks toward it instead of
			// standing.
			if (GlobalData.penaltyForce.y < 30.0f)
				return 0; //if speed lower than 30, so not jump, and walk
			else
				return 4;
		}
		else
		{
			return 4;
		}
	}
	
	void selectDecision(int result)
	{
		if (result == -1) result = getCorrectJump();
		if (result == 0)
		{
			//walk condition
			blocketTime = Time.realtimeSinceStartup + 0.5f;
			setDestination(ball.transform.position.x, ball.transform.position.z);
			setAction(2);
			speed = speedRunning;
			timeAtSpeed = 0.0f;
		}
		else if (result == 5)
		{
			setAction(result);
			speed = -1.0f * speedLateralSave;
			// A dive lasts 1.14 s, and the sideways slide covers its first 0.55 s.
			blocketTime = Time.realtimeSinceStartup + 1.14f;
			timeAtSpeed = Time.realtimeSinceStartup + 0.55f;
		}
		else if (result == 6)
		{
			setAction(result);
			speed = speedLateralSave;
			blocketTime = Time.realtimeSinceStartup + 1.14f;
			timeAtSpeed = Time.realtimeSinceStartup + 0.55f;
		}
		else
		{
			setAction(result);
			speed = 0.0f;
			blocketTime = Time.realtimeSinceStartup + 1.0f;
			timeAtSpeed = 0.0f;
		}
	}
	void Start () {
		initialPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (GlobalData.keeperControlled && !GlobalData.penaltyShoot)
		{
			arrow.transform.renderer.enabled = true;
		
			
		}
		else
		{
			arrow.transform.renderer.enabled = false;	
		}
		
		
		
		if (!GlobalData.penaltyShoot)
		{
			// Everything resets each frame with no shot. timeStart ends up 0.05 s after the last
			// such frame, which delays updatePosition until the shot has begun.
			blocketTime = 0.0f;
			speed = 0.0f;
			setAction(0);
			firstSelect = false;
			transform.position = initialPos;
			transform.LookAt(new Vector3(initialPos.x, transform.position.y ,initialPos.z - 10.0f));
			timeStart = Time.realtimeSinceStartup + 0.05f;
			return;
		}
		if ((GlobalData.penaltyShoot) && (timeStart == 0.0f))
		{
			timeStart = Time.realtimeSinceStartup + 0.1f;
		}
		
		if ((GlobalData.penaltyShoot) && (timeStart < Time.realtimeSinceStartup))
		{
			updatePosition();
		}
	}
}
