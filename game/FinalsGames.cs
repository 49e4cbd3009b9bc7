/*
 * Draws a knockout bracket of seven matches: four from fases[1], two from fases[2] and the final
 * from fases[3]. Each match is two rows of crest, team name and score, with the player's team in
 * white. While drawing, showPartido remembers an unplayed match of the player in currentPartido.
 * The Next button uses that match to set the teams, the opponent's tactic, the difficulty and the
 * duration before going to tactic selection. Once the cup's fase reaches 5, Next instead checks
 * the final's result to choose between the win scene and the main menu.
 */
using UnityEngine;

[System.Serializable]
public class FinalsGames : DefaultGUI
{
	public GUIObject bg;
	public GUIObject boxq1;
	public GUIObject boxq2;
	public GUIObject boxq3;
	public GUIObject boxq4;
	public GUIObject boxs1;
	public GUIObject boxs2;
	public GUIObject boxf;
	public Team[] teams;

	public Rect titq;
	public Rect tits;
	public Rect titf;
	public Rect rq;
	public Rect rs;
	public Rect rf;

	/// <summary>
	/// One crest object per team, in the same order as teams, so a team id from a match indexes
	/// both arrays.
	/// </summary>
	public GUIObject[] guiteamsgames;
	/// <summary>
	/// Shrink amount passed to drawShrink, also used to offset each crest. With 45, the crest is
	/// placed 35*xp left of the box edge and 45*yp above its row.
	/// </summary>
	private float shrink = 45;
	/// <summary>
	/// Set by showPartido while drawing and kept across frames. It is cleared to null only in
	/// CustomStart.
	/// </summary>
	private Partido currentPartido;

	public override void CustomStart ()
	{
		GlobalData.is_eurocup = true;
		currentPartido = null;
		// Concatenating with string.Empty turns the current cup's id into the string argument for
		// loadTeams.
		teams = XMLParser.loadTeams (string.Empty + GlobalData.currenteurocup.id);
		bg=new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0);

		boxq1=new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter,-250,-150);
		boxq2=new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250,-40);
		boxq3=new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250, 100);
		boxq4=new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter,-250, 190);
		
		boxs1=new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter, 70,-100);
		boxs2=new GUIObject("newGUI/pastilla_qualifying02",TextAnchor.MiddleCenter, 70, 140);
		
		boxf=new GUIObject("newGUI/pastilla_qualifying01",TextAnchor.MiddleCenter, 220, 30);

		titq = new Rect (boxq1.rect.xMin + 20 * xp, boxq1.rect.yMin + 1 * yp, 310 * xp, 40 * yp);
		tits = new Rect (boxs1.rect.xMin + 20 * xp, boxs1.rect.yMin + 1 * yp, 310 * xp, 40 * yp);
		titf = new Rect (boxf.rect.xMin + 20 * xp, boxf.rect.yMin + 1 * yp, 310 * xp, 40 * yp);
		
		rq = new Rect (boxq1.rect.xMin + 60 * xp, boxq1.rect.yMin + 48 * yp, 310 * xp, 40 * yp);
		
		guiteamsgames = new GUIObject[teams.Length];
		for(int i=0;i<teams.Length;i++)
			guiteamsgames[i] = new GUIObject(teams[i].getEscut(),TextAnchor.UpperLeft,0,0);


		title = LocaleManager.getLiteral ("Qualifying games");
		has_bg = true;
		title_anim=true;
		back_button = "main_menu";

		buttons.Add (botPrev);
		buttons.Add (botNext);
	}
	
	/// <summary>
	/// Fades the background and every bracket box in with size, and slides Prev and Next in from
	/// their sides.
	/// </summary>
	public override void 
	startAnimUpdate(float size)
	{
		bg.animAlpha(size);
		boxq1.animAlpha(size);
		boxq2.animAlpha(size);
		boxq3.animAlpha(size);
		boxq4.animAlpha(size);
		
		boxs1.animAlpha(size);
		boxs2.animAlpha(size);
		
		boxf.animAlpha(size);
		
		
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		
	}
	
	public override void
	CustomUpdate ()
	{
		
	}
	/// <summary>
	/// Draws one match as two rows of crest, name and score. Equal ids (both 0) mean the slot is not
	/// decided yet and nothing is drawn. As a side effect it records the player's unplayed match
	/// for the Next button.
	/// </summary>
	public override void
	showPartido(Partido p,Rect r,float extra)
	{
		if (p.equipo1 == p.equipo2)
			return;
		// Records only unplayed matches that include the player's team. Matches are drawn
		// quarterfinals first, so a later qualifying match overwrites an earlier one.
		if (p.jugado != 1)
		if (p.equipo1 == GlobalData.currenteurocup.equipo || 
		    p.equipo2 == GlobalData.currenteurocup.equipo)
			currentPartido = p;

		// The first row starts 60*xp right of the box edge and extra below its top. The score
		// column sits 275*xp from the edge.
		Rect r1 = new Rect (r.xMin + 60 * xp, r.yMin + extra, r.width, 40 * yp);
		guiteamsgames [p.equipo1].moveToTop (r.xMin - (shrink - 10) * xp, r1.yMin - shrink * yp);
		guiteamsgames [p.equipo1].drawShrink (shrink);
		GUI.Label (r1, LocaleManager.getLiteral (teams [p.equipo1].name), GlobalData.currenteurocup.equipo!=p.equipo1?"leftlabelblack":"leftlabelwhite");
		r1.xMin = r.xMin + 275 * xp;
		// Shows "-" until the match is played, then the goal count.
		GUI.Label (r1, string.Empty + (p.jugado != 1 ? "-" : p.goles1.ToString()), GlobalData.currenteurocup.equipo!=p.equipo1?"leftlabelblack":"leftlabelwhite");

		r1.xMin = r.xMin + 60 * xp;
		r1.xMax = r.xMax;
		// The second row sits 40 units below the first, scaled by yp.
		r1.yMin = r1.yMin + 40 * yp;
		r1.yMax = r1.yMax + 40 * yp;
		guiteamsgames [p.equipo2].moveToTop (r.xMin - (shrink-10) * xp, r1.yMin - shrink * yp);
		guiteamsgames [p.equipo2].drawShrink (shrink);	
		GUI.Label (r1, LocaleManager.getLiteral (teams [p.equipo2].name), GlobalData.currenteurocup.equipo!=p.equipo2?"leftlabelblack":"leftlabelwhite");
		r1.xMin = r.xMin + 275 * xp;
		GUI.Label (r1, string.Empty + (p.jugado != 1 ? "-" : p.goles2.ToString()), GlobalData.currenteurocup.equipo!=p.equipo2?"leftlabelblack":"leftlabelwhite");

	}
	
	public override void
	CustomGUI ()
	{
		bg.draw ();
		
		boxq1.draw ();
		boxq2.draw ();
		boxq3.draw ();
		boxq4.draw ();
		
		boxs1.draw ();
		boxs2.draw ();
		
		boxf.draw ();

		GUI.Label (titq, Eurocup.fase_names [2],"leftlabelwhite");
		GUI.Label (tits, Eurocup.fase_names [3],"leftlabelwhite");
		GUI.Label (titf, Eurocup.fase_names [4],"leftlabelwhite");

		// The first box of each column gets 42*yp so its rows clear the column title. The other
		// boxes get 2*yp.
		showPartido (GlobalData.currenteurocup.fases [1].partidos [0], boxq1.rect , 42 * yp);
		showPartido (GlobalData.currenteurocup.fases [1].partidos [1], boxq2.rect, 2 * yp);
		showPartido (GlobalData.currenteurocup.fases [1].partidos [2], boxq3.rect, 2 * yp);
		showPartido (GlobalData.currenteurocup.fases [1].partidos [3], boxq4.rect, 2 * yp);

		showPartido (GlobalData.currenteurocup.fases [2].partidos [0], boxs1.rect, 42 * yp);
		showPartido (GlobalData.currenteurocup.fases [2].partidos [1], boxs2.rect, 2 * yp);
		
		showPartido (GlobalData.currenteurocup.fases [3].partidos [0], boxf.rect , 42 * yp);

		if (botPrev.button ())
			goBack ();
		
		if (botNext.button ()) {
			fireButtonAnim ("next", botNext.rect);
			if (GlobalData.currenteurocup.fase < 5) {
				if (currentPartido != null) {
					// Orders the pair so team1 is always the player's team and team2 the opponent,
					// whichever side the match lists it on.
					if (currentPartido.equipo1 == GlobalData.currenteurocup.equipo) {
						GlobalData.team1 = teams[currentPartido.equipo1];
						GlobalData.team2 = teams[currentPartido.equipo2];
					} else {
						GlobalData.team2 = teams[currentPartido.equipo1];
						GlobalData.team1 = teams[currentPartido.equipo2];
					}
					// TacticTeam1 is loaded from the opponent's (team2's) tactic.
					GlobalData.TacticTeam1 = "newTactics/" + GlobalData.team2.tactic;
					// Difficulty is the opponent's level plus the cup's dificultad minus 1,
					// clamped to 0..2. Level 2 with dificultad 2 gives 3, which becomes 2. Level 0
					// with dificultad 0 gives -1, which becomes 0.
					int nivel=GlobalData.team2.level+GlobalData.currenteurocup.dificultad-1;
					if(nivel>2)
						nivel=2;
					if(nivel<0)
						nivel=0;
					GlobalData.setDifficult (nivel);
					GlobalData.setDuration(GlobalData.currenteurocup.tiempo_partidos);
					GlobalData.state=GameState.SELECTTACTIC;
					jumpScene ("select_tactic");
				} else {
					// No unplayed match of the player was drawn, so the cup goes to the end
					// screen.
					GlobalData.state=GameState.ENDSCREEN;
					GlobalData.EndMatch();
				}
			}else{
				Partido p=GlobalData.currenteurocup.fases[3].partidos[0];
				// The player wins the final with more goals, or with equal goals when
				// ganador_penaltis names their side: 1 for equipo1, 2 for equipo2.
				if((p.equipo1==GlobalData.currenteurocup.equipo && (p.goles1>p.goles2 || (p.goles1==p.goles2 && p.ganador_penaltis==1))) || 
				     (p.equipo2==GlobalData.currenteurocup.equipo && (p.goles2>p.goles1 || (p.goles1==p.goles2 && p.ganador_penaltis==2))))
				{
					GlobalData.state = GameState.MAINMENU;
					jumpScene("youwinLevel");
				}else{
					GlobalData.state = GameState.MAINMENU;
					jumpScene("main_menu");
				}
			}
		}
	}

	public override void 
	goBack()
	{
		fireButtonAnim("prev",botPrev.rect);
		jumpScene("create_competition");
		GlobalData.state=GameState.NEWEUROCUP;
	}

}
