/*
 * Shows the loaded formations as a list of buttons beside a pitch, draws ten pins at the chosen
 * formation's positions, and records the pick for one team. GlobalData.state decides which team is
 * being set, which PlayerPrefs key remembers its last choice, and where the next and back buttons
 * lead. In a friendly with a team 2 controller, the scene reloads itself for the second team.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SelectTactic : DefaultGUI
{
	public SelectTactic()
	{
	}

	public override void CustomStart()
	{
		tactics = Tactic.loadTactics();
		title = LocaleManager.getLiteral("Select your tactic");
		has_bg = true;
		title_anim = true;
		if (GlobalData.state == GameState.Friendly_selecttactic1)
		{
			title = LocaleManager.getLiteral("team tactic", "team_name", LocaleManager.getLiteral(GlobalData.team1.name));
		}
		else
		{
			if (GlobalData.state == GameState.Friendly_selecttactic2)
			{
				title = LocaleManager.getLiteral("team tactic", "team_name", LocaleManager.getLiteral(GlobalData.team2.name));
			}
		}
		bg = new GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0, 0, null);
		box = new GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, -225, 0, null);
		map = new GUIObject("newGUI/camp_futbol", TextAnchor.MiddleCenter, 144, 16, null);
		pin = new GUIObject("newGUI/fitxa_tactica", TextAnchor.UpperLeft, 0, 0, null);
		rtitle = new Rect(box.rect.xMin, box.rect.yMin + 5 * yp, 310 * xp, 40 * yp);
		botons = new GUIObject[tactics.Length];
		// Dividing by xp and yp turns the box's pixel corner back into the layout units GUIObject
		// takes; each tactic button sits 50 units below the previous one.
		float x = box.rect.xMin / xp + 76;
		float y = box.rect.yMin / yp + 54;
		buttons.Add(botNext);
		int i = 0;
		while (i < tactics.Length)
		{
			botons[i] = new GUIObject(LocaleManager.getLiteral(tactics[i].name), TextAnchor.UpperLeft, x, y + i * 50, default_skin.GetStyle("buttontactic"));
			buttons.Add(botons[i]);
			i += 1;
		}
		buttons.Add(botPrev);
		// Each side remembers its own last tactic under a separate key, and the stored number is
		// used directly as an index into botons.
		if (GlobalData.state == GameState.Friendly_selecttactic2)
		{
			sel_tactic = PlayerPrefs.GetInt("TacticSelected2", 0);
		}
		else
		{
			sel_tactic = PlayerPrefs.GetInt("TacticSelected", 0);
		}
		botons[sel_tactic].st = default_skin.GetStyle("buttontactic_select");
		Hash animArgs = new Hash();
		animArgs.Add("from", 0f);
		animArgs.Add("to", 1f);
		animArgs.Add("onupdate", "startAnimUpdate");
		animArgs.Add("time", 1);
		animArgs.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, animArgs);
		back_button = "main_menu";
	}

	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		box.animAlpha(size);
		map.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}

	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		bg.draw();
		box.draw();
		map.draw();
		int i = 0;
		// Exactly ten pins are drawn, so each tactic needs at least ten entries in positionsx and
		// positionsy. On the 14-by-15 grid, an x of 7 maps to 126·xp across the 252-unit pitch
		// plus a 23-unit margin; y is flipped, so 15 lands on the pitch's top edge and 0 on its
		// bottom.
		while (i < 10)
		{
			float x = tactics[sel_tactic].positionsx[i] / 14f * 252 * xp;
			float y = (15 - tactics[sel_tactic].positionsy[i]) / 15f * map.rect.height;
			pin.moveToTop(x + map.rect.xMin + 23 * xp, y + map.rect.yMin);
			pin.draw();
			i += 1;
		}
		int j = 0;
		while (j < botons.Length)
		{
			// A click restyles the old and new buttons and moves sel_tactic; the pins, already
			// drawn above, show the new formation on the next GUI pass.
			if (botons[j].button())
			{
				botons[sel_tactic].st = default_skin.GetStyle("buttontactic");
				botons[j].st = default_skin.GetStyle("buttontactic_select");
				sel_tactic = j;
			}
			j += 1;
		}
		GUI.Label(rtitle, LocaleManager.getLiteral("Formations"), "centeredlabelwhite");
		if (botPrev.button())
		{
			goBack();
		}
		if (botNext.button())
		{
			// The second team's choice goes to TacticTeam1 and every other stage's choice to
			// TacticTeam0, each as a newTactics path built from the tactic's name.
			if (GlobalData.state == GameState.Friendly_selecttactic2)
			{
				PlayerPrefs.SetInt("TacticSelected2", sel_tactic);
				PlayerPrefs.Save();
				GlobalData.TacticTeam1 = "newTactics/" + tactics[sel_tactic].name;
			}
			else
			{
				PlayerPrefs.SetInt("TacticSelected", sel_tactic);
				PlayerPrefs.Save();
				GlobalData.TacticTeam0 = "newTactics/" + tactics[sel_tactic].name;
			}
			fireButtonAnim("next", botNext.rect);
			// With no team 2 controller, play goes straight to the match preview; otherwise this
			// scene reloads in the second-team stage.
			if (GlobalData.state == GameState.Friendly_selecttactic1)
			{
				if ((string)GlobalData.controller_team2 == string.Empty)
				{
					GlobalData.state = GameState.Match_preview;
					jumpScene("match_preview");
				}
				else
				{
					jumpScene("select_tactic");
					GlobalData.state = GameState.Friendly_selecttactic2;
				}
			}
			else
			{
				if (GlobalData.state == GameState.Friendly_selecttactic2)
				{
					GlobalData.state = GameState.Match_preview;
					jumpScene("match_preview");
				}
				else
				{
					if (GlobalData.state == GameState.Euro_selecttactic)
					{
						// Euro mode goes to controller selection when joysticks are available;
						// with none it gives team 1 touch and goes straight to the preview. The
						// state becomes Select_controler either way.
						if (DefaultGUI.joysticks_available)
						{
							jumpScene("select_controler");
						}
						else
						{
							GlobalData.controller_team1 = "touch";
							GlobalData.controller_team2 = string.Empty;
							jumpScene("match_preview");
						}
						GlobalData.state = GameState.Select_controler;
					}
					else
					{
						jumpScene("match_preview");
					}
				}
			}
		}
	}

	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		// States other than friendly and Euro tactic selection only play the back animation and
		// stay on this screen.
		if (GlobalData.state == GameState.Friendly_selecttactic1 || GlobalData.state == GameState.Friendly_selecttactic2)
		{
			jumpScene("match_options");
			GlobalData.state = GameState.Select_game_options;
		}
		else
		{
			if (GlobalData.state == GameState.Euro_selecttactic)
			{
				if (GlobalData.currenteurocup.fase == 1)
				{
					jumpScene("group_board");
					GlobalData.state = GameState.Euro_board;
				}
				else
				{
					jumpScene("finals_games");
					GlobalData.state = GameState.Euro_summaries;
				}
			}
		}
	}

	public GUIObject bg;
	public GUIObject box;
	public GUIObject map;
	public GUIObject pin;
	public GUIObject[] botons;
	public Rect rtitle;
	public Tactic[] tactics;
	public int sel_tactic;
}
