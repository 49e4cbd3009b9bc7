/*
 * Shows the match controls and starts a match once the player taps or navigates. CustomGUI picks a
 * layout: controller (is_moga or an Amazon console), OUYA, or touch, and drops the direction help
 * in KIDS control mode. CustomUpdate jumps to one of three stadium scenes at random. Each text
 * line goes through drawText, which reuses one Rect and one GUIStyle.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : DefaultGUI
{
	
	public GUIObject bg;
	
	public GUIObject logo;
	
	public GUIObject joystick;
	
	public GUIObject aureola;
	
	public GUIObject barra;
	
	public Rect r;
	
	public GUIStyle gs;
	
	public GUIObject moga_joystick;
	
	/// <summary>
	/// Set in CustomStart, and CustomUpdate ignores input until more than 0.5 s has passed since
	/// then.
	/// </summary>
	private float start_time;
	
	private bool is_moga = false;
	
	private bool is_pocket = false;
	
	public override void CustomStart()
	{
		start_time = Time.time;
		this.has_bg = true;
		this.title_anim = true;
		bg = new GUIObject("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0, null);
		logo = new GUIObject("newGUI/logo_striker_soccer", TextAnchor.UpperCenter, 0, -100, null);
		joystick = new GUIObject("newGUI/joystick", TextAnchor.MiddleLeft, 90, 0, null);
		aureola = new GUIObject("newGUI/joystick_aureola", TextAnchor.MiddleLeft, 30, 0, null);
		barra = new GUIObject("strikerGui/strikerHUD/barra_energia", TextAnchor.MiddleRight, 20, 0, null);
		gs = new GUIStyle();
		gs.font = DefaultGUI.default_skin.font;
		gs.fontSize = DefaultGUI.default_skin.label.fontSize;
		gs.wordWrap = true;
		// drawText overwrites all four edges before every label, so this size never shows.
		r = new Rect(0, 0, 10, 10);
		this.back_button = "main_menu";
	}
	
	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
	}
	
	public override void CustomUpdate()
	{
		if (Input.GetMouseButton(0) || navigateAny())
		{
			// The test is strict, so a press at exactly 0.5 s is still ignored.
			if (!(Time.time - start_time <= 0.5f))
			{
				// The integer RandomRange excludes its upper bound, so rnd is 0, 1 or 2.
				int rnd = UnityEngine.Random.RandomRange(0, 3);
				if (rnd == 0)
				{
					jumpScene("dayStadiumLevel");
				}
				else
				{
					if (rnd == 1)
					{
						jumpScene("nightStadiumLevel");
					}
					else
					{
						jumpScene("dawnStadiumLevel");
					}
				}
			}
		}
	}
	
	public override void CustomGUI()
	{
		bg.draw();
		logo.drawShrink(110);
		// The touch joystick and its halo appear only without a controller, outside KIDS mode, and
		// not on OUYA or an Amazon console.
		if (!is_moga && GlobalData.Control != "KIDS" && !(GlobalData.isOUYA) && !(mobileIntegration.isAmazonConsole()))
		{
			joystick.draw();
			aureola.draw();
		}
		if (is_moga || mobileIntegration.isAmazonConsole())
		{
			moga_joystick.draw();
		}
		barra.draw();
		// KIDS mode skips only the direction captions; the bar and action texts still show.
		if (GlobalData.Control != "KIDS")
		{
			if (is_moga || mobileIntegration.isAmazonConsole())
			{
				drawText(moga_joystick.rect.xMin - 120 * DefaultGUI.xp, moga_joystick.rect.yMin + 80 * DefaultGUI.yp, 300 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("DIRECTION CONTROL"), Color.red, TextAnchor.UpperLeft);
				drawText(moga_joystick.rect.xMin - 120 * DefaultGUI.xp, moga_joystick.rect.yMin + 110 * DefaultGUI.yp, 200 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("joystick help"), Color.black, TextAnchor.UpperLeft);
			}
			else
			{
				if (GlobalData.isOUYA)
				{
					drawText(aureola.rect.xMax + 10 * DefaultGUI.xp, aureola.rect.yMin, 300 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("DIRECTION CONTROL"), Color.red, TextAnchor.UpperLeft);
					drawText(aureola.rect.xMax + 10 * DefaultGUI.xp, aureola.rect.yMin + 30 * DefaultGUI.yp, 200 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("joystick help"), Color.black, TextAnchor.UpperLeft);
				}
				else
				{
					drawText(aureola.rect.xMax + 10 * DefaultGUI.xp, aureola.rect.yMin, 300 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("DIRECTION CONTROL"), Color.red, TextAnchor.UpperLeft);
					drawText(aureola.rect.xMax + 10 * DefaultGUI.xp, aureola.rect.yMin + 30 * DefaultGUI.yp, 200 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("touch help"), Color.black, TextAnchor.UpperLeft);
				}
			}
		}
		if (is_moga || mobileIntegration.isAmazonConsole())
		{
			this.showControlText(LocaleManager.getLiteral("shoot help").Replace("fire button", "A button"), String.Empty, LocaleManager.getLiteral("fire start").Replace("fire button", "A button"));
			// When is_pocket is set, PAUSE shifts a further 130 scaled units left.
			drawText(moga_joystick.rect.xMax - 360 * DefaultGUI.xp - ((!is_pocket)?0:130 * DefaultGUI.xp), moga_joystick.rect.yMax, 250 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("PAUSE"), Color.red, TextAnchor.UpperCenter);
		}
		else
		{
			if (GlobalData.isOUYA)
			{
				DefaultGUI.showOUYAButton(barra.rect.xMin - 300 * DefaultGUI.xp - 20 * DefaultGUI.xp, aureola.rect.yMin - 22 * DefaultGUI.yp, "O");
				this.showControlText(LocaleManager.getLiteral("shoot help"), String.Empty, LocaleManager.getLiteral("fire start"));
				// Blinks in step with the start text in showControlText.
				if (Mathf.Floor(this.diffTime * 2) % 2 != 0)
				{
					DefaultGUI.showOUYAButton(Screen.width * 0.23f, this.bg.rect.yMax + 26 * DefaultGUI.yp - 20 * DefaultGUI.yp, "O");
				}
			}
			else
			{
				this.showControlText(LocaleManager.getLiteral("touch short help"), LocaleManager.getLiteral("touch long help"), LocaleManager.getLiteral("touch start"));
			}
		}
	}
	
	/// <summary>
	/// Places t1 right-aligned left of the energy bar, and t2 under an ACTION heading only when t2
	/// is non-empty. t3 is a blinking line near the bottom of the screen.
	/// </summary>
	public override void showControlText(string t1, string t2, string t3)
	{
		drawText(barra.rect.xMin - 250 * DefaultGUI.xp, aureola.rect.yMin - 30 * DefaultGUI.yp, 240 * DefaultGUI.xp, 300 * DefaultGUI.yp, t1, Color.black, TextAnchor.UpperRight);
		if (t2 != String.Empty)
		{
			drawText(aureola.rect.xMax + 90 * DefaultGUI.xp, aureola.rect.yMin + 150 * DefaultGUI.yp, 400 * DefaultGUI.xp, 300 * DefaultGUI.yp, LocaleManager.getLiteral("ACTION"), Color.red, TextAnchor.UpperLeft);
			drawText(aureola.rect.xMax + 90 * DefaultGUI.xp, aureola.rect.yMin + 180 * DefaultGUI.yp, 400 * DefaultGUI.xp, 300 * DefaultGUI.yp, t2, Color.black, TextAnchor.UpperLeft);
		}
		// Parity flips every 0.5 of diffTime: at 0.7 the floor is 1 and the text shows, and at 1.2
		// it is 2 and the text is hidden.
		if (Mathf.Floor(this.diffTime * 2) % 2 != 0)
		{
			drawText(0, Screen.height - 60 * DefaultGUI.yp, Screen.width, 30 * DefaultGUI.yp, t3, Color.red, TextAnchor.UpperCenter);
		}
	}
	
	/// <summary>
	/// Turns position and size into edges, so 10, 20, 100, 50 give a rect from (10, 20) to (110,
	/// 70). Color and alignment are set on the shared style each call.
	/// </summary>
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
}
