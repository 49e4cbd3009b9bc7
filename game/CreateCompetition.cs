/*
 * Lists four save slots for eurocup competitions. CustomStart builds the fixed slot graphics, then
 * loads each saved competition whose file name starts with eurocup into the slot given by its id,
 * along with its team crest, a delete button and the localized team name. CustomGUI draws every
 * slot each frame. A filled slot can be deleted, or resumed at the group board or at the finals
 * depending on its phase. An empty slot starts a new competition at team selection.
 */
using UnityEngine;
using System.IO;
using Boo.Lang;

[System.Serializable]
public class CreateCompetition : DefaultGUI {
	public GUIObject bg;
	public GUIObject[] bar;
	public GUIObject[] but;
	public GUIObject[] del;
	public Rect[] tit;
	public Rect[] desc;
	public Team[] teams;
	public Eurocup[] competitions;
	public GUIObject[] guiteams;
	public string[] team_names;
	
	public override void CustomStart() {
		int j;
		teams = XMLParser.loadTeams();
		string[] comps;
		
		comps = Eurocup.listCompetitions();
		
		bg = new GUIObject("newGUI/fondo_grupos",TextAnchor.MiddleCenter,0,0,null);
		bar = new GUIObject[4];
		but = new GUIObject[4];
		del = new GUIObject[4];
		tit = new Rect[4];
		desc = new Rect[4];
		competitions = new Eurocup[4];
		guiteams = new GUIObject[4];
		team_names = new string[4];
		for(j=0;j<4;j++)
		{
			// Slots are spaced 120 units apart starting at -150, so slot 0 sits at -150 and slot 3
			// at 210; the delete button uses the same vertical offset.
			bar[j] = new GUIObject("newGUI/pastilla_cargar_partida",TextAnchor.MiddleCenter,-30,-150+j*120,null);
			but[j] = new GUIObject("newGUI/boton_next",TextAnchor.MiddleCenter,240,-150+j*120,null);
			tit[j] = new Rect(bar[j].rect.xMin+90*xp, bar[j].rect.yMin+5*yp, 310*xp, 40*yp);
			desc[j] = new Rect(bar[j].rect.xMin+90*xp, bar[j].rect.yMin+47*yp, 410*xp, 40*yp);
			
			buttons.Add(but[j]);
		}
		
		
		buttons.Add(botPrev);
		
		// Each saved competition overwrites teams and GlobalData.currenteurocup, so after the loop
		// both hold the last one loaded. The slot index comes straight from comp.id, which must
		// lie between 0 and 3 to fit the four-entry arrays.
		for(j=0;j<comps.Length;j++)
		{
			if (Path.GetFileName(comps[j]).StartsWith("eurocup"))
			{
				Eurocup comp = XMLParser.loadSavedEurocup(comps[j]);
				GlobalData.is_eurocup = true;
				teams = XMLParser.loadTeams(""+comp.id);
				GlobalData.currenteurocup = comp;
				competitions[comp.id] = comp;
				// The crest position converts the bar's screen rect back to layout units by
				// dividing by xp and yp, then offsets it by -15 and -20.
				guiteams[comp.id] = new GUIObject(teams[competitions[comp.id].equipo].getEscut(), TextAnchor.UpperLeft, bar[comp.id].rect.xMin/xp-15,bar[comp.id].rect.yMin/yp-20, null);
				
				del[comp.id] = new GUIObject("newGUI/boton_borrar",TextAnchor.MiddleCenter,164,-150+comp.id*120,null);
				buttons.Add(del[comp.id]);
				team_names[comp.id] = LocaleManager.getLiteral(teams[competitions[comp.id].equipo].name);
			}
		}
		title = LocaleManager.getLiteral("Saved Eurocups");
		has_bg = true;
		title_anim = true;
	}
	
	public override void startAnimUpdate(float size) {
		bg.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
	}
	
	public override void CustomUpdate() {
		
	}
	
	public override void CustomGUI() {
		bg.draw();
		int j;
		for(j=0;j<4;j++)
		{
			bar[j].draw();
			if (competitions[j]!=null)
			{
				GUI.Label(tit[j],team_names[j],"leftlabelwhite");
				// The round number is appended only in phase 1, after the localized phase name.
				GUI.Label(desc[j],LocaleManager.getLiteral(Eurocup.fase_names[competitions[j].fase])+((competitions[j].fase==1)?". "+LocaleManager.getLiteral("Round n","round",""+competitions[j].jornada):""),"leftlabelwhite");
				guiteams[j].drawShrink(40f);
				// After a delete the scene reloads itself, so CustomStart rescans the saved files.
				if (del[j].button()) {competitions[j].delete();jumpScene("create_competition");}
				if (but[j].buttonShrink(5f)) 
				{
					GlobalData.currenteurocup = competitions[j];
					if (GlobalData.currenteurocup.fase==1)
					{jumpScene("group_board");GlobalData.state = GameState.AFTER_GROUP;}
					else 
					{jumpScene("finals_games");GlobalData.state = GameState.AFTER_EUROCUP_FINALS;}
				}
			}
			else
			{
				//crear nuevo
				GUI.Label(tit[j],LocaleManager.getLiteral("Empty slot"),"leftlabelwhite");
				GUI.Label(desc[j],LocaleManager.getLiteral("Create new competition"),"leftlabelwhite");
				if (but[j].buttonShrink(5f))
				{
					// A new competition starts from the default data at phase 1, round 1, stamped
					// with this slot's index so that it maps back to this slot when loaded again.
					GlobalData.currenteurocup = XMLParser.loadDefaultEurocup();
					GlobalData.currenteurocup.fase = 1;
					GlobalData.currenteurocup.jornada = 1;
					GlobalData.currenteurocup.id = j;
					jumpScene("select_team");
					GlobalData.state = GameState.TEAM_SELECT;
				}
			}
		}
		if (botPrev.button()) goBack();
	}
	
	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
        GlobalData.state = GameState.MAIN_MENU;
	}
}
