/*
 * A base Unity MonoBehaviour for menu screens that draws with immediate-mode GUI in a design space
 * 960 units wide, scaled to the real screen. Start runs loadSkin first, which fills shared static
 * state once: skin, font, textures, the scale factors xp and yp, and the shared header, corner and
 * nav objects. It then runs the CustomStart hook and starts iTween tweens that call back by method
 * name into alphaUpdate, headerUpdate, cornerUpdate and jumpSceneUpdate. Update handles the
 * Android back key and optional swipe scrolling that snaps to pages, and OnGUI draws the
 * background, CustomGUI, the title and the fade overlay. GUIObject and GUISelect read xp and yp,
 * so they must be built after loadSkin has run.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DefaultGUI : MonoBehaviour {
/// <summary>
/// All static fields are shared by every screen; default_skin being null is what tells loadSkin the
/// shared setup has not run yet.
/// </summary>
protected static GUISkin default_skin;
private static Texture textfondo;
private static Texture textoverlay;
protected static GUIObject botNext;
protected static GUIObject botPrev;
protected static GUIObject cornerTop;
protected static GUIObject cornerBottom;
protected static GUIObject headerBar;
protected Rect bgRect;
protected Rect fullRect;
protected static Rect fullWindowRect;
protected String title;
protected Boolean title_anim = false;
private float alpha;
/// <summary>
/// finalh is derived from the screen aspect, so xp and yp come out equal; e.g. 1280x720 gives
/// finalh 540 and xp = yp = 1.333 pixels per design unit.
/// </summary>
protected static float finalw = 960;
protected static float finalh = 480;
protected static float xp;
protected static float yp;
/// <summary>
/// diffTime is refreshed at the start of each OnGUI as real seconds since Start.
/// </summary>
protected float startTime;
protected float diffTime;
/// <summary>
/// Names which shared nav button buttonUpdate writes to ("prev" or "next"); it is empty when no
/// pulse is running.
/// </summary>
protected String anim_button_name = String.Empty;
protected Rect anim_button_rect;
protected Rect anim_button_init;
protected Rect anim_button_final;
/// <summary>
/// Scroll state is in pixels except scrollWidth, which is one page in design units;
/// scrollCurrentSelection is 0 or a negative page index.
/// </summary>
protected Boolean has_scrolling = false;
protected Boolean scrolling = false;
private float scrollStart;
protected float scrollOffset;
protected float scrollCurrent = 0;
protected int scrollCurrentSelection = 0;
protected float scrollWidth;
protected float scrollDest;
protected float scrollCount;
protected Rect scrollRect;
private float lastCw;
protected String back_button = "exit";
/// <summary>
/// jumpingScene keeps the full-screen overlay drawn at jumpSceneAlpha, both while fading in from
/// Start and while fading out to another scene.
/// </summary>
private Boolean jumpingScene = false;
private String jumpDestScene = String.Empty;
private float jumpSceneAlpha = 0;
protected Boolean has_bg = false;

/// <summary>
/// Reads args as key/value pairs for iTween; a trailing odd argument is dropped.
/// </summary>
private static Hash makeHash ( params object[] args ){
	Hash h = new Hash();
	for ( int i = 0; i + 1 < args.Length; i += 2 )
		h.Add(args[i], args[i + 1]);
	return h;
}

public static void  loadSkin (){
	if ( default_skin == null) {

		// Runs only on the first load, together with the rest of the shared setup.
		mobileIntegration.inicializar(GlobalData.getUrlCurrent(), GlobalData.isLite);

		float ratio = (Screen.width + 0.0f) / (Screen.height + 0.0f);
		finalw = 960;
		// Fixes the design width at 960 and gives the design height the screen's aspect ratio.
		finalh = finalw / ratio;

		xp = (Screen.width + 0.0f) / finalw;
		yp = (Screen.height + 0.0f) / finalh;
		
		default_skin = Resources.Load("newGUI/default") as GUISkin;

		// Picks the font asset by screen width in pixels; e.g. 800 wide falls in the second band.
		if (Screen.width <= 640)
			default_skin.font = Resources.Load("newGUI/font640") as Font;
		else if (Screen.width <= 900)
			default_skin.font = Resources.Load("newGUI/font800") as Font;
		else if (Screen.width <= 1024)
			default_skin.font = Resources.Load("newGUI/font1024") as Font;
		else
			default_skin.font = Resources.Load("newGUI/font1280") as Font;

		if ( esAS() )
			textfondo = Resources.Load("newGUI/fondo_strikersoccer_blanco02") as Texture;
		else
			textfondo = Resources.Load("newGUI/fondo_strikersoccer_blanco02") as Texture;
		textoverlay = Resources.Load("newGUI/overlay") as Texture;

		// Set only on first load, like the other shared values.
		fullWindowRect = new Rect(0, 0, Screen.width, Screen.height);

		// The nav buttons sit 15 and 17 design units in from the lower-left and lower-right
		// corners.
		botPrev = new GUIObject(String.Empty, TextAnchor.LowerLeft, 15, 17, default_skin.GetStyle("backbutton"));
		botNext = new GUIObject(String.Empty, TextAnchor.LowerRight, 15, 17, default_skin.GetStyle("nextbutton"));

		cornerTop = new GUIObject("newGUI/corner_top", TextAnchor.UpperLeft, 0, 0, null);
		cornerBottom = new GUIObject("newGUI/corner_bot", TextAnchor.LowerRight, 0, 0, null);

		headerBar = new GUIObject ( String.Empty, TextAnchor.UpperLeft, 0, 12, default_skin.GetStyle("header"));

	}
	// Runs on every call, so each new screen puts both nav buttons back at rest even if a pulse
	// animation left them changed.
	botPrev.rect = getRectText(botPrev.tx, TextAnchor.LowerLeft, 15, 17);
	botNext.rect = getRectText(botNext.tx, TextAnchor.LowerRight, 15, 17);
}
		
public static Boolean  esAS (){
	Boolean ret = false;
	return ret;
}

public virtual void  showBG (){
		GUI.DrawTexture(fullRect, textfondo);
}

public virtual void  headerUpdate ( float size  ){
	headerBar.animAlpha(size);
	headerBar.animAppearLeft(size);
}

public virtual void  cornerUpdate (float size ){
	cornerTop.animAppearLeft(size);
	cornerBottom.animAppearRight(size);
}

public virtual void  alphaUpdate (float size ){
	alpha = size;
}

/// <summary>
/// Fades the overlay from 0 to 1 over 0.25 s, then jumpSceneComplete loads dest.
/// </summary>
public virtual void  jumpScene ( String dest  ){
	jumpDestScene = dest;
	jumpingScene = true;
	iTween.ValueTo ( gameObject, makeHash( "from", 0.0f, "to", 1.0f, "onupdate", "jumpSceneUpdate", "oncomplete", "jumpSceneComplete", "time", 0.25f, "easetype", "easeOutQuad"));
}

public virtual void  jumpSceneUpdate ( float size  ){
	jumpSceneAlpha = size;
}

/// <summary>
/// An empty destination means the opening fade-out from Start has finished, so the overlay stops
/// drawing.
/// </summary>
public virtual void  jumpSceneComplete (){
	if ( jumpDestScene != String.Empty)
		Application.LoadLevel ( jumpDestScene);
	else
		jumpingScene = false;
}

/// <summary>
/// The skin must load before the background maths below, which reads textfondo.
/// </summary>
public virtual void  Start (){
	
	Application.targetFrameRate = 30;

	mobileIntegration.trackPageView(Application.loadedLevelName);

	scrollRect = new Rect(0,0,Screen.width,Screen.height);
	loadSkin();

	// Scales the background to full screen width, keeping its aspect. With screen height 720 and h
	// 600, o is 60: bgRect spans y 60–660 and fullRect spans y 120–720, so fullRect ends on the
	// bottom edge.
	float w = Screen.width;
	float h = w * textfondo.height / textfondo.width;
	float o = (Screen.height-h) / 2;
	bgRect = new Rect( 0, o, w, h);
	fullRect = new Rect(0, 2 * o , w, h);
	// Reset before CustomStart, so a subclass turns on the header and corner slide-in by setting
	// it there.
	title_anim = false;
	CustomStart();
	if ( title_anim ) {
		iTween.ValueTo ( gameObject, makeHash( "from", 0.0f, "to", 1.0f, "onupdate", "headerUpdate", "time", 1, "easetype", "easeInQuint"));
		iTween.ValueTo ( gameObject, makeHash( "from", 0.0f, "to", 1.0f, "onupdate", "cornerUpdate", "time", 0.5f, "easetype", "easeInQuint"));
	}
	iTween.ValueTo ( gameObject, makeHash( "from", 0.0f, "to", 1.0f, "onupdate", "alphaUpdate", "time", 1, "easetype", "easeOutCubic"));
	// Starts fully covered and fades out; jumpDestScene is still empty, so the completion callback
	// only clears jumpingScene.
	jumpingScene = true;
	jumpSceneAlpha = 1;

	iTween.ValueTo ( gameObject, makeHash( "from", 1.0f, "to", 0.0f, "onupdate", "jumpSceneUpdate", "oncomplete", "jumpSceneComplete", "time", 0.25f, "easetype", "easeOutQuad"));

	mobileIntegration.hideAd();

	startTime = Time.realtimeSinceStartup;
}

public virtual void  goBack (){

}

public virtual void  Update (){
	// On Android the Escape key code is the hardware back key, routed to the overridable goBack.
	if (Application.platform == RuntimePlatform.Android) {
		if (Input.GetKeyUp(KeyCode.Escape)) 
			goBack();
	}
	if (has_scrolling){
		// scrollRect covers the whole screen, and only the horizontal drag distance is used.
		if (Input.GetMouseButtonDown(0) && scrollRect.Contains( Input.mousePosition )){
			scrolling = true;
			scrollStart = Input.mousePosition.x;
		}
		if (scrolling){
			if (Input.GetMouseButton(0)){
				scrollCurrent = Input.mousePosition.x - scrollStart;
			}else{
				scrolling = false;
				scrollOffset += scrollCurrent;
				scrollCurrent = 0;
				// Snaps to the nearest page and clamps it to [-(scrollCount-1), 0]. With
				// scrollWidth 300, xp 1.333 and offset -650: -650/400 rounds to -2, which holds
				// when scrollCount is 3, so scrollDest becomes -800.
				float cw = Mathf.Round(scrollOffset / ( scrollWidth * xp)); 
				if ( cw > 0 ) cw = 0;
				if ( cw < -(scrollCount-1) ) cw = -(scrollCount-1);
				lastCw = cw;
				scrollCurrentSelection = (int)cw;
				scrollDest = cw * ( scrollWidth * xp);
			}
		}else{
			// Each frame moves deltaTime*5 of the remaining gap and stops within 1 pixel; at 30
			// fps that is about one sixth of the gap per frame.
			if ( Mathf.Abs (scrollDest - scrollOffset) > 1 )
				scrollOffset += Time.deltaTime * 50 * ((scrollDest - scrollOffset) / 10);
		}
	}
	CustomUpdate();
}

/// <summary>
/// Shifts all later GUI drawing so page 0 is centred when the offset is zero. Calls must be paired
/// with endScroll, which restores the identity matrix.
/// </summary>
public virtual void  startScroll (){
	Vector3 pos = new Vector3 (scrollOffset+scrollCurrent+Screen.width/2-scrollWidth*xp/2, 0, 0);
	GUI.matrix = Matrix4x4.TRS (pos, Quaternion.identity, Vector3.one);
}

public virtual void  endScroll (){
	GUI.matrix = Matrix4x4.identity;
}

/// <summary>
/// Object alpha replaces GUI alpha before the background and CustomGUI, and is set again afterwards
/// because CustomGUI may change GUI.color. The title draws fully opaque, and the overlay comes last
/// so it covers everything.
/// </summary>
public virtual void  OnGUI (){

	diffTime = Time.realtimeSinceStartup - startTime;
	GUI.skin = default_skin;
	Color savedColor;
	savedColor = GUI.color;
	savedColor.a = alpha;
	GUI.color = savedColor;	
	if ( has_bg ) {
		showBG();
		cornerTop.draw();
		cornerBottom.draw();
	}
	CustomGUI();
	savedColor = GUI.color;
	savedColor.a = alpha;
	GUI.color = savedColor;		
	if (title != null ) {
		savedColor = GUI.color;
		savedColor.a = 1;
		GUI.color = savedColor;
		headerBar.draw(title);
	}
	if ( jumpingScene ) {
		savedColor = GUI.color;
		savedColor.a = jumpSceneAlpha;
		GUI.color = savedColor;
		GUI.DrawTexture( fullWindowRect, textoverlay, ScaleMode.StretchToFill);
		// The loading text fades in over the upper half of the overlay fade; at overlay alpha 0.75
		// the text alpha is 0.5.
		if ( jumpSceneAlpha >0.5f ){
			savedColor = GUI.color;
			savedColor.a = (jumpSceneAlpha - 0.5f) * 2;
			GUI.color = savedColor;
			GUI.Label ( fullWindowRect, "Loading...", "centeredlabel");
		}
	}
}


public virtual void  CustomStart (){}
public virtual void  CustomUpdate (){}
public virtual void  CustomGUI (){}

/// <summary>
/// The texture only sets the size; a null texture gets a default of 350x40 design units.
/// </summary>
public static Rect getRectText ( Texture tex, TextAnchor anchor){
	return getRectText ( tex, anchor, 0, 0);
}

public static Rect getRectText ( Texture tex, TextAnchor anchor, float offsetx, float offsety ){
	float w = 0;
	float h = 0;
	if ( tex == null ) {
		w = 350 * xp;
		h = 40 * yp;
	}else{
		w = tex.width * xp;
		h = tex.height * yp;
	}
	return 	getRectSize(anchor, offsetx, offsety,w,h);
}

/// <summary>
/// Offsets are in design units and scaled by xp and yp. Centre anchors move offsetx from the
/// centre; Lower and Right anchors measure the offset inward from the bottom or right edge.
/// </summary>
public static Rect getRectSize ( TextAnchor anchor, float offsetx, float offsety, float w, float h ){
	Rect ret = new Rect();
	float rx = 0;
	float ry = 0;
	switch ( anchor){
		case TextAnchor.LowerCenter:
			// w and h arrive already in pixels; only the offsets are scaled. E.g. LowerRight with
			// offsets 15,17 at xp 1.333 on 1280x720 gives rx = 1280 - w - 20 and ry = 720 - h -
			// 22.67.
			rx = (Screen.width / 2 - w / 2 + offsetx * xp);
			ry = (Screen.height - h - offsety * yp);
			break;
		case TextAnchor.LowerLeft:
			rx = (offsetx * xp);
			ry = (Screen.height - h - offsety * yp);
			break;
		case TextAnchor.LowerRight:
			rx = (Screen.width - w - offsetx * xp);
			ry = (Screen.height - h - offsety * yp);
			break;
		case TextAnchor.MiddleCenter:
			rx = (Screen.width / 2 - w / 2 + offsetx * xp);
			ry = (Screen.height / 2 - h / 2 + offsety * yp);
			break;
		case TextAnchor.MiddleLeft:
			rx = (offsetx * xp);
			ry = (Screen.height / 2 - h / 2 + offsety * yp);
			break;
		case TextAnchor.MiddleRight:
			rx = (Screen.width - w - offsetx * xp);
			ry = (Screen.height / 2 - h / 2 + offsety * yp);
			break;
		case TextAnchor.UpperCenter:
			rx = (Screen.width / 2 - w / 2 + offsetx * xp);
			ry = (offsety * yp);
			break;
		case TextAnchor.UpperLeft:
			rx = (offsetx * xp);
			ry = (offsety * yp);
			break;
		case TextAnchor.UpperRight:
			rx = (Screen.width - w - offsetx * xp);
			ry = (offsety * yp);
			break;
	}
	ret = new Rect(rx, ry, w, h);
	return ret;
}

/// <summary>
/// The iTween callback that receives the tweened Rect; it moves a shared nav button only when its
/// name matches.
/// </summary>
public virtual void  buttonUpdate ( Rect r  ){
	anim_button_rect = r;
	if ( anim_button_name == "prev")
		botPrev.rect = r;
	else if ( anim_button_name == "next")
		botNext.rect = r;
}

/// <summary>
/// Grows the rect by 15 design units on every side over 0.1 s, then buttonFase2 shrinks it back and
/// buttonComplete clears the name. At xp 1, a 100x50 rect becomes 130x80 and moves up-left by 15.
/// </summary>
public virtual void  fireButtonAnim ( String bname, Rect initrect  ){
	anim_button_name = bname;
	anim_button_rect = initrect;
	anim_button_init = initrect;
	float inc = 15;
	anim_button_final = new Rect ( initrect.xMin - inc * xp, initrect.yMin - inc  * yp, initrect.width + 2 * inc  * xp, initrect.height + 2 * inc  * yp);

	iTween.ValueTo ( gameObject, makeHash( "from", anim_button_init, "to", anim_button_final, "onupdate", "buttonUpdate", "oncomplete", "buttonFase2", "time", 0.1f, "easetype", "easeInQuad"));
}

public virtual void  buttonFase2 (){
	iTween.ValueTo ( gameObject, makeHash( "from", anim_button_final, "to", anim_button_init, "onupdate", "buttonUpdate", "oncomplete", "buttonComplete", "time", 0.1f, "easetype", "easeOutQuad"));
}

public virtual void  buttonComplete (){
	anim_button_name = String.Empty;
}

public virtual void  Main (){}

public virtual void  startAnimUpdate ( float size ){}
public virtual void  startAnimUpdate2 ( float size ){}
public virtual System.Collections.IEnumerator  downloadTexture (){ yield break; }
public virtual void  DoMyWindow ( int wid ){}
public virtual void  drawText ( float x, float y, float w, float h, String t, Color c, TextAnchor a ){}
public virtual void  saveState (){}

/// <summary>
/// Reads DefaultGUI.xp and yp, so instances built before loadSkin get zero-sized rects.
/// </summary>
[Serializable]
public class GUIObject {
	public Texture tx;
	public Texture tx2;
	public Rect rect;
	public GUIStyle st;
	public int state = 1;
	public String label;
	public Rect rect_shrink = new Rect(0, 0, 0, 0);
	public float offx;
	public float offy;
	public float alpha = 1;
	private Rect renderRect;

   	/// <summary>
   	/// width and height are in design units and scaled here; getRectSize scales the offsets itself.
   	/// renderRect takes the pixel size of the loaded texture.
   	/// </summary>
   	public GUIObject (TextAnchor anchor, float offsetx, float offsety, float width, float height, bool big) {
   		st = new GUIStyle();
		rect = DefaultGUI.getRectSize(anchor, offsetx, offsety, width * DefaultGUI.xp, height * DefaultGUI.yp);
		offx = offsetx;
		offy = offsety;
		if ( big )
			tx = Resources.Load("newGUI/renderTextBig") as Texture;
		else
			tx = Resources.Load("newGUI/renderText") as Texture;
		renderRect = new Rect ( 0, 0, tx.width, tx.height);
	}

    public GUIObject ( String tname, TextAnchor anchor, float offsetx, float offsety) : this(tname, anchor, offsetx, offsety, null) {}

    /// <summary>
    /// With no style, tname is a resource path: its texture becomes the style background and the
    /// label is cleared. With a style, tname stays as the label and the texture is taken from the
    /// style. The rect comes from the texture size, or 350x40 if it is null.
    /// </summary>
    public GUIObject ( String tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style) {
    	label = tname;
    	if ( style == null ) {
			tx = Resources.Load(tname) as Texture;
			label = String.Empty;
			st = new GUIStyle();
			st.normal.background = tx as Texture2D;
		}else{
			st = style;
			tx = style.normal.background;
			
		}
		rect = DefaultGUI.getRectText(tx, anchor, offsetx, offsety);
		offx = offsetx;
		offy = offsety;
		// The sound button swaps in a fixed texture for all four states, but its rect keeps the
		// size worked out from the earlier texture.
		if ( st.name == "soundbutton") {
			tx = Resources.Load("newGUI/boton_sound") as Texture;
			st.normal.background = tx as Texture2D;
			st.hover.background = tx as Texture2D;
			st.active.background = tx as Texture2D;
			st.focused.background = tx as Texture2D;
		}
	}

	/// <summary>
	/// Loads the alternate texture for setTexture and takes tx again from the style's normal
	/// background.
	/// </summary>
	public virtual void loadTexture2 ( String tname ){
		tx2 = Resources.Load(tname) as Texture;
		tx = st.normal.background;
	}

	/// <summary>
	/// 1 selects the primary texture and any other value selects tx2, applied to all four style
	/// states.
	/// </summary>
	public virtual void setTexture ( int i ){
		if ( i == 1 ) {
			st.normal.background = tx as Texture2D;
			st.hover.background = tx as Texture2D;
			st.active.background = tx as Texture2D;
			st.focused.background = tx as Texture2D;
		}else{
			st.normal.background = tx2 as Texture2D;
			st.hover.background = tx2 as Texture2D;
			st.active.background = tx2 as Texture2D;
			st.focused.background = tx2 as Texture2D;
		}
		state = i;
	}

	/// <summary>
	/// Every draw and button method replaces the GUI alpha with this object's alpha, not
	/// multiplying it, and restores the caller's alpha afterwards.
	/// </summary>
	public virtual void draw (){
		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		GUI.DrawTexture(rect, tx, ScaleMode.ScaleToFit);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
	}
	
	/// <summary>
	/// Insets left and top by marg and scales by the width ratio to keep the aspect; 200x100 with
	/// marg 10 at xp 1 becomes 180x90 at +10,+10.
	/// </summary>
	public virtual void drawShrink ( float marg ){
		float ratio = (rect.width - 2 * marg  * DefaultGUI.xp)/rect.width;
		rect_shrink.xMin = rect.xMin + marg * DefaultGUI.xp;
		rect_shrink.yMin = rect.yMin + marg * DefaultGUI.yp;
		rect_shrink.width = rect.width * ratio;
		rect_shrink.height = rect.height * ratio;
		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		GUI.DrawTexture(rect_shrink, tx);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
	}
	
	public virtual void drawlabel (){
		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		GUI.Label(rect, label, st);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
	}

	/// <summary>
	/// Puts tx back as the normal background on every call, then draws the text over it; OnGUI uses
	/// this for the title header.
	/// </summary>
	public virtual void draw (String tit){
		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		st.normal.background = tx as Texture2D;
		GUI.Label(rect, tit, st);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
	}

	public virtual Boolean button (){
		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		Boolean ret = GUI.Button(rect, label, st);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
		return ret;		
	}

	/// <summary>
	/// Unlike drawShrink, this takes a fixed inset from every side rather than scaling by a ratio.
	/// </summary>
	public virtual Boolean buttonShrink(float marg){
		rect_shrink.width = rect.width - 2 * marg * DefaultGUI.xp;
		rect_shrink.height = rect.height - 2 * marg * DefaultGUI.xp;
		rect_shrink.x = rect.xMin + marg * DefaultGUI.xp;
		rect_shrink.y = rect.yMin + marg * DefaultGUI.xp;

		float origa = GUI.color.a;
		Color savedColor;
		savedColor = GUI.color;
		savedColor.a = alpha;
		GUI.color = savedColor;	
		Boolean ret = GUI.Button(rect_shrink, label, st);
		savedColor = GUI.color;
		savedColor.a = origa;
		GUI.color = savedColor;	
		return ret;
	}

	/// <summary>
	/// Width stays tx.width*xp; at size 0 the right edge sits at the offset, just off the left, and
	/// at size 1 the left edge reaches it.
	/// </summary>
	public virtual void animAppearLeft ( float size){
		rect.xMin = (-1 + size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
		rect.xMax = (0 + size) * tx.width * DefaultGUI.xp + offx * DefaultGUI.xp;
	}

	/// <summary>
	/// At size 0 xMin is Screen.width - offx*xp, just off the right; at size 1 the right edge rests
	/// offx*xp from the screen edge.
	/// </summary>
	public virtual void animAppearRight ( float size){
		rect.xMin = Screen.width - size * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
		rect.xMax = Screen.width + (1 - size) * tx.width * DefaultGUI.xp - offx * DefaultGUI.xp;
	}

	public virtual void animAppearTop ( float size){
		rect.yMin = (-1 + size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
		rect.yMax = (0 + size) * tx.height * DefaultGUI.yp + offy * DefaultGUI.yp;
	}

	public virtual void animAppearBottom ( float size){
		rect.yMin = Screen.height - size * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
		rect.yMax = Screen.height + (1 - size) * tx.height * DefaultGUI.yp - offy * DefaultGUI.yp;
	}

	/// <summary>
	/// Centres the texture-sized rect on (x, y) in pixels.
	/// </summary>
	public virtual void moveTo ( float x, float y){
		rect.xMin = x - tx.width / 2 * DefaultGUI.xp;
		rect.xMax = rect.xMin + tx.width * DefaultGUI.xp;
		rect.yMin = y - tx.height / 2 * DefaultGUI.yp;
		rect.yMax = rect.yMin + tx.height * DefaultGUI.yp;
	}
	
	/// <summary>
	/// Places the texture-sized rect with its top-left corner at (x, y).
	/// </summary>
	public virtual void moveToTop ( float x, float y){
		rect.xMin = x;
		rect.xMax = rect.xMin + tx.width * DefaultGUI.xp;
		rect.yMin = y;
		rect.yMax = rect.yMin + tx.height * DefaultGUI.yp;
	}

	public virtual void animAlpha ( float size){
		alpha = size;
	}
}

/// <summary>
/// A text label followed by a value that prev and next buttons cycle through the values array.
/// </summary>
[Serializable]
public class GUISelect {
	public GUIObject bprev;
	public GUIObject bnext;
	public String[] values;
	public int selectval;
	public String label;
	public Rect rlabel;
	public Rect rval;
	public GUIStyle st;
	public GUISelect ( Rect r, String[] vals, int initsel, String lab ){
		values = vals;
		selectval = initsel;
		label = lab;
		// Clamps the starting index into the array range.
		if ( selectval < 0 ) selectval = 0;
		if ( selectval >= values.Length ) selectval = values.Length - 1;
		bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.UpperLeft, 0, 0, null);
		bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.UpperLeft, 0, 0, null);
		// Width left after both buttons is split 55% label, 10% gap, 35% value; row width 400 with
		// 40-wide buttons leaves 320, giving 176, 32 and 112.
		float w = r.width - bprev.rect.width - bnext.rect.width;
		rlabel = new Rect(r.xMin, r.yMin,w * 0.55f, bnext.rect.height);
		bprev.moveToTop( rlabel.xMax + (w * 0.1f), rlabel.yMin);
		rval = new Rect(bprev.rect.xMax, r.yMin, w * 0.35f, bnext.rect.height);
		bnext.moveToTop( rval.xMax, rval.yMin);
		st = new GUIStyle();
		st.normal.textColor = Color.black;
	}

	/// <summary>
	/// Call once per OnGUI pass; the index wraps in both directions and the current value comes
	/// back every frame.
	/// </summary>
	public virtual int draw () {
		st.alignment = TextAnchor.MiddleRight;
		GUI.Label ( rlabel, label, st);
		if ( bprev.button()) {
			selectval--;
			if ( selectval < 0 ) selectval = selectval = values.Length - 1;
		}
		st.alignment = TextAnchor.MiddleCenter;
		GUI.Label ( rval, values[selectval], st);
		if ( bnext.button()) {
			selectval++;
			if ( selectval >= values.Length ) selectval = 0;
		}		
		return selectval;
	}
}
}
