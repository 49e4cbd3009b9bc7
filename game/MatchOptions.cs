/*
 * Shows an options box with difficulty and match-length selectors, plus a competition-type
 * selector only while GlobalData.state is STATE_EUROCUP_SELECT_TEAM. The stored picks from
 * PlayerPrefs are the starting values. The Next and Back buttons choose the next scene and the new
 * GlobalData.state from the current state. Friendly flows save through saveState, while the
 * Eurocup flow writes the picks onto the current competition.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class MatchOptions : DefaultGUI
{
    public GUIObject bar;
    public Rect rtitle;

    public GUISelect dificultat;
    public GUISelect duracion;

    public GUISelect tipo;

    public MatchOptions() : base() 
    {

    }

    public override void CustomStart ()
    {
        has_bg = true;
        title = LocaleManager.getLiteral("Options");
        title_anim = true;
		
		bar = new GUIObject("newGUI/fondo_box",TextAnchor.MiddleCenter,0,0, null);
		rtitle = new Rect(160*xp, 350*yp + bar.rect.yMin, 600*xp, 40*yp);

        // Stored indices fall back to 0 (easy) and 1 (5 min) when absent. Each indexes the option
        // arrays below, so a stored Duration of 2 selects "10 min".
        int level = PlayerPrefs.GetInt("DifficultyLevel", 0);
        int dur = PlayerPrefs.GetInt("Duration", 1);

        // Offsets are in design units, scaled by yp and added to the box top. The Eurocup layout
        // moves difficulty up 20 and duration up 30 to fit the type selector at 530. Outside that
        // state the type selector keeps offset 0 but is not drawn.
        float ypos_dif = 430;
        float ypos_dur = 500;

        float ypos_type = 0;

        if(GlobalData.state == GameState.STATE_EUROCUP_SELECT_TEAM)
        {
            ypos_dif = 410;
            ypos_dur = 470;

            ypos_type = 530;
        }

        dificultat = new GUISelect(new Rect(220*xp, bar.rect.yMin + ypos_dif*yp, 500*xp, 220*yp), new string[]{LocaleManager.getLiteral("easy"), LocaleManager.getLiteral("medium"), LocaleManager.getLiteral("hard")}, level, LocaleManager.getLiteral("Difficulty"));

        duracion = new GUISelect(new Rect(220*xp,  bar.rect.yMin + ypos_dur*yp, 500*xp, 220*yp), new string[]{ LocaleManager.getLiteral("3 min"), LocaleManager.getLiteral("5 min"), LocaleManager.getLiteral("10 min"), LocaleManager.getLiteral("15 min") }, dur, LocaleManager.getLiteral("Match length"));

        // Competition type always starts at index 0 (Official) and is never read from PlayerPrefs.
        tipo = new GUISelect(new Rect(220 * xp, bar.rect.yMin + ypos_type * yp, 500 * xp, 220 * yp), new string[] { LocaleManager.getLiteral("Official"), LocaleManager.getLiteral("Random") }, 0, LocaleManager.getLiteral("Competition type"));

        // Tweens 0 to 1 over one second, calling startAnimUpdate each step to fade the box in.
        iTween.ValueTo(gameObject, new Hashtable{ {"from", 0.0f}, {"to", 1.0f}, {"onupdate", "startAnimUpdate"}, {"time", 1}, {"easetype", "easeOutCubic"}});
        
        back_button = "main_menu";

        buttons.Add(botNext);
		buttons.Add(dificultat.bnext);
		buttons.Add(dificultat.bprev);
		buttons.Add(duracion.bnext);
		buttons.Add(duracion.bprev);

        // The type selector's arrows are registered only in the same state in which CustomGUI
        // draws it.
        if (GlobalData.state == GameState.STATE_EUROCUP_SELECT_TEAM)
        {

            buttons.Add(tipo.bnext);
            buttons.Add(tipo.bprev);

        }

        buttons.Add(botPrev);
    }
	
    public override void startAnimUpdate  (float size) 
    {
          bar.animAlpha(size);
    }
	
	public override void CustomUpdate() 
    {
		
	}
	
	public override void CustomGUI () 
    {
		bar.draw();
        GUI.Label(rtitle, LocaleManager.getLiteral("Options"), "centeredlabelwhite");

		dificultat.draw();
		duracion.draw();

		if(GlobalData.state == GameState.STATE_EUROCUP_SELECT_TEAM)
			tipo.draw();
		
		
		if(botPrev.button())
			goBack();

        if (botNext.button())
        {
            fireButtonAnim("next", botNext.rect);

            // Both friendly branches persist the picks via saveState. The Eurocup branch stores
            // them only on currenteurocup, where type index 1 means a random competition.
            if (GlobalData.state == GameState.STATE_SELECT_TEAM)
            {
                jumpScene("select_tactic");
                saveState();

                GlobalData.state = GameState.STATE_SELECT_TACTIC;
            }
            else if (GlobalData.state ==  GameState.STATE_TEAMS_TO_VERSUS)
            {
                jumpScene("main_menu");

                saveState();

                GlobalData.state = GameState.STATE_MAIN_MENU;
            }
            else if (GlobalData.state == GameState.STATE_EUROCUP_SELECT_TEAM)
            {
                jumpScene("group_list");

                GlobalData.currenteurocup.dificultad = dificultat.selectval;
                GlobalData.currenteurocup.tiempo_partidos = duracion.selectval;
                GlobalData.setCompetitionRandom(tipo.selectval == 1);

                GlobalData.state = GameState.STATE_EUROCUP_GROUP;
            }
        }
	}
	
	/// <summary>
	/// Only STATE_TEAMS_TO_VERSUS saves on the way back; the other handled states drop unsaved
	/// changes. In any unlisted state only the button animation plays.
	/// </summary>
	public override void goBack()
	{
        fireButtonAnim("prev", botPrev.rect);

        if (GlobalData.state == GameState.STATE_SELECT_TEAM)
        {
            jumpScene("select_team");

            GlobalData.state = GameState.STATE_CHOOSE_TEAM;
        }
        else if (GlobalData.state == GameState.STATE_TEAMS_TO_VERSUS)
        {
            jumpScene("main_menu");

            saveState();

            GlobalData.state = GameState.STATE_MAIN_MENU;
        }
        else if (GlobalData.state == GameState.STATE_EUROCUP_SELECT_TEAM)
        {
            jumpScene("select_team");

            GlobalData.state = GameState.STATE_EUROCUP_SELECT_TEAM_LIST;
        }
	}
	
	/// <summary>
	/// Writes both indices to PlayerPrefs, so the next CustomStart preselects them, and also pushes
	/// them into GlobalData.
	/// </summary>
	public override void saveState()
	{
		PlayerPrefs.SetInt("DifficultyLevel",dificultat.selectval);
		PlayerPrefs.SetInt("Duration",duracion.selectval);
		PlayerPrefs.Save();

        GlobalData.setDifficult(dificultat.selectval);
        GlobalData.setDuration(duracion.selectval);
	}
}
