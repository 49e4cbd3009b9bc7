/*
 * Shows an upgrade offer between scenes. CustomStart builds the artwork and buttons, then starts
 * two iTween value tweens: one fades in the bar and buy button at once, the other fades in the
 * skip button after four seconds. On most visits CustomStart jumps straight on; otherwise
 * CustomGUI draws the offer every frame, repeating the same counter test so skipped visits draw
 * nothing. Skip and buy both go through fireButtonAnim, and buttonUpdate writes the animated rect
 * back onto the pressed button.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Interstitial : DefaultGUI
{
	public GUIObject bg;

	public GUIObject logo;

	public GUIObject bar;

	public GUIObject rik;

	public GUIObject screen;

	public GUIObject bot_skip;

	public GUIObject bot_buy;

	/// <summary>
	/// Scratch rectangle that drawText overwrites on every call, so its starting size never shows.
	/// </summary>
	public Rect r;

	public GUIStyle gs;

	public static int show_counter;

	public override void CustomStart()
	{
		has_bg = true;
		title_anim = true;
		bg = new GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0f, 0f, null);
		logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0f, -100f, null);
		bar = new GUIObject("newGUI/fons_menu_bottom", TextAnchor.LowerLeft, -70f, 17f, null);
		rik = new GUIObject("newGUI/richard", TextAnchor.LowerRight, -40f, -50f, null);
		screen = new GUIObject("newGUI/screen_06", TextAnchor.MiddleCenter, 310f, 80f, null);
		bot_skip = new GUIObject(LocaleManager.getLiteral("SKIP"), TextAnchor.LowerRight, 120f, 24f, default_skin.GetStyle("homebutton"));
		bot_buy = new GUIObject(LocaleManager.getLiteral("UPGRADE"), TextAnchor.LowerRight, 490f, 24f, default_skin.GetStyle("homebutton"));
		// The skip button, buy button and bar start invisible; the tweens below raise their alpha
		// from 0 to 1.
		bot_skip.alpha = 0;
		bot_buy.alpha = 0;
		bar.alpha = 0;
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		r = new Rect(0f, 0f, 10f, 10f);
		Hashtable animArgs = new Hashtable();
		animArgs.Add("from", 0f);
		animArgs.Add("to", 1f);
		animArgs.Add("onupdate", "startAnimUpdate");
		animArgs.Add("time", 1);
		animArgs.Add("delay", 0);
		animArgs.Add("easetype", "easeOutCubic");
		// iTween calls the method named by "onupdate" on this object each step, passing the value
		// as it eases from 0 to 1 over one second.
		iTween.ValueTo(gameObject, animArgs);
		Hashtable skipArgs = new Hashtable();
		skipArgs.Add("from", 0f);
		skipArgs.Add("to", 1f);
		skipArgs.Add("onupdate", "startSkipUpdate");
		skipArgs.Add("time", 1);
		skipArgs.Add("delay", 4);
		skipArgs.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, skipArgs);
		back_button = "main_menu";
		// A non-empty message gets a trailing newline so it sits on its own line before the
		// "UPGRADE GAME" text in CustomGUI.
		if (GlobalData.interstitialMsg != string.Empty)
		{
			GlobalData.interstitialMsg += "\n";
		}
		// The counter is static, so it counts the visits of the run; the pre-increment makes the
		// first visit 1; the offer shows only when the count is 2, 5, 8 and so on, and every other
		// visit jumps straight to the next scene.
		if (++show_counter % 3 != 2)
		{
			jumpScene(GlobalData.nextScene);
		}
	}

	public override void startAnimUpdate(float size)
	{
		bar.animAlpha(size);
		bot_buy.animAlpha(size);
		bar.animAppearLeft(size);
	}

	public override void startSkipUpdate(float size)
	{
		bot_skip.animAlpha(size);
	}

	public override void CustomUpdate()
	{
	}

	public override void CustomGUI()
	{
		if (show_counter % 3 != 2)
		{
			return;
		}
		bg.draw();
		logo.drawShrink(110f);
		rik.alpha = 0.8f;
		rik.draw();
		bar.draw();
		// Clicks count only once alpha passes 0.8, late in the fade that begins four seconds after
		// start.
		if (bot_skip.button() && bot_skip.alpha > 0.8f)
		{
			fireButtonAnim("skip", bot_skip.rect);
			jumpScene(GlobalData.nextScene);
		}
		if (bot_buy.button())
		{
			fireButtonAnim("buy", bot_buy.rect);
			GlobalData.goToAppStore();
		}
		drawText(bg.rect.xMin + 60f * DefaultGUI.xp, bg.rect.yMin + 40f * DefaultGUI.yp, 700f * DefaultGUI.xp, 300f * DefaultGUI.yp, GlobalData.interstitialMsg + LocaleManager.getLiteral("UPGRADE GAME"), Color.red, TextAnchor.UpperLeft);
		// Same box as the heading but 100 units down instead of 40, both scaled by xp/yp.
		drawText(bg.rect.xMin + 60f * DefaultGUI.xp, bg.rect.yMin + 100f * DefaultGUI.yp, 700f * DefaultGUI.xp, 300f * DefaultGUI.yp, LocaleManager.getLiteral("UPGRADE GAME FEATURES"), Color.black, TextAnchor.UpperLeft);
	}

	public override void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w;
		r.yMax = y + h;
		gs.normal.textColor = c;
		gs.alignment = a;
		GUI.Label(r, t, gs);
	}

	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
		// These names match those passed to fireButtonAnim in CustomGUI, so the animated rect
		// moves the pressed button.
		if (anim_button_name == "skip")
		{
			bot_skip.rect = r;
		}
		else if (anim_button_name == "buy")
		{
			bot_buy.rect = r;
		}
	}
}
