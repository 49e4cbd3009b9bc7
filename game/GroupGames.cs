/*
 * Lists the fixtures of all three rounds in the player's group, one results box per round, showing
 * scores or a dash for unplayed games. CustomStart finds the player's group and builds three boxes
 * 150 units apart, each with two row rects stored at index i*2+j. A team plays in every round, so
 * a single logo per team cannot keep one position. CustomGUI therefore moves each logo into its
 * slot right before drawing it, inside each round box. Next goes on to the group board and Back
 * goes to competition creation.
 */
using System;
using UnityEngine;
[Serializable]
public class GroupGames : DefaultGUI 
{
	// variables
	
	public GUIObject bg;
	public GUIObject[] box;
	/// <summary>
	/// One logo per team id, moved each frame to every slot where that team appears.
	/// </summary>
	public GUIObject[] guiteamsgames;
	public Rect[] tit;
	public GUIObject[] names;
	public Team[] teams;

	private float shrink = 45; // Team logo shrink on *Goals bored
	public Rect[] rows;
	public Rect[] games;
	/// <summary>
	/// Left at 0 if the player's team is not found in any group.
	/// </summary>
	private int currentGroup;
	private string[] grnames = new string[] {"A", "B", "C", "D"};
	/// <summary>
	/// Unscaled x offsets: home name, home goals, away name, away goals.
	/// </summary>
	private int[] colspos2 = new int[] { 90, 300, 410, 620};

	//----------------------------------------------
	// initialisation
	//----------------------------------------------
	public override void CustomStart()
	{
		GlobalData.is_eurocup = true;
		int i, j, id;
		
		teams = XMLParser.loadTeams(""+GlobalData.currenteurocup.id);
		
		for (i=0;i<4;i++)
		{
			for (j=0;j<4;j++)
			{
				id = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;	

				// The last match wins, but a team id is expected in only one group.
				if (id == GlobalData.currenteurocup.equipo) currentGroup = i;
			}
		}
		
		box = new GUIObject[3];
		tit = new Rect[3];
		games = new Rect[6];
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.UpperCenter,0,0, null);
		for (i=0;i<3;i++)
		{
			// The boxes sit at y -150, 0 and 150, one per round.
			box[i] = new GUIObject("newGUI/pastilla_results",TextAnchor.UpperCenter,0,-150+150*i, null);
			tit[i] = new Rect(box[i].rect.xMin+20*xp,box[i].rect.yMin+4*yp,310*xp,40*yp);
			for (j=0;j<2;j++)
			{
				// Row rect for round i, match j; for example, round 2, match 1 is games[3].
				games[i*2+j] = new Rect(box[i].rect.xMin+colspos2[0]*xp,box[i].rect.yMin+48*yp+j*42*yp,310*xp,40*yp);
			}
		}

		guiteamsgames = new GUIObject[teams.Length];
		for (i=0;i<teams.Length;i++)
			guiteamsgames[i] = new GUIObject(teams[i].getEscut(), TextAnchor.UpperLeft, 0, 0, null);
		
		title = LocaleManager.getLiteral("Groups Games");
		
		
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
		box[0].animAlpha(size);
		box[1].animAlpha(size);
		box[2].animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);		
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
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
		
		int i, j, t1, t2;

		bg.draw();
		
		for (i=0; i<3; ++i)
		{
			box[i].draw();
			GUI.Label(tit[i],LocaleManager.getLiteral("Round n","round",""+(i+1)),"leftlabelwhite");			
			for (j=0; j<2; ++j)
			{
				// The round index i reads jornadas[i] directly, so the box titles (i+1) run 1 to
				// 3.
				Partido partit = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[i].partidos[j];
				t1 = partit.equipo1;
				t2 = partit.equipo2;
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[0]*xp;
				games[i*2+j].xMax = box[i].rect.xMax;
				GUI.Label(games[i*2+j],LocaleManager.getLiteral(teams[t1].name),(t1!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));			
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[1]*xp;
				GUI.Label(games[i*2+j],(partit.jugado!=0?""+partit.goles1:"-"),"leftlabelblack");
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[2]*xp;
				GUI.Label(games[i*2+j],LocaleManager.getLiteral(teams[t2].name),(t2!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));			
				games[i*2+j].xMin = box[i].rect.xMin+colspos2[3]*xp;
				GUI.Label(games[i*2+j],(partit.jugado!=0?""+partit.goles2:"-"),"leftlabelblack");
				// The logo must move before drawShrink, because the same logo was drawn in an
				// earlier box during this frame. Home logos go at xMin-5xp and away logos at
				// xMin+315xp.
				guiteamsgames[t1].moveToTop(box[i].rect.xMin-(shrink-40)*xp,box[i].rect.yMin+j*42*yp-(shrink-48)*yp);
				guiteamsgames[t2].moveToTop(box[i].rect.xMin-(shrink-360)*xp,box[i].rect.yMin+j*42*yp-(shrink-48)*yp);
				guiteamsgames[t1].drawShrink(shrink);
				guiteamsgames[t2].drawShrink(shrink);
			}
		}
		
		// shows the previous option on options shown
		if(botPrev.button())
			goBack();
		
		// shows the next option on options shown
		if(botNext.button())
		{
			fireButtonAnim("next", botNext.rect);
			GlobalData.state = GameState.GROUP_BOARD;
			jumpScene("group_board");
		}
		
	}
	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("create_competition");
		GlobalData.state = GameState.CREATE_EUROCUP;
	}

}
