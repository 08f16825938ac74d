/*
 * Runs one options screen for three flows told apart by GlobalData.state: general options,
 * friendly match and Eurocup. Difficulty and duration selectors start from saved PlayerPrefs
 * indices, and a competition-type selector appears only in the Eurocup flow. Next and Prev pick
 * the target scene and the new state from the current state. The general and friendly flows
 * persist choices through saveState, while the Eurocup flow writes them into
 * GlobalData.currenteurocup instead.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class MatchOptions : DefaultGUI
{
	public DefaultGUI.GUIObject bar;

	public Rect rtitle;

	public DefaultGUI.GUISelect dificultat;

	public DefaultGUI.GUISelect duracion;

	public DefaultGUI.GUISelect tipo;

	public override void CustomStart()
	{
		base.has_bg = true;
		this.title = "Options";
		base.title_anim = true;
		this.bar = new DefaultGUI.GUIObject("newGUI/fondo_box", TextAnchor.MiddleCenter, 0f, 0f, null);
		this.rtitle = new Rect(160f * DefaultGUI.xp, 350f * DefaultGUI.yp + this.bar.rect.yMin, 600f * DefaultGUI.xp, 40f * DefaultGUI.yp);
		// The defaults are index 0 for difficulty ("easy") and index 1 for duration ("5 min").
		int value = PlayerPrefs.GetInt("DifficultyLevel", 0);
		int value2 = PlayerPrefs.GetInt("Duration", 1);
		float num = 430f;
		float num2 = 500f;
		float y = 0f;
		// In the Eurocup flow the two selectors move up (410 and 470) to make room for the type
		// selector at 530; elsewhere tipo keeps offset 0 but is never drawn.
		if (GlobalData.state == GameState.EurocupOptions)
		{
			num = 410f;
			num2 = 470f;
			y = 530f;
		}
		this.dificultat = new DefaultGUI.GUISelect(new Rect(220f * DefaultGUI.xp, this.bar.rect.yMin + num * DefaultGUI.yp, 500f * DefaultGUI.xp, 220f * DefaultGUI.yp), new string[]
		{
			"easy",
			"medium",
			"hard"
		}, value, "Difficulty");
		this.duracion = new DefaultGUI.GUISelect(new Rect(220f * DefaultGUI.xp, this.bar.rect.yMin + num2 * DefaultGUI.yp, 500f * DefaultGUI.xp, 220f * DefaultGUI.yp), new string[]
		{
			"3 min",
			"5 min",
			"10 min",
			"15 min"
		}, value2, "Match duration");
		// Always starts at index 0 ("Official") and is never read from or written to PlayerPrefs.
		this.tipo = new DefaultGUI.GUISelect(new Rect(220f * DefaultGUI.xp, this.bar.rect.yMin + y * DefaultGUI.yp, 500f * DefaultGUI.xp, 220f * DefaultGUI.yp), new string[]
		{
			"Official",
			"Random"
		}, 0, "Competition type");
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
		base.back_button = "main_menu";
	}

	public override void startAnimUpdate(float size)
	{
		this.bar.animAlpha(size);
	}

	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		this.bar.draw();
		GUI.Label(this.rtitle, "Options", "centeredlabelwhite");
		this.dificultat.draw();
		this.duracion.draw();
		if (GlobalData.state == GameState.EurocupOptions)
		{
			this.tipo.draw();
		}
		if (DefaultGUI.botPrev.button())
		{
			this.goBack();
		}
		if (DefaultGUI.botNext.button())
		{
			base.fireButtonAnim("next", DefaultGUI.botNext.rect);
			// The friendly and general flows save before changing state; the Eurocup branch below
			// keeps its values on the competition instead.
			if (GlobalData.state == GameState.FriendlyMatchOptions)
			{
				base.jumpScene("select_tactic");
				this.saveState();
				GlobalData.state = GameState.SelectTacticFriendlyMatch;
			}
			else if (GlobalData.state == GameState.Options)
			{
				base.jumpScene("main_menu");
				this.saveState();
				GlobalData.state = GameState.Main;
			}
			else if (GlobalData.state == GameState.EurocupOptions)
			{
				base.jumpScene("group_list");
				GlobalData.currenteurocup.dificultad = this.dificultat.selectval;
				GlobalData.currenteurocup.tiempo_partidos = this.duracion.selectval;
				// Index 1 is "Random", so only that choice turns random competition mode on.
				GlobalData.setCompetitionRandom(this.tipo.selectval == 1);
				GlobalData.state = GameState.EurocupGroupList;
			}
		}
	}

	/// <summary>
	/// Going back persists the choices only in the general options flow; the friendly and Eurocup
	/// flows return to team selection without saving.
	/// </summary>
	public override void goBack()
	{
		base.fireButtonAnim("prev", DefaultGUI.botPrev.rect);
		if (GlobalData.state == GameState.FriendlyMatchOptions)
		{
			base.jumpScene("select_team");
			GlobalData.state = GameState.FriendlySelectTeam2;
		}
		else if (GlobalData.state == GameState.Options)
		{
			base.jumpScene("main_menu");
			this.saveState();
			GlobalData.state = GameState.Main;
		}
		else if (GlobalData.state == GameState.EurocupOptions)
		{
			base.jumpScene("select_team");
			GlobalData.state = GameState.EurocupSelectTeam;
		}
	}

	public override void saveState()
	{
		// The values stored are selector indices, not minutes or a difficulty value, so any reader
		// of these keys must map them through the same option lists.
		PlayerPrefs.SetInt("DifficultyLevel", this.dificultat.selectval);
		PlayerPrefs.SetInt("Duration", this.duracion.selectval);
		PlayerPrefs.Save();
		GlobalData.setDifficult(this.dificultat.selectval);
		GlobalData.setDuration(this.duracion.selectval);
	}

	public override void Main()
	{
	}
}
