/*
 * Offers two ways into a friendly match. Kids mode sets touch control for team one, no controller
 * for team two and the KIDS control mode. A normal friendly goes to controller selection when
 * joysticks are available, or else sets the same touch defaults. Both paths set the state to
 * SELECTTEAM1.
 */
using UnityEngine;

[System.Serializable]
public class FriendlySelect : DefaultGUI
{
	public GUIObject bg;
	public GUIObject bot_kids;
	public GUIObject bot_friendly;

	public override void CustomStart ()
	{
		title = LocaleManager.getLiteral ("Friendly match");
		has_bg= true;
		title_anim = true;

		bg = new GUIObject ("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0);
		bot_kids = new GUIObject (LocaleManager.getLiteral("KIDS MODE"), TextAnchor.MiddleCenter, 0,-70,default_skin.GetStyle("homebutton"));
		bot_friendly = new GUIObject (LocaleManager.getLiteral("FRIENDLY MATCH"), TextAnchor.MiddleCenter, 0, 70,default_skin.GetStyle("homebutton"));

		buttons.Add (bot_kids);
		buttons.Add (bot_friendly);
		buttons.Add (botPrev);
	}
	public override void
	CustomUpdate ()
	{
		
	}

	public override void
	CustomGUI ()
	{
		bg.draw ();
		
		if (bot_kids.button()) {
			GlobalData.controller_team1 = "touch";
			GlobalData.controller_team2 = string.Empty;
			GlobalData.Control = "KIDS";

			fireButtonAnim ("kids", bot_kids.rect);
			jumpScene ("select_team");
			GlobalData.state = GameState.SELECTTEAM1;
		}
		if (bot_friendly.button()) {
			fireButtonAnim ("friendly", bot_friendly.rect);
			// Without joysticks the controller screen is skipped, and the touch defaults are set
			// here instead.
			if (joysticks_available) {
				jumpScene ("select_controler");
			} else {
				GlobalData.controller_team1 = "touch";
				GlobalData.controller_team2 = string.Empty;
				jumpScene ("select_team");
			}
			GlobalData.state = GameState.SELECTTEAM1;	
		}
		if (botPrev.button())
			goBack ();
	}
	
	public override void
	goBack()
	{
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state=GameState.MAINMENU;
	}
}
