/*
 * Keeps game-wide static state: build and store flags, store links, match settings, the two teams,
 * penalty shootout results and the running tournament. EndMatch reads the final score from
 * goals_1, goals_2 and penalty_winner and writes it into the tournament. It then simulates the
 * other matches, advances the matchday or phase, saves, and loads the next scene, passing through
 * the interstitial scene in lite builds. updatePenaltyStatus records each kick into the arrays
 * that checkPenaltyResult reads.
 */
using UnityEngine;
using System;

public class GlobalData : MonoBehaviour
{
	
	public static bool isLite = false;
	public static bool isAmazon = false;
	public static bool isOUYA = false;
	public static bool isChinos = false;
	public static bool isUnlocked = false;
	
	
	
	
	
	
	public static bool isEditorOpen = false;
	
	
	public static string url_android_full = "market://details?id=com.melrotia.strikersoccereuro";
	public static string url_android_lite = "market://details?id=com.melrotia.strikersoccereuro_lite";
	public static string url_iphone_full = "http://itunes.apple.com/us/app/striker-soccer-euro-2012/id536112518?l=es&ls=1&mt=8";
	public static string url_iphone_lite = "http://itunes.apple.com/us/app/striker-soccer-euro-2012-lite/id536113517?l=es&ls=1&mt=8";
	
	public static string amazon_url_full= "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccereuro";
	public static string amazon_url_lite = "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccereuro_lite";
	
	public static string ouya_url_full = "http://www.amazon.com/gp/mas/dl/android?p=com.melrotia.strikersoccereuro";
	
	
	
	
	
	public static string nextScene = "main_menu";
	public static string interstitialMsg = string.Empty;
	
	public static string IP_String = string.Empty;
	

	
	public static int forceBall = 0;	
	public static int cameraType = 1;	
	public static float ballVelocity = 0;	
	public static bool pauseState = false;	
	public static bool endGameState = false;
	public static bool penaltyShoot = false;	
	public static bool keeperControlled = false;
	public static int keeperDecision = -1;	
	public static Vector3 penaltyForce = Vector3.zero;	
	public static bool penaltyGoal = false;	
	public static bool penaltyOut = false;	
	public static bool keeperCollision = false;
	
	public static int numerOfPlayers = 1;
	
	/// <summary>
	/// One slot per kick in the current round of five: 0 means not taken, 1 a goal, -1 a miss.
	/// </summary>
	public static int[] team0PenaltyResult = new int[5];	
	public static int[] team1PenaltyResult = new int[5];	
	/// <summary>
	/// Counts completed rounds of five; 0 is the regular shootout, and higher values mean sudden
	/// death.
	/// </summary>
	public static int penaltyRonda = 0;
	
	public static bool keeperCollisionTeam1 = false;	
	public static bool keeperCollisionTeam2 = false;
	
	
	public static int currentTeam = 0;	
	public static Team team1 = new Team(1, "Spain", "spain", 99, "spain", 1, "343", 75, 302, true);	
	public static Team team2 = new Team(2, "Russia", "russia", 99, "russia", 1, "343", 10, 200, true);
	
	public static string TacticTeam0 = "newTactics/451";
	public static string TacticTeam1 = "newTactics/451";
	
	/// <summary>
	/// goals_1 is the player's team score and goals_2 the opponent's, whichever side the player is
	/// listed on in the tournament match.
	/// </summary>
	public static int goals_1 = 0;	
	public static int goals_2 = 0;
	/// <summary>
	/// 0 means no shootout winner yet, 1 the player's team and 2 the opponent, as EndMatch
	/// interprets it.
	/// </summary>
	public static int penalty_winner = 0;
	
	public static string Difficult = "EASY";	
	public static string Control ="NORMAL";	
	public static int DurationMinutes = 5;
	public static bool competition_random = false;
	
	public static GameState state = GameState.Main;	
	
	public static Tactic[] tactics = null;
	
	public static Team[] teams = null;
	
	
	public static Eurocup currenteurocup ;
	
	public static bool is_eurocup = false;
	
	public static string controller_team1 = string.Empty;
	public static string controller_team2 = string.Empty;
	
	public static int ONLINE_GAME = 0;
	
	
	public static void unlockGame(){
		isUnlocked = true;
		PlayerPrefs.SetString("NextUpdate", "1");
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Only sets the flag and never clears it; it reads the value that unlockGame stores.
	/// </summary>
	public static void checkUnlocked(){
		string un = PlayerPrefs.GetString("NextUpdate", "0");
		if(un == "1"){
			isUnlocked = true;
		}
	}
	
	
	public static string getUrlFull(){
		if (GlobalData.isAmazon) {										
		   return GlobalData.amazon_url_full;										
		} else if(GlobalData.isOUYA) {						
		   return GlobalData.ouya_url_full;		
		} else {
			return GlobalData.url_android_full;								
		}
	}
		
	public static string getUrlCurrent(){
		if(GlobalData.isLite){
			if (GlobalData.isAmazon) {										
			   return GlobalData.amazon_url_lite;										
			} else if(GlobalData.isOUYA) {						
			   return GlobalData.ouya_url_full;		
			} else {
				return GlobalData.url_android_lite;								
			}
			
		} else {
			return getUrlFull();
		}
	}
	
	public static void goToAppStore() {
	
		Application.OpenURL(getUrlFull());
	}
	
	
	
	/// <summary>
	/// Static fields survive the scene change, so nextScene and interstitialMsg stay readable after
	/// the interstitial scene loads; full builds load the target directly.
	/// </summary>
	public static void goToInterstital(string next, string msg){
		
		if(GlobalData.isLite) {
			nextScene = next;
			interstitialMsg = msg;
			Application.LoadLevel("interstitial");
		} else {
			
			Application.LoadLevel(next);
		}
		
		
	}
	

	
	
	
	public static void resetPenaltyStats(){
		team0PenaltyResult = new int[5];	
		team1PenaltyResult = new int[5];	
		penaltyRonda = 0;
	}
	
	
	/// <summary>
	/// Writes the kick into the first zero slot of the team's array as 1 or -1. When team 0's array
	/// is full, both arrays are cleared and the round counter rises before writing to slot 0. When
	/// team 1's array is full, slot 0 is written and the round counter rises.
	/// </summary>
	public static void updatePenaltyStatus(int idTeam){
		int i = 0;
		bool find = false;
		if(idTeam == 0)
		{
			while(i != 5 && !find){
				if(team0PenaltyResult[i] == 0){
					find = true;
				} else {
					i++;
				}
			}
			
			if(i == 5){
				i = 0;
				team0PenaltyResult = new int[5];	
				team1PenaltyResult = new int[5];	
				penaltyRonda++;
			}
			team0PenaltyResult[i] = (penaltyGoal ? 1 : -1);		
			
		} else {
			
			while(i != 5 && !find){
				if(team1PenaltyResult[i] == 0){
					find = true;
				} else {
					i++;
				}
			}
			
			if(i == 5){
				i = 0;
				penaltyRonda++;		
			}
			team1PenaltyResult[i] = (penaltyGoal ? 1 : -1);			
		}		
	}
		

	/// <summary>
	/// Returns 0 if team 0 has won, 1 if team 1 has won, and -1 while the shootout is undecided. It
	/// counts goals kick by kick, and at the first kick not yet taken it checks whether the
	/// trailing side can still catch up with the kicks left.
	/// </summary>
	public static int checkPenaltyResult(){
		int vic1 = 0;
		int vic2 = 0;
		
		
		for(int i = 0; i< 5; i++){
			vic1 += (team0PenaltyResult[i] == 1 ? 1 : 0);
			vic2 += (team1PenaltyResult[i] == 1 ? 1 : 0);
			
			if(team0PenaltyResult[i]==0 && penaltyRonda == 0){
				// Team 0 is about to take kick i, so each side has 5-i kicks left. After three
				// kicks each at 3 goals to 0, i is 3 and 3 > 0+2, so team 0 wins.
				if(vic1 > vic2+(5-i)){
					return 0;
				} else if(vic2 > vic1+(5-i)){
					return 1;
				} else {
					return -1;
				}
				
			} else if(team0PenaltyResult[i]==0 && penaltyRonda > 0){
				if(vic1 > vic2){
					return 0;
				} else if(vic2 > vic1){
					return 1;
				} 
			}
			
			
			// Both teams have taken all five kicks; equal scores stay undecided.
			if(i==4 && team1PenaltyResult[i]!=0){
				if(vic1 > vic2){
					return 0;
				} else if(vic2 > vic1){
					return 1;
				} else {
					return -1;
				}
			}
			
			
			 // Team 0 has taken one kick more, so it has 4-i kicks left and team 1 has 5-i. At
			 // i=3, with team 0 on 0 goals from four kicks and team 1 on 3 from three, 3 > 0+1, so
			 // team 1 wins.
			 if(team1PenaltyResult[i]==0 && penaltyRonda == 0){
				if(vic1 > vic2+(5-i)){
					return 0;
				} else if(vic2 > vic1+(4-i)){
					return 1;
				} else {
					return -1;
				}
			} else if(team1PenaltyResult[i]==0){
				return -1;
			}
			
			
		}
		return -1;
		
	}
	
	public static void EndMatch() {
		teams = XMLParser.loadTeams();
		
		if(state == GameState.FriendlyMatch || state == GameState.Penalties){
			
			GlobalData.goToInterstital("main_menu", string.Empty);
			
		} else if(state == GameState.EurocupMatch){
			// In the group stage, the current matchday (jornada, 1-based) is completed in every
			// group, not just the player's.
			if(currenteurocup.fase == 1){
				foreach(Grupo gr in currenteurocup.fases[0].grupos){
					
					foreach(Partido pa in gr.jornadas[currenteurocup.jornada-1].partidos){
						if(pa.equipo1 == currenteurocup.equipo){
							pa.goles1 = goals_1;
							pa.goles2 = goals_2;
							pa.ganador_penaltis = penalty_winner;
							pa.jugado = 1;
						} else if(pa.equipo2 == currenteurocup.equipo){
							pa.goles2 = goals_1;
							pa.goles1 = goals_2;
							pa.ganador_penaltis = penalty_winner;
							pa.jugado = 1;
						} else {
							// Other matches are simulated from the teams' levels, using each team
							// id as an index into teams.
							pa.playRandomMatch(teams[pa.equipo1].level, teams[pa.equipo2].level);
						}
						gr.procesarResultadoPartido(pa);
					}
					
					gr.SortTeams();					
				}
				
				// Groups play three matchdays; after the third, the phase moves to the
				// quarter-finals.
				if(currenteurocup.jornada < 3){
					currenteurocup.jornada ++;
				} else {
					currenteurocup.fase ++;
					// Each quarter-final pairs a group winner (index 0 after sorting) with the
					// runner-up (index 1) of the partner group: groups 0 and 1 cross, and so do
					// groups 2 and 3.
					currenteurocup.fases[1].partidos[0].equipo1 = currenteurocup.fases[0].grupos[0].equipos[0].id;
					currenteurocup.fases[1].partidos[0].equipo2 = currenteurocup.fases[0].grupos[1].equipos[1].id;
					currenteurocup.fases[1].partidos[1].equipo1 = currenteurocup.fases[0].grupos[1].equipos[0].id;
					currenteurocup.fases[1].partidos[1].equipo2 = currenteurocup.fases[0].grupos[0].equipos[1].id;
					currenteurocup.fases[1].partidos[2].equipo1 = currenteurocup.fases[0].grupos[2].equipos[0].id;
					currenteurocup.fases[1].partidos[2].equipo2 = currenteurocup.fases[0].grupos[3].equipos[1].id;
					currenteurocup.fases[1].partidos[3].equipo1 = currenteurocup.fases[0].grupos[3].equipos[0].id;
					currenteurocup.fases[1].partidos[3].equipo2 = currenteurocup.fases[0].grupos[2].equipos[1].id;
				}
				
				
				currenteurocup.save();
				GlobalData.goToInterstital("group_games", string.Empty);
				state = GameState.EurocupGroupGames;
			} else {
				
				foreach(Partido pa in currenteurocup.fases[currenteurocup.fase-1].partidos){
					
					if(pa.equipo1 == currenteurocup.equipo){
							pa.goles1 = goals_1;
							pa.goles2 = goals_2;
							// A knockout draw with no shootout winner loads the penalty scene and
							// returns before saving, so EndMatch must run again once
							// penalty_winner is set.
							if(goals_1 == goals_2 && penalty_winner == 0){
								Application.LoadLevel("PenaltiesLevel");
								return;
							}
							pa.ganador_penaltis = penalty_winner;
							pa.jugado = 1;
						} else if(pa.equipo2 == currenteurocup.equipo){
							pa.goles2 = goals_1;
							pa.goles1 = goals_2;
							if(goals_1 == goals_2 && penalty_winner == 0){
								Application.LoadLevel("PenaltiesLevel");
								return;
							}
							// penalty_winner counts from the player's side, so for a player listed
							// second, 3-penalty_winner swaps 1 and 2 to name the correct side.
							pa.ganador_penaltis = 3-penalty_winner;
							pa.jugado = 1;
						
						} else if(pa.jugado == 0){
						 pa.playRandomMatch(teams[pa.equipo1].level, teams[pa.equipo2].level);
					}
				}
				
				
				// fase still holds the round just played: 2 fills the semi-finals from the
				// quarter-final winners, and 3 fills the final.
				if(currenteurocup.fase == 2){
					currenteurocup.fases[2].partidos[0].equipo1 = currenteurocup.fases[1].partidos[0].getGanador();
					currenteurocup.fases[2].partidos[0].equipo2 = currenteurocup.fases[1].partidos[1].getGanador();
					currenteurocup.fases[2].partidos[1].equipo1 = currenteurocup.fases[1].partidos[2].getGanador();
					currenteurocup.fases[2].partidos[1].equipo2 = currenteurocup.fases[1].partidos[3].getGanador();
				} else if (currenteurocup.fase == 3){
					currenteurocup.fases[3].partidos[0].equipo1 = currenteurocup.fases[2].partidos[0].getGanador();
					currenteurocup.fases[3].partidos[0].equipo2 = currenteurocup.fases[2].partidos[1].getGanador();
				}
				
				currenteurocup.fase ++;
				
				currenteurocup.save();
		
				GlobalData.goToInterstital("finals_games", string.Empty);
				state = GameState.EurocupFinalsGames;
			}
			
		} 
		
		
	}
	
		
	/// <summary>
	/// Values outside 0 to 2 leave the setting unchanged.
	/// </summary>
	public static void setDifficult(int dif){
		switch(dif){
			case 0:
				Difficult = "EASY";
				break;
			case 1:
				Difficult = "MEDIUM";
				break;
			case 2:
				Difficult = "HARD";
				break;
		}
		
		
	}
	
	/// <summary>
	/// Indexes 0 to 3 give 3, 5, 10 or 15 minutes; any other value leaves the setting unchanged.
	/// </summary>
	public static void setDuration(int dur){
		switch(dur){
			case 0:
				DurationMinutes = 3;
				break;
			case 1:
				DurationMinutes = 5;
				break;
			case 2:
				DurationMinutes = 10;
				break;
			case 3:
				DurationMinutes = 15;
				break;			
			
		}
	}
	
	public static void setCompetitionRandom(bool rnd){
		GlobalData.competition_random = rnd;
		
	}
	
	/// <summary>
	/// Adds four games, capped at the stored limit (default 4). With 1 left and limit 4, the sum 5
	/// is cut to 4.
	/// </summary>
	public static void addGamesLeft() {
		int gmax = PlayerPrefs.GetInt("GamesLeftLimit", 4);
		int gnum = PlayerPrefs.GetInt("GamesLeftNum", gmax);
			gnum += 4;
			if(gnum > gmax){
				gnum = gmax;
			}
			
		PlayerPrefs.SetInt("GamesLeftNum",gnum);
		PlayerPrefs.SetString("GamesLeftLastTime", DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
		PlayerPrefs.Save();
	}
	
	public static int getCurrentGamesLeft() {
		return 4;
	}
	
	/// <summary>
	/// With getCurrentGamesLeft giving 4 and the default limit of 4, the timestamp is refreshed and
	/// 3 is stored; GamesPlayed grows by one on each call.
	/// </summary>
	public static void spendGameLeft() {
		int gnum = getCurrentGamesLeft();
		int gmax = PlayerPrefs.GetInt("GamesLeftLimit", 4);
		
		if(gnum >= gmax){
			DateTime ti = DateTime.Now;
			PlayerPrefs.SetString("GamesLeftLastTime", ti.ToString("yyyy-MM-dd H:mm:ss"));
		}
		gnum --;
		
		PlayerPrefs.SetInt("GamesLeftNum",gnum);
		
		int played = PlayerPrefs.GetInt("GamesPlayed", 0);
		
		PlayerPrefs.SetInt("GamesPlayed", played+1);
		
		PlayerPrefs.Save();
	}
	
	
	
	
}
