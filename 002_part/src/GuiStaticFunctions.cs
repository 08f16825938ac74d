/*
 * Draws a text label whose font size follows fs and the screen width, relative to an 800-pixel
 * design. The rectangle is divided by the scale and the GUI matrix multiplies it back, so the
 * label's position stays in screen pixels while only the text scales. Example: fs 120 on a
 * 1600-wide screen gives a scale of 2.
 */
using UnityEngine;

public class GuiStaticFunctions : MonoBehaviour {

	public static TextAnchor default_anchor = TextAnchor.MiddleCenter;

	public static GUIStyle textstyle = new GUIStyle();
	public static Color shadowColor = new Color(0.1f, 0.1f, 0.1f, 0.7f);
	public static Font font = (Font)Resources.Load("newGUI/fontATope");

	public static Rect r = new Rect(0, 0, 10, 10);

	public static void showLabel(float x, float y, float w, float h, float fs, string text, bool color)
	{

		textstyle.font = font;
		textstyle.normal.textColor = Color.white;
		textstyle.alignment = default_anchor;
		textstyle.wordWrap = true; //this is very handy too!
				
		//get rect from original sizes
		float scaler = fs/120.0f* ((float)Screen.width/(float)800.0f);
		r.x = x  / scaler;
		r.y = y / scaler;
		r.width = w / scaler;
		r.height = h / scaler;
		
		Matrix4x4 orig = GUI.matrix;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,  Vector3.one*scaler);
		if(color)
		{
			// If color is true the text is black; otherwise it is white.
			textstyle.normal.textColor = Color.black;
		}
		else
		{
			textstyle.normal.textColor = Color.white;
		}
		GUI.Label(r, text,textstyle);
		GUI.matrix = orig;
		
		// Puts the shared anchor back after each call, so a caller's change to it affects only one
		// label.
		default_anchor = TextAnchor.MiddleCenter;
	}


}
