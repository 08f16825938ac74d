/*
 * Runs a penalty shootout from mouse swipes and hands the shot to other scripts through
 * GlobalData. A press starts a swipe and the release ends it. On the player's turn the swipe
 * becomes the shot force. On the keeper's turn it becomes a keeper dive choice, with a random
 * shot. The state field moves from 0 (idle) to 1 (swipe held) to 2 (shot taken), and reset brings
 * it back to 0, records the result, swaps turns and checks whether a winner exists. Once a winner
 * is set, Update shows the win or lose texture for 1.2 seconds and then ends the match.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	
	//increase to make it harder!
	private const int forceMax = 240;
	private const int forceMin = 86;
	/// <summary>
	/// 45 degrees in radians, about 0.785; the upper limit for the shot's lift angle.
	/// </summary>
	private const float maxAngle = 45.0f*Mathf.PI /180.0f;
	//control attributes
	private int count; //num frames
	private int state; //o not ini, 1 initializing, 2 end and processing shoot
	private float initTime;
	private Vector3 initPoint = Vector3.zero;
	private float endTime;
	private Vector3 endPoint = Vector3.zero;
	
	private int teamTorn; //0 player torn, 1 keeper torn
	
	private personalizer gkTunning;
	private float maxTime;
	private float goalTime;
	public GameObject goal;
	public Texture2D you_win;
	public Texture2D you_lose;
	
	private float timerEnd;
	
	
	
	void OnApplicationPause()
	{
		GlobalData.pauseState = true;
	}
	// Use this for initialization
	void Start () {
	
		mobileIntegration.trackPageView(Application.loadedLevelName);
		mobileIntegration.showAd();
		
		Application.targetFrameRate = 40;
		gkTunning = GameObject.Find("gk").GetComponent<personalizer>();
		

		GlobalData.resetPenaltyStats();
		timerEnd = 0.0f;
	}
	
	
	// Update is called once per frame
	void Update () {
		
		mobileIntegration.autoHideAd(15.0f);
		
		// A winner was found and its 1.2 second display is over.
		if ((timerEnd != 0.0f)  && (timerEnd < Time.realtimeSinceStartup))
		{
			GlobalData.EndMatch();
			return;
		}
		
		// While the result display is pending, nothing else runs, so no new swipe can start.
		if (timerEnd > Time.realtimeSinceStartup) return;
		
		// goalTime is 0 between goals, so this also keeps the goal banner hidden until a goal sets
		// a later time.
		if (goalTime < Time.realtimeSinceStartup)
		{
			goal.transform.renderer.enabled = false;
		}
		// The goalTime == 0 guard starts the animation only once per goal; reset clears goalTime
		// for the next kick.
		if ((GlobalData.penaltyGoal) && (goalTime == 0.0f) )
		{
			goalTime = Time.realtimeSinceStartup + 1.2f;
			goal.transform.renderer.enabled = true;
			goal.animation.Stop();
			goal.animation.Play();
		}
		
		if (GlobalData.pauseState)
		{
			return;
		}
		
		if (Input.GetKey(KeyCode.Escape))
		{
			GlobalData.pauseState = true;
		}
		
		if ((Input.GetMouseButtonDown(0)) && (state == 0))
		{
			state = 1;
			initPoint = Input.mousePosition;
			// Presses in the top-right fifth of the screen do not start a swipe (mouse y counts up
			// from the bottom). Example: on 800x480 that is x > 640 and y > 384.
			if ((initPoint.x > Screen.width*0.8f) && (initPoint.y > Screen.height*0.8f))
			{
				state = 0;
				return;
			}
			initTime = Time.realtimeSinceStartup;
			print("screen width: " + Screen.width + " height: " + Screen.height);
			print ("initPoint: " + initPoint);
		}
		
		if ((Input.GetMouseButtonUp(0)) && (state == 1) )
		{
			state = 2;
			endPoint = Input.mousePosition;
			endTime = Time.realtimeSinceStartup;
			print ("endPoint: " + endPoint);
			
			// teamTorn 0 means the player shoots by swipe; 1 means the swipe steers the keeper and
			// the shot is random.
			if (teamTorn == 0)
				setVectorAndForce();
			else
				setVectorForceAndKeeperDir();
			
			GlobalData.penaltyShoot = true;
			// After 5 seconds the turn resets by itself if the ball has been flagged as goal or
			// out; a new click resets it sooner.
			maxTime = Time.realtimeSinceStartup + 5.0f;
		}
		
		if ((state==2) && (maxTime < Time.realtimeSinceStartup) )
		{
			if ((GlobalData.penaltyOut) ||  (GlobalData.penaltyGoal) ) reset();
		}
		
		if ((Input.GetMouseButtonDown(0)) && (state == 2))
		{
			if ((GlobalData.penaltyOut) ||  (GlobalData.penaltyGoal) ) reset();
		}
	}
	
	void reset()
	{
		// Runs before teamTorn flips, so the status is recorded for the turn just played.
		GlobalData.updatePenaltyStatus(teamTorn);
		
			GlobalData.penaltyForce = Vector3.zero;
			GlobalData.penaltyShoot = false;
			state = 0;
			GlobalData.penaltyGoal = false;
			GlobalData.penaltyOut = false;
			teamTorn = (teamTorn+1) % 2;
			GlobalData.keeperControlled = (teamTorn == 1);
			
			// -1 makes GateKeeperAI compute its own dive from the shot line instead of using a
			// swiped choice.
			GlobalData.keeperDecision = -1;
			
			gkTunning.keeperChangeTexture(teamTorn);
			goalTime = 0.0f;
			
			// -1 means the shootout is still undecided. 0 shows you_win and any other value shows
			// you_lose. The winner is stored 1-based.
			int penaltyResult = GlobalData.checkPenaltyResult();
			if (penaltyResult != -1)
			{
				GlobalData.penalty_winner = penaltyResult+1;
					
				timerEnd = Time.realtimeSinceStartup + 1.2f;
				goal.transform.renderer.enabled = true;
				if (penaltyResult == 0)
				{
					
					goal.transform.renderer.material.mainTexture = you_win;
				}
				else
				{
					goal.transform.renderer.material.mainTexture = you_lose;
				}
						goal.animation.Stop();
						goal.animation.Play();
				
				
			}
	}
	
	void setVectorForceAndKeeperDir()
	{
		float xSelect =  endPoint.x - initPoint.x;
		
		// The codes match GateKeeperAI's actions: 5 left dive, 6 right dive, 4 stay in place, 0
		// walk toward the ball. Swipes that move more than 20 px sideways win over upward ones, so
		// a diagonal swipe still dives.
		GlobalData.keeperDecision = 0;
		if (xSelect < -20.0f)
		{	
			GlobalData.keeperDecision = 5;
		}
		else if (xSelect > 20.0f)
		{
			GlobalData.keeperDecision = 6;
		}
		else if (endPoint.y - initPoint.y > 20.0f)
		{
			GlobalData.keeperDecision = 4;
		}
		
		//random values
		//1deg steps
		
		float angle = ((int)(UnityEngine.Random.value*100))%45  * Mathf.PI /180.0f;
		// The random whole number from 0 to 99, taken modulo 45, gives 0 to 44 degrees. Angles
		// below PI/32 (about 5.6 degrees) snap to 0. Example: value 0.5 gives 50 % 45 = 5 degrees,
		// which is flat.
		if (angle < Mathf.PI/32.0f) angle = 0.0f;
		
		Vector3 result = Vector3.zero;
		// Sideways aim is random in [-0.5, 0.5) against a forward z of 1 before normalizing, and
		// the strength is 180 to 240.
		result.x = UnityEngine.Random.value - 0.5f;
		result.z = 1.0f;
		if (angle != 0.0f)
		{
			result.y = result.z*Mathf.Tan(angle);
		}
		else
		{
			result.y = 0.0f;
		}
		result.Normalize();
		
		
		float force = UnityEngine.Random.value*60.0f  + 180.0f;
		GlobalData.penaltyForce = result*force;
	}
	
	/// <summary>
	/// Force is forceMax / max(duration + 0.5, 1), floored at forceMin. Examples: 0.3 s gives 240,
	/// 1.5 s gives 120, 3 s gives 68.6 and is raised to 86. Any swipe under 0.5 s gets full force.
	/// </summary>
	void setVectorAndForce()
	{
		//first do force, we are going to establish a limit time of 8seconds(so, maximum force)
		//before that 1/x 
		float force = max ( forceMax / max(endTime-initTime+0.5f,1.0f) , forceMin);
		print("force " + force);
		//now direction up
		float angle = 0.0f;
		// Lift exists only if the release is in the upper half of the screen. It rises linearly
		// from 0 at mid-height to maxAngle at the top. Example: height 480 and release y 360 give
		// 0.5 × 45 = 22.5 degrees.
		if (endPoint.y > Screen.height/2)
		{
			angle = min(maxAngle,  (maxAngle*(endPoint.y*2.0f - Screen.height) / Screen.height)  );
			if (angle < Mathf.PI/32.0f) angle = 0.0f;
			print("angle: " + angle);
			print ("angle degree: " + angle*180.0f/Mathf.PI);
		}
		//and right
		
		//0.5 equivalent to  angle = 90degrees; that needs to put in relation of y = 1 (y is setted always to one )
		//we need, THEN, to normalize. 
		//we have no screen angle, (codification decision as we had spherical py( (x,y)) and cartesian we prefer the last one)
		
		Vector3 result = Vector3.zero;
		
		// x and z are the swipe's reach as fractions of the screen, and y is scaled from z by
		// tan(angle). Normalize keeps only the direction, and the force sets the length. A
		// downward swipe makes z, and so y, negative.
		result.x = (float)(endPoint.x - initPoint.x)  / (float)Screen.width  ;
		result.z = (float)(endPoint.y - initPoint.y) / (float)Screen.height;
		if (angle != 0.0f)
		{
			result.y = result.z*Mathf.Tan(angle);
		}
		else
		{
			result.y = 0.0f;
		}
		
		print ("result " + result);
		result.Normalize();
		print ("normal result " + result + " magnitude: " + result.magnitude);
		GlobalData.penaltyForce = result*force;
		print ("penaltyForce " + GlobalData.penaltyForce);
	}
	
	/// <summary>
	/// If the two values are equal, both helpers return b.
	/// </summary>
	float max(float a, float b)
	{
		if (a > b)
			return a;
		else
			return b;
	}
	
	float min(float a, float b)
	{
		if (a < b)
			return a;
		else
			return b;
	}
	
}
