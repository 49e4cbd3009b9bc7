/*
 * Shows a menu with buttons for downloading, editing and sharing team sets, and runs the share
 * flow as a small state machine held in start_upload. At 0 the menu is shown, at 1 a popup asks
 * for a username and a set name, and at 2 a wait screen covers the menu while uploadTeams posts
 * the saved team data as a form. CustomGUI reads and advances that state each frame, and the
 * coroutine sets it back to 0 once the request finishes. Share can only be clicked when every
 * loaded team is marked edited.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CustomizeTeams : DefaultGUI
{
	public GUIObject bg;
	public GUIObject bot_download;
	public GUIObject bot_share;
	public GUIObject bot_edit;
	/// <summary>
	/// Share flow state: 0 idle, 1 popup open, 2 upload running. Any value above 0 disables the
	/// menu buttons and makes goBack return early.
	/// </summary>
	public int start_upload;

	public GUIObject popup_bg, popup_ok, popup_cancel;
	public Rect input_rect;
	public Rect input_rect2;
	public Rect alias;
	public Rect teamset;
	public Rect rq;
	public string input_name;
	public string input_name2;

	public Rect fulls;
	public Texture tex;
	public Team[] teams;
	/// <summary>
	/// CustomStart clears this if any loaded team is not marked edited, which keeps Share disabled.
	/// An empty team list leaves it true.
	/// </summary>
	public bool edited = true;

	public override void CustomStart ()
	{
		edited = true;
		teams = XMLParser.loadTeams ();
		for (int i=0; i<teams.Length; i++)
		{
			if(teams[i].edited == false)
			{
				edited = false
				; break;
			}
		}

		input_name = String.Empty;

		start_upload = 0;

		title = LocaleManager.getLiteral ("Customize teams");
		has_bg = true;
		title_anim = true;

		bg = new GUIObject ("newGUI/fons_tutorial", TextAnchor.MiddleCenter, 0, 0);
		popup_bg = new GUIObject ("newGUI/fondo_box", TextAnchor.MiddleCenter, 0, 0);

		bot_download = new GUIObject (LocaleManager.getLiteral("DOWNLOAD TEAM SETS"), TextAnchor.MiddleCenter, 0,-110,default_skin.GetStyle("homebutton"));
		buttons.Add (bot_download);
		bot_edit = new GUIObject (LocaleManager.getLiteral("EDIT YOUR TEAM SET"), TextAnchor.MiddleCenter, 0, 0, default_skin.GetStyle("homebutton"));
		buttons.Add (bot_edit);
		bot_share = new GUIObject (LocaleManager.getLiteral("SHARE YOUR TEAM SET"), TextAnchor.MiddleCenter, 0, 110, default_skin.GetStyle("homebutton"));
		buttons.Add (bot_share);


		// popup_bg.rect is in scaled units, as the input rects below show by adding offsets times
		// xp, so it is divided by xp and yp here to match the unscaled offsets passed to
		// GUIObject.
		popup_cancel = new GUIObject(LocaleManager.getLiteral("Cancel"),TextAnchor.UpperLeft,popup_bg.rect.x/xp+420,popup_bg.rect.y/yp+535,default_skin.GetStyle("buttontactic"));
		popup_ok = new GUIObject(LocaleManager.getLiteral("OK"),TextAnchor.UpperLeft,popup_bg.rect.x/xp+605,popup_bg.rect.y/yp+535,default_skin.GetStyle("buttontactic"));


		input_rect=new Rect (popup_bg.rect.x + 380 * xp, popup_bg.rect.y + 410 * yp, 450 * xp, 50 * yp);
		input_rect2=new Rect (popup_bg.rect.x + 380 * xp, popup_bg.rect.y + 470 * yp, 450 * xp, 50 * yp);
		alias = new Rect (input_rect.x - 180 * xp, input_rect.y , 450 * xp, 50 * yp);
		teamset = new Rect (input_rect2.x - 180 * xp, input_rect2.y , 450 * xp, 50 * yp);
		rq = new Rect (popup_bg.rect.xMin + 170 * xp, popup_bg.rect.yMin + 348 * yp, 510 * xp, 40 * yp);


		fulls = new Rect (0, 0, Screen.width, Screen.height);
		// Prefills the username with the one uploadTeams saved on the last share, or an empty
		// string on first use.
		input_name = PlayerPrefs.GetString ("UserName", String.Empty);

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
		// While the popup or the upload is showing, the menu buttons are drawn disabled so clicks
		// only reach the popup.
		if (start_upload > 0)
			GUI.enabled = false;
		if (bot_download.button ()) {
			CustomTeamsList.page = 0;
			CustomTeamsList.order = 0;
			jumpScene ("custom_teams_list");
		}
		if (bot_edit.button ()) {
			if (GlobalData.isEditorOpen)
			{
				jumpScene ("select_team");
				GlobalData.state = GameState.TEAMEDITOR;
			}
			else
				InAppPayments.requestPurchase ("team_editor");
		}
		// Share stays disabled while a share flow is active or while any team is unedited.
		if (start_upload > 0 || edited==false)
			GUI.enabled = false;
		if (bot_share.button ()) {
			start_upload = 1;
		}	


		// Re-enabled here so the popup controls are not left disabled by the menu checks above.
		GUI.enabled = true;
		if (start_upload == 1) {
			// Dims the menu by drawing tex over the whole screen at 70% alpha, then sets alpha to
			// 1 for the popup.
			Color c = GUI.color;
			c.a = 0.7f;
			GUI.color = c;
			GUI.DrawTexture (fulls, tex, ScaleMode.StretchToFill);
			
			Color c1 = GUI.color;
			c1.a = 1;
			GUI.color = c1;
		
			popup_bg.alpha=1;
			popup_bg.draw ();

			// Both fields pass through cleanText every frame, so disallowed characters vanish as
			// they are typed. The username is capped at 10 characters and the set name at 22.
			input_name = cleanText (GUI.TextField (input_rect, input_name, "textfield"),10);
			input_name2 = cleanText (GUI.TextField (input_rect2, input_name2, "textfield"),22);

			GUI.Label (rq, LocaleManager.getLiteral ("Share your current team set online?"), "leftlabelwhite");
			GUI.Label (alias, LocaleManager.getLiteral ("Username"), "leftlabelblack");
			GUI.Label (teamset, LocaleManager.getLiteral ("Team set name"), "leftlabelblack");
			// OK is disabled until both fields hold at least one character. GUI.enabled is reset
			// right after, so Cancel always works.
			if (input_name.Length==0 || input_name2.Length==0)
				GUI.enabled = false;

			if(popup_ok.button())
			{
				// The state moves to 2 before the coroutine starts, so from the next frame the
				// wait screen replaces the popup and OK cannot start a second upload.
				start_upload = 2;
				StartCoroutine (uploadTeams ());
			}
			GUI.enabled = true;
			if(popup_cancel.button())
			{
				start_upload = 0;
			}

		}
		else if (start_upload == 2) {
			Color c = GUI.color;
			c.a = 0.7f;
			GUI.color = c;
			GUI.DrawTexture (fulls, tex, ScaleMode.StretchToFill);
			
			Color c1 = GUI.color;
			c1.a = 1;
			GUI.color = c1;
			
			bg.alpha=1;
			bg.draw ();

			GUI.Label (fulls, LocaleManager.getLiteral ("Uploading, please wait..."), "centeredlabel");
		}


		// In state 2 Back can still be clicked, but goBack returns without leaving.
		if (botPrev.button())
			goBack ();
	}
	public override
	IEnumerator uploadTeams ()
	{
		System.Net.ServicePointManager.Expect100Continue = false;
		// Saves the username so the next visit prefills it.
		PlayerPrefs.SetString ("UserName", input_name);
		PlayerPrefs.Save ();
		WWWForm form = new WWWForm ();
		form.AddField ("id_user", "0");
		form.AddField ("nickname", input_name);
		form.AddField ("score", "0");
		form.AddField ("name", input_name2);
		// The form carries the username, the set name and the full text of countries.xml from the
		// persistent data folder. id_user and score are sent as fixed zeros.
		string str = System.IO.File.ReadAllText (Application.persistentDataPath + "/countries.xml");
		form.AddField ("data", str);
		WWW upload = new WWW ("http://www.teamsets.example/striker_soccer_euro/new_team_set.php", form);
		
		// Yields until the request is done, then start_upload returns to 0, which brings the menu
		// back.
		while (!upload.isDone)
			yield return upload;

		start_upload = 0;
	}

	public override string
	cleanText (string str,int max)
	{
		// Removes every character other than ASCII letters, digits, space and hyphen, then cuts
		// the result to max characters. For example, "Team_1!" with max 10 becomes "Team1".
		System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex ("[^a-zA-Z0-9 -]");
		str = rgx.Replace (str, String.Empty);
		if (str.Length>max)
			str = str.Substring (0, max);
		return str;
	}

	public override void 
	buttonUpdate (Rect r)
	{
		base.buttonUpdate (r);
	}
	
	public override void
	goBack()
	{
		// Back is blocked with the menu buttons while the popup or the upload is showing.
		if (start_upload > 0)
			return;
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("main_menu");
		GlobalData.state=GameState.MAINMENU;
	}
}
