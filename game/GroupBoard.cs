/*
 * Shows the group-stage table for one of four groups, plus the two fixtures of the current round
 * in that group, and opens on the group that holds the player's team. CustomStart loads the teams
 * and sorts every group once. It then places each team's logo by its row in its own group and by
 * its slot in the current round, so CustomGUI can draw logos by team id without moving them. Each
 * frame CustomGUI draws the table, lets bprev/bnext change currentGroup, and records nextGame from
 * the shown group's fixtures. The Next button then either sets up the player's group match and
 * goes to tactic selection, or goes to the finals.
 */
using System;
using UnityEngine;
[Serializable]
public class GroupBoard : DefaultGUI 
{
	// variables
	
	// GUI TEXTURES
	public GUIObject bg;
	public GUIObject box1;
	public GUIObject box2;
	/// <summary>
	/// One logo per loaded team, indexed by team id, used in the standings table.
	/// </summary>
	public GUIObject[] guiteams;
	/// <summary>
	/// A second set of logos, also indexed by team id, placed in the fixture slots; kept apart so a
	/// team can appear in the table and in a fixture at once.
	/// </summary>
	public GUIObject[] guiteamsgames;
	public Rect[] tit;
	public GUIObject[] names;
	/// <summary>
	/// Four group indicator balls; the one for currentGroup shows the second texture.
	/// </summary>
	public GUIObject[] bolas;
	public Team[] teams;
	public GUIObject bprev;
	public GUIObject bnext;

	private float shrink = 45; // Team logo shrink on *Goals bored

	public Rect tit1, tit2;
	public Rect[] rows;
	public Rect[] games;
	/// <summary>
	/// Index 0..3 into grupos and grnames; starts at the player's group, or 0 if the player's team
	/// is in no group.
	/// </summary>
	private int currentGroup;
	/// <summary>
	/// Set while drawing the fixtures of the group on screen; read by the Next button in the same
	/// pass.
	/// </summary>
	private Partido nextGame;
	private string[] grnames = new string[] {"A", "B", "C", "D"};
	/// <summary>
	/// Unscaled x offsets of the table columns (name, played, won, drawn, lost, goals for, goals
	/// against, points), multiplied by xp when used.
	/// </summary>
	private int[] colspos = new int[] { 60, 340, 390, 440, 490, 540, 590, 640};
	/// <summary>
	/// Unscaled x offsets for a fixture row: home name, home goals, away name, away goals.
	/// </summary>
	private int[] colspos2 = new int[] { 90, 300, 410, 620};

	//----------------------------------------------
	// initialisation
	//----------------------------------------------
	public override void CustomStart()
	{
		GlobalData.is_eurocup = true;
		int i, j;
		
		// Loads the team list for this cup, so teams[id] matches the ids stored in the groups and
		// matches.
		teams = XMLParser.loadTeams(""+GlobalData.currenteurocup.id);
		
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.UpperCenter,0,0, null);
		box1 = new GUIObject("newGUI/pastilla_partidos",TextAnchor.UpperCenter,-20,-80, null);
		box2 = new GUIObject("newGUI/pastilla_results",TextAnchor.UpperCenter,0,180, null);
		
		tit1 = new Rect(box1.rect.xMin+colspos[0]*xp,box1.rect.yMin+4*yp,310*xp,40*yp);
		tit2 = new Rect(box2.rect.xMin+20*xp,box2.rect.yMin+4*yp,310*xp,40*yp);
		
		
		rows = new Rect[4];	
		bolas = new GUIObject[4];	
		games = new Rect[2];			
		for (i=0;i<4;i++)
		{
			// Sorting must come before the logo loop below, so that each logo's row index j
			// matches the order in which CustomGUI prints the rows.
			GlobalData.currenteurocup.fases[0].grupos[i].SortTeams();
			rows[i] = new Rect(box1.rect.xMin+colspos[0]*xp,box1.rect.yMin+60*yp+i*45*yp,310*xp,40*yp);
			bolas[i] = new GUIObject("newGUI/bola_blanca",TextAnchor.UpperCenter,-40+20*i,75, null);
			// The red texture is loaded as the second texture; setTexture(2) selects it for the
			// chosen group.
			bolas[i].loadTexture2("newGUI/bola_roja");
		}
		
		bprev = new GUIObject("newGUI/boton_previous_petit",TextAnchor.UpperCenter,-80,75, null);
		bnext = new GUIObject("newGUI/boton_next_petit",TextAnchor.UpperCenter,60,75, null);
		guiteams = new GUIObject[teams.Length];
		guiteamsgames = new GUIObject[teams.Length];
		for (i=0;i<teams.Length;i++)
		{
			guiteams[i] = new GUIObject(teams[i].getEscut(), TextAnchor.UpperLeft, 0, 0, null);
			guiteamsgames[i] = new GUIObject(teams[i].getEscut(), TextAnchor.UpperLeft, 0, 0, null);
		}
		
		int t1, t2;
		for (i=0;i<4;i++)
		{
			for (j=0;j<4;j++)
			{
				t1 = GlobalData.currenteurocup.fases[0].grupos[i].equipos[j].id;	
				// x = xMin-(45-70)*xp = xMin+25xp, and y = yMin+45j*yp+15yp, which puts the logo
				// on row j. Each team belongs to one group, so one position per logo is enough.
				guiteams[t1].moveToTop(box1.rect.xMin-(shrink-70)*xp,box1.rect.yMin+j*45*yp-(shrink-60)*yp);
				if (t1 == GlobalData.currenteurocup.equipo) currentGroup = i;
			}
			for (j=0;j<2;j++)
			{
				// jornada is 1-based, so round 1 reads jornadas[0].
				t1 = GlobalData.currenteurocup.fases[0].grupos[i].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j].equipo1;		
				t2 = GlobalData.currenteurocup.fases[0].grupos[i].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j].equipo2;		
				// The home logo goes at xMin-5xp and the away logo at xMin+315xp (-(45-360)). Both
				// sit at yMin+42j*yp+3yp, next to fixture row j.
				guiteamsgames[t1].moveToTop(box2.rect.xMin-(shrink-40)*xp,box2.rect.yMin+j*42*yp-(shrink-48)*yp);
				guiteamsgames[t2].moveToTop(box2.rect.xMin-(shrink-360)*xp,box2.rect.yMin+j*42*yp-(shrink-48)*yp);
			}
		}
		for (i=0;i<2;i++)
		{
			games[i] = new Rect(box2.rect.xMin+colspos2[0]*xp,box2.rect.yMin+48*yp+i*42*yp,310*xp,40*yp);
		}
		
		// currentGroup is known only after the loop above, so the ball is highlighted here.
		bolas[currentGroup].setTexture(2);
		title = LocaleManager.getLiteral("Groups Board");
		
		
		//Default GUI variables
		has_bg = true;
		title_anim = true;
		back_button = "main_menu";
		buttons.Add(botPrev);
		buttons.Add(botNext);
		buttons.Add(bnext);
		buttons.Add(bprev);
		// Selects index 1, botNext, as the default button.
		button_selected = 1;
		
	}

	//----------------------------------------------
	// animation start
	//----------------------------------------------
		
	public override void startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		box1.animAlpha(size);
		box2.animAlpha(size);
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
		
		int j;
		
		bg.draw();
		box1.draw();
		box2.draw();
		// One Rect is reused for every header: only xMin moves, and each header starts 15 units
		// left of its data column.
		tit1.xMin = box1.rect.xMin+colspos[0]*xp;
		tit1.xMax = box1.rect.xMax;		
		GUI.Label(tit1,LocaleManager.getLiteral("Group_n","group",""+grnames[currentGroup]),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[1]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Played_games"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[2]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Won_games"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[3]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Drawn_games"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[4]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Losed_games"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[5]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Goals_favour"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[6]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Goals_against"),"leftlabelwhite");
		tit1.xMin = box1.rect.xMin+colspos[7]*xp-15*xp;
		GUI.Label(tit1,LocaleManager.getLiteral("Points_league"),"leftlabelwhite");
		
		GUI.Label(tit2,LocaleManager.getLiteral("Round n","round",""+GlobalData.currenteurocup.jornada),"leftlabelwhite");
		
		Equipo e;
		for (j=0; j<4; j++)
		{
			e = GlobalData.currenteurocup.fases[0].grupos[currentGroup].equipos[j];
			// Names start 60 units after column 0 to leave room for the logo; xMax is reset each
			// frame in case box1 has moved.
			rows[j].xMin = box1.rect.xMin+60*xp+colspos[0]*xp;
			rows[j].xMax = box1.rect.xMax;		
			// The player's team is written in white and every other team in black.
			GUI.Label(rows[j],LocaleManager.getLiteral(teams[e.id].name),(e.id!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));			
			rows[j].xMin = box1.rect.xMin+colspos[1]*xp;
			GUI.Label(rows[j],""+e.partidos_jugados,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[2]*xp;
			GUI.Label(rows[j],""+e.partidos_ganados,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[3]*xp;
			GUI.Label(rows[j],""+e.partidos_empatados,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[4]*xp;
			GUI.Label(rows[j],""+e.partidos_perdidos,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[5]*xp;
			GUI.Label(rows[j],""+e.goles_favor,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[6]*xp;
			GUI.Label(rows[j],""+e.goles_contra,"leftlabelblack");
			rows[j].xMin = box1.rect.xMin+colspos[7]*xp;
			GUI.Label(rows[j],""+e.puntos,"leftlabelblack");
			guiteams[e.id].drawShrink(shrink);
			// The ball is drawn through button(), but its click result is ignored; groups change
			// only through bprev/bnext.
			bolas[j].button();			
		}
		
		Partido partit;
		int t1, t2;
		for (j=0; j<2; j++)
		{
			partit = GlobalData.currenteurocup.fases[0].grupos[currentGroup].jornadas[GlobalData.currenteurocup.jornada-1].partidos[j];
			t1 = partit.equipo1;
			t2 = partit.equipo2;
			games[j].xMin = box2.rect.xMin+colspos2[0]*xp;
			games[j].xMax = box2.rect.xMax;
			GUI.Label(games[j],LocaleManager.getLiteral(teams[t1].name),(t1!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));			
			games[j].xMin = box2.rect.xMin+colspos2[1]*xp;
			// jugado == 0 means the match has not been played, so a dash replaces the score.
			GUI.Label(games[j],(partit.jugado!=0?""+partit.goles1:"-"),"leftlabelblack");
			games[j].xMin = box2.rect.xMin+colspos2[2]*xp;
			GUI.Label(games[j],LocaleManager.getLiteral(teams[t2].name),(t2!=GlobalData.currenteurocup.equipo?"leftlabelblack":"leftlabelwhite"));			
			games[j].xMin = box2.rect.xMin+colspos2[3]*xp;
			GUI.Label(games[j],(partit.jugado!=0?""+partit.goles2:"-"),"leftlabelblack");
			guiteamsgames[t1].drawShrink(shrink);
			guiteamsgames[t2].drawShrink(shrink);
			// nextGame is assigned only if the player's team plays in the shown group this round;
			// otherwise it keeps its earlier value.
			if (t1 == GlobalData.currenteurocup.equipo || t2 == GlobalData.currenteurocup.equipo) nextGame = partit;
		}
		
		// Changes the Group displayed
		if (bprev.button() && currentGroup > 0)
		{
			bolas[currentGroup].setTexture(1);
			currentGroup--;
			bolas[currentGroup].setTexture(2);
		}
		
		if (bnext.button() && currentGroup < 3)
		{
			bolas[currentGroup].setTexture(1);
			currentGroup++;
			bolas[currentGroup].setTexture(2);
		}
		
		// shows the previous option on options shown
		if(botPrev.button())
			goBack();
		
		// shows the next option on options shown
		if(botNext.button())
		{
			fireButtonAnim("next", botNext.rect);
			if (GlobalData.currenteurocup.fase == 1)
			{
				// The player's team always becomes team1, whichever side it plays in the fixture.
				if (nextGame.equipo1 == GlobalData.currenteurocup.equipo)
				{
					GlobalData.team1 = teams[nextGame.equipo1];
					GlobalData.team2 = teams[nextGame.equipo2];
				}
				else
				{
					GlobalData.team2 = teams[nextGame.equipo1];
					GlobalData.team1 = teams[nextGame.equipo2];
				}
				GlobalData.TacticTeam1 = "newTactics/"+GlobalData.team2.tactic;
				int diff;
				// The difficulty is the opponent's level plus the cup difficulty minus 1, clamped
				// to 0..2. For example, level 2 with difficulty 2 gives 3, clamped to 2, and level
				// 0 with difficulty 0 gives -1, clamped to 0.
				diff = GlobalData.team2.level+GlobalData.currenteurocup.dificultad-1;
				if (diff > 2) diff = 2;
				if (diff < 0) diff = 0;
				GlobalData.setDifficult(diff);
				GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);
				GlobalData.state = GameState.CREATE_EUROCUP2;
				jumpScene("select_tactic");
			}
			else
			{
				jumpScene("finals_games");
				GlobalData.state = GameState.FINAL4_GAMES;
			}
		}
		
	}

	public override void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("create_competition");
		GlobalData.state = GameState.CREATE_EUROCUP;
	}

}
