/*
 * Shows the pre-match screen: both teams' crests and names, with each team's kit texture applied
 * to a player mesh in the scene. Next moves GlobalData.state to the matching game state, then
 * takes one of three paths. It opens a no-games-left popup with a 30-minute refill countdown in
 * lite builds, requests a full-game unlock on a locked OUYA after the first game, or otherwise
 * goes to the tutorial interstitial. CustomUpdate polls the purchase flags and opens a
 * purchase-complete popup when one is granted. While either popup shows, the main buttons are
 * disabled, and popup buttons ignore input for one second after opening.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[System.Serializable]
public class MatchPreview : DefaultGUI
{
	
	public GUIObject logo;
	public GUIObject banda;
	public GUIObject bandera1;
	public GUIObject bandera2;
	
	public GUIObject player1;
	
	public Rect labelr;

    //Popup variables
    public GUIObject popup_bg;

    /// <summary>
    /// popup_enabled drives the no-games-left popup; popup_purchase_enabled drives the
    /// purchase-complete popup.
    /// </summary>
    private bool popup_enabled;
    public Rect popup_title;
    public Rect popup_text;

    public GUIObject popup_cancel;
    public GUIObject popup_buy;
    public GUIObject popup_ok;

    private bool popup_purchase_enabled;

    /// <summary>
    /// Set when a purchase request is sent and cleared by CustomUpdate once the store reports the
    /// result.
    /// </summary>
    private bool waiting_purchase;

    private int games_left_num;
    private int games_left_limit;

    /// <summary>
    /// Stored text of the last refill time, parsed into last_time as the start of the 30-minute
    /// countdown.
    /// </summary>
    private string games_left_last_time;
    private DateTime last_time;

    /// <summary>
    /// Time.time when a popup opened, used for the one-second input guard.
    /// </summary>
    private float popup_time;

    public GUIObject games_left;
    public Rect games_left_num_rect;
    public Rect games_left_tit_rect;
    public Rect games_left_time_rect;

    private bool waiting_unlock;
	
	public MatchPreview() : base() 
    {
        // These defaults are replaced in CustomStart by the stored PlayerPrefs values.
        games_left_limit = 4;
        games_left_last_time = string.Empty;
	}
	
	public override void CustomStart () 
    {
        if (GlobalData.state == GameState.STATE_EUROCUP_PREVIEW)
            GlobalData.is_eurocup = true;
		
		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,12, null);
		banda = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.UpperCenter,0,250, null);
		bandera1 = new GUIObject(GlobalData.team1.getEscut(),TextAnchor.UpperLeft,220,280, null);
		bandera2 = new GUIObject(GlobalData.team2.getEscut(),TextAnchor.UpperRight,220,280, null);
		
		player1 = new GUIObject(TextAnchor.UpperLeft, -140, 40, 1200, 600, true);
        // Requires scene objects at these exact paths; if Find returns null, GetComponent throws.
        GameObject player_mesh = GameObject.Find("player 1/player_normal_mesh");
        player_mesh.GetComponent<Renderer>().material.mainTexture = GlobalData.team1.getTexture();

        player_mesh = GameObject.Find("player 2/player_normal_mesh");

        player_mesh.GetComponent<Renderer>().material.mainTexture = GlobalData.team2.getTexture();
		
		labelr = new Rect (0, banda.rect.yMin, Screen.width, banda.rect.height);
		has_bg = true;
        
        iTween.ValueTo(gameObject, new Hashtable{ {"from", 0.0f}, {"to", 1.0f}, {"onupdate", "startAnimUpdate"}, {"time", 1}, {"easetype", "easeOutCubic"}});
        back_button = "main_menu";
		buttons.Add(botNext);
        buttons.Add(botPrev);

        popup_bg = new GUIObject("newGUI/fondo_box",TextAnchor.MiddleCenter,0,0, null);
        popup_title = new Rect(160*xp, 350*yp + popup_bg.rect.yMin, 600*xp, 40*yp);
        popup_text = new Rect(160*xp, 430*yp + popup_bg.rect.yMin, 450*xp, 40*yp);

        // Popup rects are divided by xp and yp back into design units before the offsets are
        // added. Cancel sits at 320, OK at 405 and Get more at 510 from the box's left edge.
        popup_cancel = new GUIObject(LocaleManager.getLiteral("Cancel"),TextAnchor.UpperLeft, popup_bg.rect.x/xp + 320, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));
        popup_buy = new GUIObject(LocaleManager.getLiteral("Get more"),TextAnchor.UpperLeft, popup_bg.rect.x/xp + 510, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));
        popup_ok = new GUIObject(LocaleManager.getLiteral("OK"),TextAnchor.UpperLeft, popup_bg.rect.x/xp + 405, popup_bg.rect.y/yp + 500, default_skin.GetStyle("buttontactic"));

        games_left_num = GlobalData.getCurrentGamesLeft();

        games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit", 4);
        games_left_last_time = PlayerPrefs.GetString("GamesLeftLastTime", string.Empty);

        // With no stored refill time, the countdown starts from now.
        if(games_left_last_time == string.Empty)
            last_time = DateTime.Now;
        else
            last_time = DateTime.Parse(games_left_last_time);


        popup_enabled = false;
        popup_purchase_enabled = false;

        botPrev.alpha = 1;
        botNext.alpha = 1;

        games_left = new GUIObject("newGUI/games_left",TextAnchor.LowerRight,20,18, null);
        // The games-left rects are fractions of a 287 by 83 layout scaled to the drawn size. For
        // example, the number box starts 15/287 across and 16/83 down.
        games_left_num_rect = new Rect(games_left.rect.x + games_left.rect.width*15/287, games_left.rect.y + games_left.rect.height*16/83, games_left.rect.width*57/287, games_left.rect.height*57/83);
        games_left_tit_rect = new Rect(games_left.rect.x + games_left.rect.width*86/287, games_left.rect.y + games_left.rect.height*20/83, games_left.rect.width*138/287, games_left.rect.height*24/83);
        games_left_time_rect = new Rect(games_left.rect.x + games_left.rect.width*86/287, games_left.rect.y + games_left.rect.height*47/83, games_left.rect.width*138/287, games_left.rect.height*24/83);
	}
	
	public override void startAnimUpdate  (float size) 
    {
		banda.animAppearLeft(size);
		bandera1.animAlpha(size);
		bandera2.animAlpha(size);
		banda.animAlpha(size);

	}
	
	public override void CustomUpdate() 
    {
	    // Consumes the store's award flag once by resetting it. It then adds the games, refreshes
	    // the shown count and opens the confirmation popup.
	    if(waiting_purchase && InAppPayments.extra_games_awarded)
        {
            waiting_purchase = false;

            GlobalData.addGamesLeft();

            InAppPayments.extra_games_awarded = false;

            popup_time = Time.time;

            popup_purchase_enabled = true;

            games_left_num = GlobalData.getCurrentGamesLeft();
        }

        // The unlock path uses the same confirmation popup but changes no games-left count.
        if(waiting_unlock && GlobalData.isUnlocked)
        {
            waiting_unlock = false;

            popup_time = Time.time;

            popup_purchase_enabled = true;
        }
	}
	
	public override void CustomGUI () 
    {
		// Disabling GUI makes the main buttons inert behind a popup. GUI.enabled is restored below
		// before the popups draw, so their own buttons still respond.
		if(popup_enabled || popup_purchase_enabled)
			GUI.enabled = false;

        logo.draw();
        banda.draw();
		bandera1.draw();
		bandera2.draw();

        player1.draw();
        GUI.Label(labelr, LocaleManager.getLiteral(GlobalData.team1.name) + "\nVS.\n" + LocaleManager.getLiteral(GlobalData.team2.name),"centeredlabel" );

		//Tornar enrera
        if(botPrev.button())
            goBack();

        //Start
        if (botNext.button())
        {
            if(!popup_purchase_enabled && !popup_enabled)
            {
                fireButtonAnim("next", botNext.rect);

                // The state moves to the game state before the gating checks run, including when a
                // popup is about to block play.
                if(GlobalData.state == GameState.STATE_VERSUS)
                    GlobalData.state = GameState.STATE_GAME;
                else if(GlobalData.state == GameState.STATE_EUROCUP_PREVIEW)
                    GlobalData.state = GameState.STATE_EUROCUP_GAME;

                int cgl = GlobalData.getCurrentGamesLeft ();
                
                // Lite builds with no games left get the countdown popup. Locked OUYA builds let
                // the first game through, tracked by GamesPlayed being 0. Every other case goes
                // straight to the tutorial interstitial.
                if(cgl <= 0 && GlobalData.isLite)
                {
                    popup_enabled = true;

                    popup_time = Time.time;
                }
                else if(GlobalData.isOUYA && !GlobalData.isUnlocked)
                {
                    int gp = PlayerPrefs.GetInt("GamesPlayed", 0);

                    if(gp > 0)
                    {
                        InAppPayments.requestPurchase("unlock_full_game");
                        
                        waiting_unlock = true;
                    }
                    else
                    {
                        GlobalData.goToInterstital("tutorial",string.Empty);
                    }
                }
                else
                    GlobalData.goToInterstital("tutorial", string.Empty);
            }

        }

		GUI.enabled = true;

        if(popup_enabled)
        {
            if(GlobalData.isLite || GlobalData.isOUYA)
            {
                // Dims the whole window with the overlay texture at 75% alpha, then resets the
                // colour so the popup draws opaque.
                GUI.color = Color.white;
                
                float a = 0.75f;
                
                Color color = GUI.color;
                
                color.a = a;
                
                Color show = GUI.color = color;
                
                GUI.DrawTexture(fullWindowRect, DefaultGUI.textoverlay, ScaleMode.StretchToFill);
                
                GUI.color = Color.white;

                popup_bg.draw();
                
                GUI.Label(popup_title, LocaleManager.getLiteral("No more games left"), "centeredlabelwhite");

                // Remaining seconds of a 1800-second wait: 1700 seconds elapsed leaves 100. At
                // zero or below, one game is added, the timer restarts at 1800 and both values are
                // saved.
                double diff = DateTime.Now.Subtract(last_time).TotalSeconds;

                diff = 1800 - diff;

                if(diff <= 0)
                {
                    diff = 1800;

                    last_time = DateTime.Now;

                    games_left_num++;

                    games_left_last_time = last_time.ToString("yyyy-MM-dd H:mm:ss");

                    PlayerPrefs.SetInt("GamesLeftNum", games_left_num);

                    PlayerPrefs.SetString("GamesLeftLastTime", last_time.ToString("yyyy-MM-dd H:mm:ss"));
                    
                    PlayerPrefs.Save();
                }

                // Splits the remainder into a zero-padded mm:ss label; 100 seconds gives mins 1
                // and secs 40, shown as "01:40".
                int mins = (int)Mathf.Floor((float)(diff/60));
                diff -= mins*60;
                int secs = (int)Mathf.Floor((float)diff);

                GUI.Label(popup_text, LocaleManager.getLiteral("Time next game", "time", (mins >= 10 ? string.Empty : "0") + mins + ":" + (secs >= 10 ? string.Empty : "0") + secs), "centeredlabel");

                // Accepts the on-screen button or the A button on controller 0 or 1. Presses
                // within one second of opening are ignored.
                if(popup_cancel.button() || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1))
                {
                    if(Time.time - popup_time > 1)
                        popup_enabled = false;
                }

                // Requests the extra-games purchase; CustomUpdate completes the flow when the
                // store sets its award flag.
                if(popup_buy.button() || CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1))
                {
                    if(Time.time - popup_time > 1)
                    {
                        popup_enabled = false;

                        waiting_purchase = true;

                        InAppPayments.requestPurchase("5_extra_games");
                    }
                }
            }
        }
        
        if(popup_purchase_enabled)
        {
            GUI.color = Color.white;
            
            float a = 0.75f;
            
            Color color = GUI.color;
            
            color.a = a;
            
            Color show = GUI.color = color;
            
            GUI.DrawTexture(fullWindowRect, DefaultGUI.textoverlay, ScaleMode.StretchToFill);
            
            GUI.color = Color.white;
            
            popup_bg.draw();
            
            GUI.Label(popup_title, LocaleManager.getLiteral("Purchase complete"), "centeredlabelwhite");

            GUI.Label(popup_text, LocaleManager.getLiteral("You can play now"), "centeredlabel");
                
            // Any of the listed buttons closes the confirmation popup, but only after the
            // one-second guard has passed.
            if(popup_ok.button() || CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1) || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1))
            {
                if(Time.time - popup_time <= 1)
                    return;
                    
                popup_purchase_enabled = false;
            }
        }
	}
	
	/// <summary>
	/// Every branch returns to the select_tactic scene. Only the Eurocup preview restores the
	/// Eurocup tactic state; all other states go to the friendly tactic state.
	/// </summary>
	public override void goBack()
	{
        fireButtonAnim("prev", botPrev.rect);

        if(GlobalData.state == GameState.STATE_VERSUS)
        {
            jumpScene("select_tactic");
            GlobalData.state = GameState.STATE_SELECT_TACTIC;
        }
        else if(GlobalData.state == GameState.STATE_EUROCUP_PREVIEW)
        {
            jumpScene("select_tactic");
            GlobalData.state = GameState.STATE_EUROCUP_SELECT_TACTIC;
        }
        else
        {
            jumpScene("select_tactic");
            GlobalData.state = GameState.STATE_SELECT_TACTIC;
        }
	}
}
