/*
 * Lets the player pick a team from a horizontally scrolling strip of crests, showing its name, a
 * pin on the map and its texture on a 3D player model. Navigation sets the scroll target, and the
 * GUI pass turns the scroll position into the current selection. Confirming stores the team
 * according to GlobalData.state and moves to the following scene; it takes the next button or a
 * fresh select press, and only after one second in the level.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SelectTeam : DefaultGUI
{
	public SelectTeam() {
		// -1 means nothing is shown yet, so the first GUI pass always fills in the label, pin and
		// texture.
		lastSelection = -1;
		alpharik = 1;
		selection_timeout = 1;
	}

	public override void CustomStart() {
		teams = XMLParser.loadTeams();
		keep_going = false;
		button_released = false;
		playerobject = GameObject.Find("player 1/player_normal_mesh");
		scrollWidth = 128;
		scrollCount = teams.Length;
		guiteams = new GUIObject[teams.Length];
		int i = 0;
		while (i < teams.Length) {
			// Each crest takes one slot of scrollWidth units, so team i starts at x = 128·i.
			guiteams[i] = new GUIObject(teams[i].getEscut(), TextAnchor.LowerLeft, i * scrollWidth, 90, null);
			if (GlobalData.isLite && !teams[i].open) {
				guiteams[i].alpha = 0.5f;
			}
			buttons.Add(guiteams[i]);
			i += 1;
		}
		if (GlobalData.state == GameState.Friendly_selectteam1 || GlobalData.state == GameState.Euro_selectteam_2) {
			title = LocaleManager.getLiteral("Select your team");
		} else {
			if (GlobalData.state == GameState.Friendly_selectteam2) {
				title = LocaleManager.getLiteral("Select opponent");
			}
		}
		has_bg = true;
		title_anim = true;
		sel = new GUIObject("newGUI/menu_jugador_seleccio", TextAnchor.UpperRight, 0, 2 + ouya_offset, null);
		sel.st.normal.textColor = Color.white;
		sel.st.padding.top = (int)(22 * yp);
		sel.st.padding.left = (int)(28 * xp);
		bar = new GUIObject("newGUI/menu_banderes", TextAnchor.LowerCenter, 0, 48, null);
		// Centers the map in the height left above the bar, less 54 units, then lifts it by 220.
		float map_y = (finalh - 54 - bar.tx.height) / 2;
		map_y -= 220;
		map = new GUIObject("newGUI/mapa_europa", TextAnchor.UpperLeft, 0, map_y, null);
		efe = new GUIObject("newGUI/efecte_bandera", TextAnchor.LowerCenter, 0, 6, null);
		chincheta = new GUIObject("newGUI/chincheta", TextAnchor.UpperLeft, 0, 0, null);
		player = new GUIObject(TextAnchor.UpperRight, 40, -90, 300, 600, false);
		Hash animArgs = new Hash();
		animArgs.Add("from", 0f);
		animArgs.Add("to", 1f);
		animArgs.Add("onupdate", "startAnimUpdate");
		animArgs.Add("time", 1);
		animArgs.Add("easetype", "easeOutCubic");
		iTween.ValueTo(gameObject, animArgs);
		has_scrolling = true;
		sel_label = LocaleManager.getLiteral(teams[0].name);
		rtitle = new Rect(sel.rect.xMin + 30 * xp, sel.rect.yMin + 12 * yp, 300 * xp, 44 * yp);
		// The scroll area is a full-width strip one slot tall, centered vertically on the flag
		// bar.
		scrollRect = new Rect(bar.rect.xMin, Screen.height - bar.rect.yMin - bar.rect.height / 2 - scrollWidth * xp / 2, Screen.width, scrollWidth * xp);
	}

	public override void startAnimUpdate(float size) {
		bar.animAppearBottom(size);
		bar.animAlpha(size);
		sel.animAppearRight(size);
		sel.animAlpha(size);
		map.animAppearLeft(size);
		map.animAlpha(size);
		efe.animAppearBottom(size);
		efe.animAlpha(size);
		botNext.animAppearRight(size);
		botNext.animAlpha(size);
		botPrev.animAppearLeft(size);
		botPrev.animAlpha(size);
		// Repositioned on every animation step because the map slides in; the pin starts on the
		// first team, matching sel_label's initial value.
		chincheta.moveTo(map.rect.xMin + teams[0].x * xp, map.rect.yMin + teams[0].y * yp);
	}

	/// <summary>
	/// keep_going becomes true only when navigateSelect reports true after a pass where it reported
	/// false, so a press still held from the previous screen doesn't confirm at once.
	/// </summary>
	public override void CustomUpdate() {
		if (jumpingScene) {
			keep_going = false;
		} else {
			if (navigateSelect()) {
				if (button_released) {
					keep_going = true;
				}
			} else {
				keep_going = false;
				button_released = true;
			}
		}
	}

	public override void CustomGUI() {
		if (jumpingScene) {
			return;
		}
		map.draw();
		sel.draw();
		bar.draw();
		GUI.Label(rtitle, sel_label);
		if (botPrev.button()) {
			goBack();
		}
		if (keep_going || botNext.button()) {
			// Ignored until selection_timeout (one second) into the level; by then the scroll loop
			// below has replaced lastSelection's -1 with a real index.
			if (!(selection_timeout >= Time.timeSinceLevelLoad)) {
				fireButtonAnim("next", botNext.rect);
				keep_going = false;
				// In a friendly, the first pick becomes team1 and the scene reloads for the
				// opponent; the second pick becomes team2 and also sets TacticTeam1 to that team's
				// default tactic. Euro mode stores only the index, and edit mode hands the team to
				// TeamEdit.
				if (GlobalData.state == GameState.Friendly_selectteam1) {
					jumpScene("select_team");
					GlobalData.state = GameState.Friendly_selectteam2;
					GlobalData.team1 = teams[lastSelection];
				} else {
					if (GlobalData.state == GameState.Friendly_selectteam2) {
						jumpScene("match_options");
						GlobalData.state = GameState.Select_game_options;
						GlobalData.team2 = teams[lastSelection];
						GlobalData.TacticTeam1 = "newTactics/" + teams[lastSelection].tactic;
					} else {
						if (GlobalData.state == GameState.Euro_selectteam_2) {
							jumpScene("match_options");
							GlobalData.currenteurocup.equipo = lastSelection;
							GlobalData.state = GameState.Euro_trainning_options;
						} else {
							if (GlobalData.state == GameState.Edit_team) {
								jumpScene("team_edit");
								TeamEdit.teamedit = teams[lastSelection];
							}
						}
					}
				}
			}
		}
		efe.draw();
		chincheta.draw();
		player.draw();
		if (GlobalData.isOUYA) {
			showOUYAButton(Screen.width * 0.39f - 20 * xp, bar.rect.yMax - 30 * yp, "O");
			GuiStaticFunctions.default_anchor = TextAnchor.UpperLeft;
			GuiStaticFunctions.showLabel(Screen.width * 0.43f, bar.rect.yMax - 5 * yp, Screen.width * 0.45f, Screen.height * 0.1f, 18, LocaleManager.getLiteral("Press fire to select"), true);
		}
		startScroll();
		int i = 0;
		while (i < teams.Length) {
			// The selected index is the absolute value of scrollCurrentSelection, which
			// CustomNavigation sets negative; only that crest is a full button, and the others are
			// drawn shrunk by 15.
			if (i == Mathf.Abs(scrollCurrentSelection)) {
				guiteams[i].button();
				// Runs only when the selection changes: it updates the label (with a note for
				// teams locked in the lite build), the map pin and the model texture, then plays
				// the team animation.
				if (lastSelection != Mathf.Abs(scrollCurrentSelection)) {
					lastSelection = Mathf.Abs(scrollCurrentSelection);
					sel_label = LocaleManager.getLiteral(teams[lastSelection].name);
					if (GlobalData.isLite && !teams[lastSelection].open) {
						sel_label += LocaleManager.getLiteral("not allowed");
					}
					chincheta.moveTo(map.rect.xMin + teams[lastSelection].x * xp, map.rect.yMin + teams[lastSelection].y * yp);
					selectedTeam = guiteams[lastSelection];
					playerobject.GetComponent<Renderer>().material.mainTexture = teams[lastSelection].getTexture();
					fireButtonAnim("team", guiteams[lastSelection].rect);
				}
			} else {
				guiteams[i].buttonShrink(15);
			}
			i += 1;
		}
		endScroll();
	}

	public override void CustomNavigation() {
		// Moving to button 3 gives scrollDest = -3·128·xp = -384·xp and scrollCurrentSelection =
		// -3, which the GUI loop reads as team 3.
		scrollDest = -button_selected * (scrollWidth * xp);
		scrollCurrentSelection = -button_selected;
		has_scrolling = true;
	}

	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		// Each stage steps back to its predecessor; edit mode leaves without changing the state.
		if (GlobalData.state == GameState.Friendly_selectteam1) {
			jumpScene("main_menu");
			GlobalData.state = GameState.Principal_menu;
		} else {
			if (GlobalData.state == GameState.Friendly_selectteam2) {
				jumpScene("select_team");
				GlobalData.state = GameState.Friendly_selectteam1;
			} else {
				if (GlobalData.state == GameState.Euro_selectteam_2) {
					jumpScene("create_competition");
					GlobalData.state = GameState.Euro_new_competition;
				} else {
					if (GlobalData.state == GameState.Edit_team) {
						jumpScene("customize_teams");
					}
				}
			}
		}
	}

	public override void buttonUpdate(Rect r) {
		base.buttonUpdate(r);
	}

	public GUIObject bar;
	public GUIObject map;
	public GUIObject sel;
	public GUIObject efe;
	public GUIObject player;
	public GUIObject chincheta;
	public GUIObject[] guiteams;
	public GUIObject selectedTeam;
	public int lastSelection;
	public float alpharik;
	public Team[] teams;
	public string sel_label;
	public Rect rtitle;
	private bool keep_going;
	private bool button_released;
	private GameObject playerobject;
	private float selection_timeout;
}
