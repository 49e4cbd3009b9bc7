/*
 * Shows the champions screen for the current eurocup. It sets GlobalData.is_eurocup, loads that
 * competition's teams, makes the team at index currenteurocup.equipo GlobalData.team1, and paints
 * that team's kit texture onto the players. Each frame CustomGUI draws the title and logo, and the
 * back button moves to finals_games in the AFTER_EUROCUP_FINALS state.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Champions : DefaultGUI {
	
	public GUIObject logo;
	public GUIObject champ;
	public GUIObject copa;
	public Rect r;
	public GUIStyle gs;
	public Team[] teams;
	
	public override void CustomStart() {
		GlobalData.is_eurocup = true;
		teams = XMLParser.loadTeams(""+GlobalData.currenteurocup.id);
		GlobalData.team1 = teams[GlobalData.currenteurocup.equipo];
		
		int j;
		// Only the direct children named player_normal_mesh of each Player-tagged object get the
		// kit texture; deeper children are not searched.
		GameObject[] goArray = GameObject.FindGameObjectsWithTag ("Player");
		for(j=0;j<goArray.Length;j++)
		{
			for(int i=0;i<goArray[j].transform.childCount;i++)
			{
				Transform ch = goArray[j].transform.GetChild(i);
				if (ch.name=="player_normal_mesh")
				ch.GetComponent<Renderer>().material.mainTexture = teams[GlobalData.currenteurocup.equipo].getTexture();
			}
		}
		
		champ = new GUIObject("newGUI/titol_champions"+(GlobalData.isChinos?"_cn":""),TextAnchor.LowerRight,80,50,null);
		logo = new GUIObject("newGUI/logo_striker_soccer"+(GlobalData.isChinos?"_cn":""),TextAnchor.UpperRight,0,-10,null);
		copa = new GUIObject("newGUI/copa",TextAnchor.MiddleLeft,30,00,null);
		
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		r = new Rect(0,0,10,10);
		
		back_button = "main_menu";
	}
	
	public override void CustomUpdate() {
		
	}
	
	public override void CustomGUI() {
		
		champ.drawShrink(30f);
		logo.drawShrink(60);
		if (botPrev.button()) goBack();
	}
	
	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		GlobalData.state = GameState.AFTER_EUROCUP_FINALS;
        jumpScene("finals_games");
    }
	
	/// <summary>
	/// Reuses the single Rect and GUIStyle fields rather than allocating new ones, so each call
	/// overwrites the bounds, colour and alignment set by the previous call.
	/// </summary>
	public override void drawText(float x,float y,float w,float h,string t,Color c,TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w; 
		r.yMax = y + h;
		
		gs.normal.textColor = c;
		gs.alignment = a;
		
		GUI.Label(r,t,gs);
	}
	
}
