/*
 * Credits screen: a box holding a fixed text, with a back button that returns to the main menu and
 * sets the state back to Main.
 */
using UnityEngine;

/// <summary>
/// Credits screen, opened from the main menu; back returns to it.
/// </summary>
[System.Serializable]
public class Credits : DefaultGUI {

	public GUIObject box;
	public Rect rtext;

	public override void CustomStart() {
		title = "Credits";
		has_bg = true;
		title_anim = true;
		box = new GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0);
		// The text sits 40 units inside each edge of the box, scaled by xp and yp, so its width is
		// the box width minus 80*xp.
		rtext = new Rect(box.rect.xMin + 40*xp, box.rect.yMin + 40*yp, box.rect.width - 80*xp, box.rect.height - 80*yp);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "startAnimUpdate", "time", 1, "easetype", "easeOutCubic"));
		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size) {
		box.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}

	public override void CustomGUI() {
		box.draw();
		GUI.Label(rtext, "Programming, art and music: the game's studio\n\nThanks for playing!", "centeredlabel");
		if (botPrev.button()) goBack();
	}

	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state = GameState.Main;
	}
}
