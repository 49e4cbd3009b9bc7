/*
 * Shows the four groups with each team's logo and name before the group stage, first shuffling
 * teams into groups when the random-competition flag is set. CustomStart clears that flag after
 * shuffling, so coming back to this screen keeps the same draw. It lays out four boxes in a 2×2
 * grid and builds a logo and a name label for each grouped team, placed by its group box and row.
 * CustomGUI draws them, and Next saves the teams and the cup before opening the group board.
 */
using System;
using UnityEngine;
[Serializable]
public class GroupList : DefaultGUI 
{
	// variables
	
	// GUI TEXTURES
	public GUIObject bg;
	public GUIObject[] box;
	public GUIObject[] guiteams;
	public Rect[] tit;
	public GUIObject[] names;
	public Team[] teams;
	/// <summary>
	/// How much each logo is shrunk when drawn; it also offsets logo placement.
	/// </summary>
	public float shrink = 50;
	public string[] grnames = new string[] {"A", "B", "C", "D"};
	//----------------------------------------------
	// initialisation
	//----------------------------------------------
	public override void CustomStart()
	{
		int i, j;
		// Loads the list without a cup id, so ids index the full team list.
		teams = XMLParser.loadTeams();
		if (GlobalData.competition_random)
		{
			// The shuffle happens before any layout, so the positions below use the new groups.
			GlobalData.currenteurocup.ShuffleTeams();
			GlobalData.setCompetitionRandom(false);
		}
		
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.UpperCenter,0,0, null);
		box = new GUIObject[4];
		tit = new Rect[4];
		for (i=0;i<4;i++)
		{
			// i/2 is integer division, giving a 2×2 grid. i=0 → (-220,-100), i=1 → (130,-100), i=2
			// → (-195,140), i=3 → (155,140); the lower row is shifted 25 units right.
			float x = (i%2)*350-220+25*Mathf.Floor(i/2);
			float y = Mathf.Floor(i/2)*240-100;
			box[i] = new GUIObject("newGUI/pastilla_group",TextAnchor.UpperCenter,x,y, null);
			tit[i] = new Rect(box[i].rect.xMin+10*xp,box[i].rect.yMin+5*yp,310*xp,40*yp);
		}
		guiteams = new GUIObject[teams.Length];
		// Entries stay null for teams placed in no group.
		names = new GUIObject[teams.Length];
		for (i=0;i<teams.Length;i++)
			guiteams[i] = new GUIObject(teams[i].getEscut(), TextAnchor.UpperLeft, 0, 0, null);
		
		int id;
		for (i=0;i<4;i++)
		{
			for (j=0;j<4;j++)
			{
				id = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;
				// x = xMin-30xp and y = yMin+36j*yp+4yp put the logo to the left of name row j.
				guiteams[id].moveToTop(box[i].rect.xMin-(shrink-20)*xp,box[i].rect.yMin+j*36*yp-(shrink-54)*yp);
				// Positions are given in unscaled units, so the box coordinates are divided back
				// by xp/yp; the name sits 60 units right of the box edge and 50+36j units down.
				// The player's team uses the white style.
				names[id] = new GUIObject(LocaleManager.getLiteral(teams[id].name), TextAnchor.UpperLeft, box[i].rect.xMin/xp+60, box[i].rect.yMin/yp+j*36+50, default_skin.GetStyle(id!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));
			}
		}

		title = LocaleManager.getLiteral("Eurocup Groups");
		
		
		// Default GUI variables
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";
		buttons.Add(botPrev);
		buttons.Add(botNext);
		button_selected = 1;
		
	}

	//----------------------------------------------
	// animation start
	//----------------------------------------------
		
	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);		
	}

	//----------------------------------------------
	// main update dfunction
	//----------------------------------------------
	public override void CustomUpdate()
	{
				
	}

	//----------------------------------------------
	// Custom GUI function
	//----------------------------------------------
	
	public override void CustomGUI()
	{

		// MatchList
		int j;
		
		bg.draw();
		
		for (j=0;j<4;j++)
		{
			box[j].draw();			
			GUI.Label(tit[j],LocaleManager.getLiteral("Group_n","group",""+grnames[j]),"leftlabelwhite");	
		}
		
		// Every team placed in a group is drawn; a loaded team with no group has no names entry
		// and is skipped.
		for (j=0;j<teams.Length;j++)
		{
			if (names[j] == null) continue;
			guiteams[j].drawShrink(shrink);
			names[j].drawlabel();	
		}
		
		// shows the previous option on options shown
		if(botPrev.button())
			goBack();
		
		// shows the next option on options shown
		if(botNext.button())
		{
			fireButtonAnim("next", botNext.rect);
			// The shuffled teams and the cup are saved before leaving, so the group board and
			// later screens read the same groups.
			GlobalData.currenteurocup.saveTeams();
			GlobalData.currenteurocup.save();
			GlobalData.state = GameState.GROUP_BOARD;
			jumpScene("group_board");
		}
		
	}

	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		// Back returns to match options instead of competition creation.
		jumpScene("match_options");
		GlobalData.state = GameState.MATCH_OPTIONS;
	}
}
