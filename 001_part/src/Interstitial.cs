/*
 * Shows a screen with a background, logo, character image and two buttons. After a 3-second delay
 * it fades in the bottom bar and both buttons. The text is GlobalData.interstitialMsg followed by
 * a fixed question about removing ads. Both buttons lead to GlobalData.nextScene, and the buy
 * button calls the in-app routines around that jump. While a press animation runs, buttonUpdate
 * swaps the pressed button's rect for the animated one, matched by the name passed to
 * fireButtonAnim.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class Interstitial : DefaultGUI
{
	public DefaultGUI.GUIObject bg;
	public DefaultGUI.GUIObject logo;
	public DefaultGUI.GUIObject bar;
	public DefaultGUI.GUIObject rik;
	public DefaultGUI.GUIObject screen;
	public DefaultGUI.GUIObject bot_skip;
	public DefaultGUI.GUIObject bot_buy;
	public Rect r;
	public GUIStyle gs;

	public override void CustomStart()
	{
		base.has_bg = true;
		base.title_anim = true;
		this.bg = new DefaultGUI.GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0f, 0f, null);
		this.logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0f, -100f, null);
		this.bar = new DefaultGUI.GUIObject("newGUI/fons_menu_bottom", TextAnchor.LowerCenter, -70f, 17f, null);
		this.rik = new DefaultGUI.GUIObject("newGUI/richard", TextAnchor.LowerRight, -40f, -50f, null);
		this.screen = new DefaultGUI.GUIObject("newGUI/screen_06", TextAnchor.MiddleCenter, 310f, 80f, null);
		this.bot_skip = new DefaultGUI.GUIObject("SKIP", TextAnchor.LowerRight, 120f, 24f, DefaultGUI.default_skin.GetStyle("homebutton"));
		this.bot_buy = new DefaultGUI.GUIObject("REMOVE ADS", TextAnchor.LowerRight, 490f, 24f, DefaultGUI.default_skin.GetStyle("homebutton"));
		// The buttons and the bar start fully transparent, and the tween below raises their alpha
		// from 0 to 1.
		this.bot_skip.alpha = 0;
		this.bot_buy.alpha = 0;
		this.bar.alpha = 0;
		this.gs = new GUIStyle();
		this.gs.font = DefaultGUI.default_skin.font;
		this.gs.wordWrap = true;
		this.r = new Rect(0f, 0f, 10f, 10f);
		// The tween calls startAnimUpdate by name with values from 0 to 1 over one second,
		// starting three seconds after the screen starts, so the buttons fade in only after that
		// pause.
		iTween.ValueTo(base.gameObject, new Hashtable
		{
			{
				"from",
				0f
			},
			{
				"to",
				1f
			},
			{
				"onupdate",
				"startAnimUpdate"
			},
			{
				"time",
				1
			},
			{
				"delay",
				3
			},
			{
				"easetype",
				"easeOutCubic"
			}
		});
		base.back_button = "main_menu";
		// A newline is appended only to a non-empty message, so the fixed question always starts
		// on its own line; an empty message leaves the question alone at the top.
		if (GlobalData.interstitialMsg != string.Empty)
		{
			GlobalData.interstitialMsg += "\n";
		}
	}

	public override void startAnimUpdate(float size)
	{
		this.bar.animAlpha(size);
		this.bot_skip.animAlpha(size);
		this.bot_buy.animAlpha(size);
		this.bar.animAppearLeft(size);
	}

	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		this.bg.draw();
		this.logo.drawShrink(110f);
		this.bar.draw();
		this.rik.draw();
		if (this.bot_skip.button())
		{
			base.fireButtonAnim("skip", this.bot_skip.rect);
			base.jumpScene(GlobalData.nextScene);
		}
		if (this.bot_buy.button())
		{
			GlobalData.initInApp();
			base.fireButtonAnim("buy", this.bot_buy.rect);
			base.jumpScene(GlobalData.nextScene);
			GlobalData.purchaseComplete();
		}
		this.drawText(this.bg.rect.xMin + 60f * DefaultGUI.xp, this.bg.rect.yMin + 40f * DefaultGUI.yp, 700f * DefaultGUI.xp, 300f * DefaultGUI.yp, GlobalData.interstitialMsg + "Do you want to remove the ads?", Color.black, TextAnchor.MiddleLeft);
	}

	/// <summary>
	/// One Rect and one GUIStyle are reused for every call, so nothing is allocated each frame;
	/// colour and alignment are overwritten on each call, so no previous call's settings carry
	/// over.
	/// </summary>
	public override void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
	{
		this.r.xMin = x;
		this.r.yMin = y;
		this.r.xMax = x + w;
		this.r.yMax = y + h;
		this.gs.normal.textColor = c;
		this.gs.alignment = a;
		GUI.Label(this.r, t, this.gs);
	}

	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		// These names must match the strings given to fireButtonAnim in CustomGUI, or the animated
		// rect is never applied to the button.
		if (base.anim_button_name == "skip")
		{
			this.bot_skip.rect = r;
		}
		else if (base.anim_button_name == "buy")
		{
			this.bot_buy.rect = r;
		}
	}

	public override void Main()
	{
	}
}
