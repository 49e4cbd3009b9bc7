/*
 * Assigns input devices to teams: the touch screen, pad 1 and pad 2 are stored as "touch", "pad1"
 * or "pad2" in GlobalData.controller_team1 and controller_team2, with empty meaning none.
 * CustomStart clears both, lays out two team columns with one row per device, and skips the screen
 * when there is nothing to choose. CustomGUI handles taps and stick pushes on each pass. It moves
 * a device's button into a column or back to center, and continues once team 1 has a device.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SelectController : DefaultGUI
{
	/// <summary>
	/// Minimum real seconds between two stick-driven assignment changes.
	/// </summary>
	public SelectController()
	{
		changetimeout = 0.2f;
	}

	public override void CustomStart()
	{
		rbgtex = (Texture)Resources.Load("newGUI/blackBackGround");
		rbgcol = new Color(0, 0, 0, 0.4f);
		GlobalData.controller_team1 = string.Empty;
		GlobalData.controller_team2 = string.Empty;
		// The pad2 row is drawn only when more than one joystick is connected.
		two_joysticks = false;
		if (Input.GetJoystickNames().Length > 1)
		{
			two_joysticks = true;
		}
		has_bg = true;
		title = LocaleManager.getLiteral("Select controls");
		title_anim = true;
		bg = new GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0, 0, null);
		// box and box2 are the team 1 and team 2 columns; a device button centered in one of them
		// means that team owns the device.
		box = new GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, -225, 0, null);
		box2 = new GUIObject("newGUI/menu_tactics", TextAnchor.MiddleCenter, 220, 0, null);
		rtitle = new Rect(box.rect.xMin, box.rect.yMin + 5 * yp, 310 * xp, 40 * yp);
		rtit1 = new Rect(box.rect.x + 20 * xp, box.rect.y, box.rect.width, 44 * yp);
		rtit2 = new Rect(box2.rect.x + 20 * xp, box2.rect.y, box2.rect.width, 44 * yp);
		button_tactile = new GUIObject("newGUI/boto_tactil", TextAnchor.MiddleCenter, 0, -95, null);
		button_pad1 = new GUIObject("newGUI/boto_pad", TextAnchor.MiddleCenter, 0, 25, null);
		button_pad2 = new GUIObject("newGUI/boto_pad", TextAnchor.MiddleCenter, 0, 145, null);
		if (GlobalData.isOUYA)
		{
			// When isOUYA holds, the touch row isn't drawn, so both pad rows move up by one
			// 120-unit row spacing and pad1 takes the touch row's place.
			button_pad1.rect.y = button_pad1.rect.y - 120 * yp;
			button_pad2.rect.y = button_pad2.rect.y - 120 * yp;
		}
		// Each strip spans both columns, inset 20 units at the sides and 5 units at top and
		// bottom, and is drawn darkened behind its device row.
		rbg1 = new Rect(box.rect.xMin + 20 * xp, button_tactile.rect.yMin + 5 * yp, box2.rect.xMax - box.rect.xMin - 40 * xp, button_tactile.rect.height - 10 * yp);
		rbg2 = new Rect(box.rect.xMin + 20 * xp, button_pad1.rect.yMin + 5 * yp, box2.rect.xMax - box.rect.xMin - 40 * xp, button_pad1.rect.height - 10 * yp);
		rbg3 = new Rect(box.rect.xMin + 20 * xp, button_pad2.rect.yMin + 5 * yp, box2.rect.xMax - box.rect.xMin - 40 * xp, button_pad2.rect.height - 10 * yp);
		// Only friendly team selection and penalties keep a team 2 assignment.
		if (!(GlobalData.state == GameState.Friendly_selectteam1) && !(GlobalData.state == GameState.Penalties))
		{
			GlobalData.controller_team2 = string.Empty;
		}
		// Puts an already assigned device into its owner's column; unassigned buttons keep their
		// centered layout position.
		if (GlobalData.controller_team1 == "touch")
		{
			button_tactile.rect.x = box.rect.x + box.rect.width * 0.5f - button_tactile.rect.width * 0.5f;
		}
		else
		{
			if (GlobalData.controller_team1 == "pad1")
			{
				button_pad1.rect.x = box.rect.x + box.rect.width * 0.5f - button_pad1.rect.width * 0.5f;
			}
			else
			{
				if (GlobalData.controller_team1 == "pad2")
				{
					button_pad2.rect.x = box.rect.x + box.rect.width * 0.5f - button_pad2.rect.width * 0.5f;
				}
			}
		}
		if (GlobalData.controller_team2 == "touch")
		{
			button_tactile.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_tactile.rect.width * 0.5f;
		}
		else
		{
			if (GlobalData.controller_team2 == "pad1")
			{
				button_pad1.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_pad1.rect.width * 0.5f;
			}
			else
			{
				if (GlobalData.controller_team2 == "pad2")
				{
					button_pad2.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_pad2.rect.width * 0.5f;
				}
			}
		}
		// iTween calls startAnimUpdate with a value eased from 0 to 1 over one second.
		Hash animArgs = new Hash();
		animArgs.Add("from", 0f);
		animArgs.Add("to", 1f);
		animArgs.Add("onupdate", "startAnimUpdate");
		animArgs.Add("time", 1);
		animArgs.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, animArgs);
		back_button = "main_menu";
		// When there is nothing to choose, the screen is skipped. With no joystick, team 1 gets
		// touch; with one pad when isOUYA or isAmazonConsole holds, team 1 gets pad1. Team 2 is
		// cleared and the same state routing as the next button is used.
		if (Input.GetJoystickNames().Length == 0 || (GlobalData.isOUYA || mobileIntegration.isAmazonConsole()) && Input.GetJoystickNames().Length == 1)
		{
			if (Input.GetJoystickNames().Length == 0)
			{
				GlobalData.controller_team1 = "touch";
			}
			else
			{
				GlobalData.controller_team1 = "pad1";
			}
			GlobalData.controller_team2 = string.Empty;
			if (GlobalData.state == GameState.Friendly_selectteam1)
			{
				jumpScene("select_team");
			}
			else
			{
				if (GlobalData.state == GameState.Penalties)
				{
					jumpScene("PenaltiesLevel");
				}
				else
				{
					jumpScene("match_preview");
				}
			}
		}
	}

	/// <summary>
	/// size runs from 0, fully hidden, to 1, fully shown, fading the widgets and sliding the prev
	/// and next buttons in from their sides.
	/// </summary>
	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		box.animAlpha(size);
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
		// No drawing or input once a scene change has begun, so nothing is reassigned
		// mid-transition.
		if (jumpingScene)
		{
			return;
		}
		bg.draw();
		box.draw();
		box2.draw();
		GUI.Label(rtit1, LocaleManager.getLiteral("Team 1"));
		GUI.Label(rtit2, LocaleManager.getLiteral("Team 2"));
		if (!GlobalData.isOUYA && !mobileIntegration.isAmazonConsole())
		{
			GUI.color = rbgcol;
			GUI.DrawTexture(rbg1, rbgtex, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			// Each tap takes one step: release touch from whichever team holds it, else give it to
			// team 1 if free, else to team 2 if free during friendly team selection. Example: both
			// empty → a tap gives team 1 touch → the next tap frees it → the next tap gives it
			// back to team 1.
			if (button_tactile.button())
			{
				if (GlobalData.controller_team1 == "touch")
				{
					GlobalData.controller_team1 = string.Empty;
					button_tactile.rect.x = Screen.width * 0.5f - button_tactile.rect.width * 0.5f;
				}
				else
				{
					if (GlobalData.controller_team2 == "touch")
					{
						GlobalData.controller_team2 = string.Empty;
						button_tactile.rect.x = Screen.width * 0.5f - button_tactile.rect.width * 0.5f;
					}
					else
					{
						if (GlobalData.controller_team1 == string.Empty)
						{
							GlobalData.controller_team1 = "touch";
							button_tactile.rect.x = box.rect.x + box.rect.width * 0.5f - button_tactile.rect.width * 0.5f;
						}
						else
						{
							if (GlobalData.controller_team2 == string.Empty && GlobalData.state == GameState.Friendly_selectteam1)
							{
								GlobalData.controller_team2 = "touch";
								button_tactile.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_tactile.rect.width * 0.5f;
							}
						}
					}
				}
			}
		}
		// Rate limit for stick input: with last_change at 10.0 and changetimeout 0.2, a push at
		// 10.15 is ignored and one at 10.25 is handled.
		if (!((last_change + changetimeout) >= Time.realtimeSinceStartup))
		{
			// Pad 1 pushed left past -0.4 pulls pad1 back from team 2 if it is there, else gives
			// it to team 1 if team 1 is free. From team 2, two left pushes are needed to reach
			// team 1.
			if (!(CustomInputManager.GetAxis("X", 0) >= -0.4f))
			{
				if (GlobalData.controller_team2 == "pad1")
				{
					GlobalData.controller_team2 = string.Empty;
					button_pad1.rect.x = Screen.width * 0.5f - button_pad1.rect.width * 0.5f;
					last_change = Time.realtimeSinceStartup;
				}
				else
				{
					if (GlobalData.controller_team1 == string.Empty)
					{
						GlobalData.controller_team1 = "pad1";
						button_pad1.rect.x = box.rect.x + box.rect.width * 0.5f - button_pad1.rect.width * 0.5f;
						last_change = Time.realtimeSinceStartup;
					}
				}
			}
			else
			{
				// A push right past 0.4 mirrors this toward team 2, which only takes a pad when it
				// is free and the state is friendly team selection. Values from -0.4 to 0.4 are a
				// dead zone.
				if (!(CustomInputManager.GetAxis("X", 0) <= 0.4f))
				{
					if (GlobalData.controller_team1 == "pad1")
					{
						GlobalData.controller_team1 = string.Empty;
						button_pad1.rect.x = Screen.width * 0.5f - button_pad1.rect.width * 0.5f;
						last_change = Time.realtimeSinceStartup;
					}
					else
					{
						if (GlobalData.controller_team2 == string.Empty && GlobalData.state == GameState.Friendly_selectteam1)
						{
							GlobalData.controller_team2 = "pad1";
							button_pad1.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_pad1.rect.width * 0.5f;
							last_change = Time.realtimeSinceStartup;
						}
					}
				}
			}
			// Pad 2 follows the same rules on joystick index 1; both pads are read in the same
			// pass and share last_change.
			if (!(CustomInputManager.GetAxis("X", 1) >= -0.4f))
			{
				if (GlobalData.controller_team2 == "pad2")
				{
					GlobalData.controller_team2 = string.Empty;
					button_pad2.rect.x = Screen.width * 0.5f - button_pad2.rect.width * 0.5f;
					last_change = Time.realtimeSinceStartup;
				}
				else
				{
					if (GlobalData.controller_team1 == string.Empty)
					{
						GlobalData.controller_team1 = "pad2";
						button_pad2.rect.x = box.rect.x + box.rect.width * 0.5f - button_pad2.rect.width * 0.5f;
						last_change = Time.realtimeSinceStartup;
					}
				}
			}
			else
			{
				if (!(CustomInputManager.GetAxis("X", 1) <= 0.4f))
				{
					if (GlobalData.controller_team1 == "pad2")
					{
						GlobalData.controller_team1 = string.Empty;
						button_pad2.rect.x = Screen.width * 0.5f - button_pad2.rect.width * 0.5f;
						last_change = Time.realtimeSinceStartup;
					}
					else
					{
						if (GlobalData.controller_team2 == string.Empty && GlobalData.state == GameState.Friendly_selectteam1)
						{
							GlobalData.controller_team2 = "pad2";
							button_pad2.rect.x = box2.rect.x + box2.rect.width * 0.5f - button_pad2.rect.width * 0.5f;
							last_change = Time.realtimeSinceStartup;
						}
					}
				}
			}
		}
		GUI.color = rbgcol;
		GUI.DrawTexture(rbg2, rbgtex, ScaleMode.StretchToFill);
		GUI.color = Color.white;
		button_pad1.draw();
		if (two_joysticks)
		{
			GUI.color = rbgcol;
			GUI.DrawTexture(rbg3, rbgtex, ScaleMode.StretchToFill);
			GUI.color = Color.white;
			button_pad2.draw();
		}
		// Either pad's A button also goes back.
		if (botPrev.button() || CustomInputManager.GetButton("A", 0) || CustomInputManager.GetButton("A", 1))
		{
			goBack();
		}
		if (botNext.button() || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1))
		{
			// Continuing needs a team 1 device; an empty team 2 makes SelectTactic skip the second
			// team's tactic.
			if (GlobalData.controller_team1 != string.Empty)
			{
				if (GlobalData.state == GameState.Friendly_selectteam1)
				{
					jumpScene("select_team");
				}
				else
				{
					if (GlobalData.state == GameState.Penalties)
					{
						jumpScene("PenaltiesLevel");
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
		jumpScene("main_menu");
	}

	public GUIObject bg;
	public GUIObject box;
	public GUIObject box2;
	public Rect rtitle;
	public Rect rtit1;
	public Rect rtit2;
	public Rect rbg1;
	public Rect rbg2;
	public Rect rbg3;
	public Color rbgcol;
	public Texture rbgtex;
	public GUIObject button_tactile;
	public GUIObject button_pad1;
	public GUIObject button_pad2;
	private float last_change;
	private float changetimeout;
	private bool two_joysticks;
}
