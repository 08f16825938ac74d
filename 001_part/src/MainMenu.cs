/*
 * Builds the main menu. On start it lays out every element, restores the mute setting from
 * PlayerPrefs, counts one launch per process run, and downloads a banner image if a banner id is
 * pending. Each GUI pass draws a spinning background image, then the static pieces, then the
 * buttons. After that it shows at most one overlay: exit confirmation first, then the banner, then
 * the rating prompt. Two tweens drive the slide-in motion and the alpha value alpharik that fades
 * the spinning image and the buttons. goBack needs two calls before the application quits.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class MainMenu : DefaultGUI
{
	public DefaultGUI.GUIObject top;

	public DefaultGUI.GUIObject bot;

	public DefaultGUI.GUIObject tit;

	public DefaultGUI.GUIObject rik;

	public DefaultGUI.GUIObject bar;

	public DefaultGUI.GUIObject arare;

	public DefaultGUI.GUIObject logo;

	public DefaultGUI.GUIObject bot_friendly;

	public DefaultGUI.GUIObject bot_eurocup;

	public DefaultGUI.GUIObject bot_penalty;

	public DefaultGUI.GUIObject bot_kids;

	public DefaultGUI.GUIObject fb;

	public DefaultGUI.GUIObject twitter;

	public DefaultGUI.GUIObject credits;

	public DefaultGUI.GUIObject banda;

	public DefaultGUI.GUIObject botexit;

	public DefaultGUI.GUIObject botcontinue;

	private Texture asTexture;

	private Rect asRect;

	private Rect backRect;

	/// <summary>
	/// Set only when asState is 1 at start; it stays false otherwise.
	/// </summary>
	private bool es_AS = false;

	private bool goingBack = false;

	private bool votando = false;

	/// <summary>
	/// Static, so its value carries over every time the menu scene is rebuilt.
	/// </summary>
	public static int asState = 1;

	/// <summary>
	/// Static, so the launch counter and cross-promotion request run once per process run, not on
	/// every return to the menu.
	/// </summary>
	public static bool fistTime = true;

	public DefaultGUI.GUIObject options;

	public DefaultGUI.GUIObject sound;

	/// <summary>
	/// Runs from 0 to 1 through startAnimUpdate2 and is used as the GUI alpha for the spinning
	/// image and all buttons.
	/// </summary>
	public float alpharik = 0f;

	/// <summary>
	/// 1 means audio on and 0 means muted; it mirrors the "GameAudio" preference.
	/// </summary>
	public int audio_active;

	private Texture txtBanner;

	private Rect rectBanner;

	private Rect rectTextBanner;

	private DefaultGUI.GUIObject bot_banner_ok;

	private DefaultGUI.GUIObject bot_banner_cancel;

	public override void CustomStart()
	{
		GlobalData.checkVersionComplete();
		GlobalData.Control = "NORMAL";
		this.asTexture = (Resources.Load("newGUI/blackBackGround") as Texture);
		if (MainMenu.asState == 1)
		{
			this.es_AS = DefaultGUI.esAS();
			if (this.es_AS)
			{
				// Fits the texture to the full screen width, keeps its aspect ratio and centres it
				// vertically; e.g. a 1024x512 texture on a 1280x800 screen gives height 640 and y
				// 80.
				float num = Screen.width;
				float num2 = num * (float)this.asTexture.height / (float)this.asTexture.width;
				float y = ((float)Screen.height - num2) / 2f;
				this.asRect = new Rect(0f, y, num, num2);
			}
		}
		this.banda = new DefaultGUI.GUIObject("newGUI/pastilla_tria_camisetas", TextAnchor.MiddleCenter, 0f, 0f, null);
		this.botcontinue = new DefaultGUI.GUIObject("newGUI/boto_play", TextAnchor.MiddleCenter, -80f, 20f, null);
		this.botexit = new DefaultGUI.GUIObject("newGUI/boto_exit", TextAnchor.MiddleCenter, 80f, 20f, null);
		// A full-width strip starting 20 scaled units below the top of banda; the exit and rating
		// prompts write their text into it.
		this.backRect = new Rect(0f, this.banda.rect.yMin + 20f * DefaultGUI.yp, (float)Screen.width, 40f * DefaultGUI.yp);
		this.top = new DefaultGUI.GUIObject("newGUI/fons_menu_esq", TextAnchor.UpperLeft, 0f, 0f, null);
		this.bot = new DefaultGUI.GUIObject("newGUI/fons_menu_dret", TextAnchor.LowerRight, 0f, 0f, null);
		this.tit = new DefaultGUI.GUIObject("newGUI/fondo_menu_options", TextAnchor.UpperCenter, 0f, 12f, null);
		this.bar = new DefaultGUI.GUIObject("newGUI/fons_menu_bottom", TextAnchor.LowerRight, 94f, 17f, null);
		this.rik = new DefaultGUI.GUIObject("newGUI/richard", TextAnchor.LowerRight, 80f, -30f, null);
		this.arare = new DefaultGUI.GUIObject("newGUI/fons_richard", TextAnchor.UpperCenter, 0f, 0f, null);
		this.logo = new DefaultGUI.GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperLeft, 12f, 12f, null);
		this.bot_friendly = new DefaultGUI.GUIObject("FRIENDLY", TextAnchor.LowerRight, 520f, 24f, DefaultGUI.default_skin.GetStyle("homeminibutton"));
		this.bot_eurocup = new DefaultGUI.GUIObject("OLYMPIC CUP", TextAnchor.LowerRight, 320f, 24f, DefaultGUI.default_skin.GetStyle("homeminibutton"));
		this.bot_penalty = new DefaultGUI.GUIObject("PENALTIES", TextAnchor.LowerRight, 120f, 24f, DefaultGUI.default_skin.GetStyle("homeminibutton"));
		this.bot_kids = new DefaultGUI.GUIObject("KIDS", TextAnchor.LowerRight, 720f, 24f, DefaultGUI.default_skin.GetStyle("homeminibutton"));
		this.fb = new DefaultGUI.GUIObject(string.Empty, TextAnchor.UpperCenter, 25f, 22f, DefaultGUI.default_skin.GetStyle("facebookbutton"));
		this.twitter = new DefaultGUI.GUIObject(string.Empty, TextAnchor.UpperCenter, 90f, 22f, DefaultGUI.default_skin.GetStyle("twitterbutton"));
		this.options = new DefaultGUI.GUIObject(string.Empty, TextAnchor.UpperCenter, 156f, 22f, DefaultGUI.default_skin.GetStyle("optionsbutton"));
		this.sound = new DefaultGUI.GUIObject(string.Empty, TextAnchor.UpperCenter, 222f, 22f, DefaultGUI.default_skin.GetStyle("soundbutton"));
		// The sound button gets a second texture; state 1 is paired with audio on and state 2 with
		// muted throughout this class.
		this.sound.loadTexture2("newGUI/boton_nosound");
		this.credits = new DefaultGUI.GUIObject(string.Empty, TextAnchor.UpperCenter, 288f, 22f, DefaultGUI.default_skin.GetStyle("creditsbutton"));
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
				"easetype",
				"easeOutCubic"
			}
		});
		// Starts half a second after the slide-in tween and only feeds alpharik, so the buttons
		// and spinning image fade in after the panels start moving.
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
				"startAnimUpdate2"
			},
			{
				"time",
				1
			},
			{
				"delay",
				0.5f
			},
			{
				"easetype",
				"easeOutCubic"
			}
		});
		// Defaults to 1, so audio is on when no preference has been saved; muting sets the volume
		// to zero and pauses the listener.
		this.audio_active = PlayerPrefs.GetInt("GameAudio", 1);
		if (this.audio_active == 0)
		{
			AudioListener.volume = 0f;
			AudioListener.pause = true;
			this.sound.setTexture(2);
		}
		else
		{
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			this.sound.setTexture(1);
		}
		mobileIntegration.DisplayMetricsAndroid();
		if (MainMenu.fistTime)
		{
			int value = PlayerPrefs.GetInt("NumExecutions", 0);
			// The checked addition throws an OverflowException at int.MaxValue instead of wrapping
			// to a negative count.
			value = checked(value + 1);
			PlayerPrefs.SetInt("NumExecutions", value);
			PlayerPrefs.Save();
			mobileIntegration.GetCrossPromotion();
			MainMenu.fistTime = false;
		}
		// A banner not yet answered is shown again whenever the menu is back.
		if (mobileIntegration.id_banner != string.Empty)
		{
			base.StartCoroutine(this.downloadTexture());
		}
		this.bot_banner_ok = new DefaultGUI.GUIObject("newGUI/boton_cargar", TextAnchor.MiddleRight, 120f, 90f, null);
		this.bot_banner_cancel = new DefaultGUI.GUIObject("newGUI/boton_borrar", TextAnchor.MiddleRight, 220f, 90f, null);
		// The banner text starts at the horizontal middle of the screen and takes 45% of the
		// screen width.
		this.rectTextBanner = new Rect((float)(Screen.width / 2), this.banda.rect.yMin + 20f * DefaultGUI.yp, (float)Screen.width * 0.45f, 60f * DefaultGUI.yp);
	}

	/// <summary>
	/// The coroutine yields until the download finishes, then sizes the banner to 1.4 times banda's
	/// height, with the width taken from the texture's aspect ratio. It is centred vertically on
	/// banda and placed 5% in from the left. E.g. banda height 100 gives height 140 and y 20 above
	/// banda, and a 300x150 texture then gets width 280.
	/// </summary>
	public override IEnumerator downloadTexture()
	{
		WWW www = new WWW("http://www.gamestudio.example/images/banners/banner" + mobileIntegration.id_banner + ".png");
		while (!www.isDone)
		{
			yield return www;
		}
		this.txtBanner = www.texture;
		float height = this.banda.rect.height * 1.4f;
		float width = (float)this.txtBanner.width * height / (float)this.txtBanner.height;
		this.rectBanner = new Rect((float)Screen.width * 0.05f, this.banda.rect.y - (height - this.banda.rect.height) / 2f, width, height);
		yield break;
	}

	public override void startAnimUpdate(float size)
	{
		this.top.animAppearLeft(size);
		this.bot.animAppearRight(size);
		this.rik.animAppearBottom(size);
		this.tit.animAppearRight(size);
	}

	public override void startAnimUpdate2(float size)
	{
		this.alpharik = size;
	}

	public override void CustomUpdate()
	{
		GlobalData.checkInApp();
	}

	public override void CustomGUI()
	{
		// The current alpha is saved so it can be restored after the faded, rotated image is
		// drawn.
		float a = GUI.color.a;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.alpharik);
		// The pivot is a fixed fraction of arare's rect. The matrix moves the pivot to the origin,
		// rotates by 10 degrees per second of Time.time, scales by 2.5 and moves back, so the
		// image spins enlarged around that point.
		float num = 0.5762926f * this.arare.rect.width + this.arare.rect.xMin;
		float num2 = 0.65625f * this.arare.rect.height + this.arare.rect.yMin;
		GUI.matrix = Matrix4x4.TRS(new Vector3(num, num2, 0f), Quaternion.identity, Vector3.one * 2.5f) * Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(Time.time * 10f, new Vector3(0f, 0f, 1f)), Vector3.one) * Matrix4x4.TRS(new Vector3(-num, -num2, 0f), Quaternion.identity, Vector3.one);
		this.arare.draw();
		// Without resetting the matrix, every later element would be drawn rotated and scaled too.
		GUI.matrix = Matrix4x4.identity;
		float a2 = a;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a2);
		this.tit.draw();
		this.top.draw();
		this.rik.draw();
		this.bot.draw();
		this.bar.draw();
		this.logo.draw();
		// Every button below is drawn with alpharik, so buttons fade in together with the spinning
		// image.
		float a3 = this.alpharik;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a3);
		if (this.fb.button())
		{
			base.fireButtonAnim("facebook", this.fb.rect);
			Application.OpenURL("http://www.facebook.com/examplegamestudio");
		}
		if (this.twitter.button())
		{
			base.fireButtonAnim("twitter", this.twitter.rect);
			Application.OpenURL("http://www.twitter.com/examplegamestudio");
		}
		if (this.options.button())
		{
			base.fireButtonAnim("options", this.options.rect);
			GlobalData.state = GameState.Options;
			base.jumpScene("match_options");
		}
		if (this.sound.button())
		{
			base.fireButtonAnim("sound", this.sound.rect);
			// 3 minus the state swaps 1 and 2, so each press flips the icon in step with
			// audio_active.
			this.sound.setTexture(checked(3 - this.sound.state));
			if (this.audio_active == 0)
			{
				this.audio_active = 1;
			}
			else
			{
				this.audio_active = 0;
			}
			PlayerPrefs.SetInt("GameAudio", this.audio_active);
			PlayerPrefs.Save();
			if (this.audio_active == 0)
			{
				AudioListener.volume = 0f;
				AudioListener.pause = true;
			}
			else
			{
				AudioListener.volume = 1f;
				AudioListener.pause = false;
			}
		}
		if (this.credits.button())
		{
			base.fireButtonAnim("credits", this.credits.rect);
			GlobalData.state = GameState.Credits;
			base.jumpScene("credits");
		}
		if (this.bot_friendly.button())
		{
			base.fireButtonAnim("friendly", this.bot_friendly.rect);
			base.jumpScene("select_team");
			GlobalData.state = GameState.FriendlySelectTeam1;
		}
		if (this.bot_eurocup.button())
		{
			base.fireButtonAnim("eurocup", this.bot_eurocup.rect);
			base.jumpScene("create_competition");
			GlobalData.state = GameState.CreateCompetition;
		}
		if (this.bot_penalty.button())
		{
			base.fireButtonAnim("penalty", this.bot_penalty.rect);
			base.jumpScene("PenaltiesLevel");
			GlobalData.state = GameState.Penalties;
		}
		if (this.bot_kids.button())
		{
			GlobalData.Control = "KIDS";
			base.fireButtonAnim("kids", this.bot_kids.rect);
			base.jumpScene("select_team");
			GlobalData.state = GameState.FriendlySelectTeam1;
		}
		// The else-if chain keeps the overlays exclusive; a pending exit confirmation hides the
		// banner, and the banner hides the rating prompt.
		if (this.goingBack)
		{
			GUI.color = Color.black;
			float a4 = 0.8f;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a4);
			GUI.DrawTexture(DefaultGUI.fullWindowRect, this.asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			this.banda.draw();
			GUI.Label(this.backRect, "Leaving so soon?", "centeredlabel");
			if (this.botcontinue.button())
			{
				this.goingBack = false;
			}
			if (this.botexit.button())
			{
				this.goBack();
			}
		}
		else if (mobileIntegration.id_banner != string.Empty)
		{
			GUI.color = Color.black;
			float a5 = 0.8f;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a5);
			GUI.DrawTexture(DefaultGUI.fullWindowRect, this.asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			this.banda.draw();
			if (this.txtBanner != null)
			{
				GUI.DrawTexture(this.rectBanner, this.txtBanner);
			}
			GUI.Label(this.rectTextBanner, mobileIntegration.titulo + "\n\n" + mobileIntegration.descripcion, "upperleftlabelblack");
			if (this.bot_banner_ok.button())
			{
				Application.OpenURL("http://www.gamestudio.example/banner_server.php?id_producto=" + mobileIntegration.PRODUCT_ID + "&accion=click&id_banner=" + mobileIntegration.id_banner);
				// Clearing the id closes this overlay, and because CustomStart tests the same id,
				// the banner also stops reappearing on later visits.
				mobileIntegration.id_banner = string.Empty;
			}
			if (this.bot_banner_cancel.button())
			{
				mobileIntegration.id_banner = string.Empty;
			}
		}
		else if (this.votando)
		{
			GUI.color = Color.black;
			float a6 = 0.8f;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, a6);
			GUI.DrawTexture(DefaultGUI.fullWindowRect, this.asTexture, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			this.banda.draw();
			// backRect is moved 40 scaled units down only for this label and then restored, so the
			// exit prompt keeps its own position.
			float y = this.backRect.y;
			this.backRect.y = this.backRect.y + 40f * DefaultGUI.yp;
			GUI.Label(this.backRect, "If you like this game, you can help us rating it in iTunes Store. Do you want to rate it now?", "centeredlabel");
			this.backRect.y = y;
			if (this.bot_banner_ok.button())
			{
				// Stored as 1 so the choice to rate is remembered across runs.
				PlayerPrefs.SetInt("GameVoted", 1);
				PlayerPrefs.Save();
				this.votando = false;
				Application.OpenURL(GlobalData.getUrlCurrent());
			}
			if (this.bot_banner_cancel.button())
			{
				this.votando = false;
			}
		}
	}

	public override void DoMyWindow(int wid)
	{
	}

	/// <summary>
	/// The first call only opens the exit confirmation. A call while it is open stops tracking and
	/// quits, which is what the exit button in that overlay does.
	/// </summary>
	public override void goBack()
	{
		if (!this.goingBack)
		{
			this.goingBack = true;
		}
		else
		{
			mobileIntegration.trackStop();
			Application.Quit();
		}
	}

	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		// Each name must match the string passed to fireButtonAnim for that button, or its rect
		// does not follow the animation.
		if (base.anim_button_name == "friendly")
		{
			this.bot_friendly.rect = r;
		}
		else if (base.anim_button_name == "eurocup")
		{
			this.bot_eurocup.rect = r;
		}
		else if (base.anim_button_name == "facebook")
		{
			this.fb.rect = r;
		}
		else if (base.anim_button_name == "twitter")
		{
			this.twitter.rect = r;
		}
		else if (base.anim_button_name == "options")
		{
			this.options.rect = r;
		}
		else if (base.anim_button_name == "sound")
		{
			this.sound.rect = r;
		}
		else if (base.anim_button_name == "credits")
		{
			this.credits.rect = r;
		}
		else if (base.anim_button_name == "penalty")
		{
			this.bot_penalty.rect = r;
		}
		else if (base.anim_button_name == "kids")
		{
			this.bot_kids.rect = r;
		}
	}

	public override void Main()
	{
	}
}
