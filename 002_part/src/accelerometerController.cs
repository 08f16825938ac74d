/*
 * Turns device tilt into a two-axis aim for the native plugin and draws it as a pointer over a
 * ball icon. While forceBall is 0 it sends zero and arms a calibration. The first frame with
 * forceBall at 15 or more stores the current tilt as an offset, which later frames subtract on y
 * only. The tilt is then clamped, doubled into [-1, 1], smoothed and sent negated. Below 15 the
 * plugin gets zero and the HUD is hidden.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class accelerometerController : MonoBehaviour {
	[DllImport ("StrikerLogic")]
  	extern static private void setAccelerometer(float x, float y);
  	
  	private Texture2D ball;
  	private Rect ballRect;
  	private GUIStyle ballStyle;
  	
  	
  	private Texture2D pointer;
  	private Rect pointerRect;
  	private GUIStyle pointerStyle;
  	
  	private bool setOffset = true;
  	
  	private Vector2 accelDirOffset = new Vector2();
  	private Vector2 accelDir = new Vector2();
  	
  	private Vector2 accelDirLast = new Vector2(0.0f, 0.0f);
	// Use this for initialization
	void Start () {
		ballRect = new Rect(Screen.width - Screen.width*0.1f - 4*Screen.height*0.01f - Screen.width*0.1f*199.0f/136.0f, Screen.height * 0.01f + Screen.width*0.1f*189.0f/136.0f - Screen.width*0.1f, Screen.width*0.1f, Screen.width*0.1f);
		ball = (Texture2D)Resources.Load("strikerGui/strikerHUD/proporcions", typeof(Texture2D));
		ballStyle = new GUIStyle();
		ballStyle.normal.background = ball;
		
		
		pointerRect = new Rect(ballRect.xMin, ballRect.yMin, Screen.width*0.05f, Screen.width*0.05f);
		pointer = (Texture2D)Resources.Load("strikerGui/strikerHUD/pointer", typeof(Texture2D));
		pointerStyle = new GUIStyle();
		pointerStyle.normal.background = pointer;
		
		accelDir = new Vector2();
		accelDirOffset = new Vector2();
		accelDirLast = new Vector2(0.0f, 0.0f);
	}
	
	private Vector2 normalizeAccel(Vector2 orig)
	{
		// The argument's values are ignored. The axes are swapped and negated, with x taken from
		// the device's y tilt and y from its x tilt.
		orig.x = -Input.acceleration.y;
		orig.y = -Input.acceleration.x;
		return orig;
	}
	
	
	private Vector2 normalizeAccelOffset(Vector2 orig)
	{
		orig = normalizeAccel(orig);
		orig.y = orig.y - accelDirOffset.y;
		// Both axes are clamped to ±0.5 and then doubled, which gives ±1.
		if (orig.y < -0.5f) orig.y = -0.5f;
		if (orig.y > 0.5f) orig.y = 0.5f;
		if (orig.x < -0.5f) orig.x = -0.5f;
		if (orig.x > 0.5f) orig.x = 0.5f;
		
		orig.x = orig.x*2.0f;
		orig.y = orig.y*2.0f;
		
		// Changes under 0.1 keep the last value, to stop jitter. Example: last 0.40 and new 0.46
		// keep 0.40, while 0.52 is taken.
		if (Mathf.Abs(orig.x - accelDirLast.x) < 0.1f) orig.x = accelDirLast.x;
		if (Mathf.Abs(orig.y - accelDirLast.y) < 0.1f) orig.y = accelDirLast.y;
		accelDirLast.x = orig.x;
		accelDirLast.y = orig.y;
		return orig;
	}
	
	void OnGUI()
	{
		if (GlobalData.forceBall < 15) return;
		GUI.Label(ballRect, string.Empty, ballStyle);
		
		// The pointer is centred on the ball icon and moves up to half its size per unit of tilt.
		// x is subtracted, so the pointer moves against the sign of x.
		pointerRect.x = ballRect.x + ballRect.width*0.5f - pointerRect.width*0.5f - accelDir.x*ballRect.width*0.5f;
		pointerRect.y = ballRect.y + ballRect.height*0.5f - pointerRect.height*0.5f + accelDir.y*ballRect.height*0.5f;
		GUI.Label(pointerRect, string.Empty, pointerStyle);
		
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (GlobalData.forceBall == 0)
		{
			setAccelerometer(0.0f, 0.0f);
			setOffset = true;
			return;
		}
		
		if (GlobalData.forceBall < 15)
		{
			setAccelerometer(0.0f, 0.0f);
			return;
		}
		
		if (setOffset)
		{
			accelDirOffset = normalizeAccel(accelDirOffset);
			setOffset = false;
		}
		//set accelerometer;
		accelDir = normalizeAccelOffset(accelDir);
		setAccelerometer(-1.0f*accelDir.x, -1.0f*accelDir.y);
		
	}
}
