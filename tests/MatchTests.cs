using System.IO;
using UnityEngine;
using Xunit;

public class MatchTests
{
	static void Fresh()
	{
		Engine.DataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Reset();
	}

	static void Frames(int n, string scene)
	{
		for (int i = 0; i < n && Engine.CurrentScene == scene; i++) Engine.Frame();
	}

	// A one-minute friendly on pad 1: run at the far goal from the kick-off, charge and release a
	// shot; then only a finger held on the screen, which skips the goal replays, until the final
	// whistle takes the game back to the main menu.
	[Fact]
	public void MatchPlayedToItsEndRecordsTheGoalsTheInputMade()
	{
		Fresh();
		GlobalData.state = GameState.FriendlyMatch;
		GlobalData.Control = "NORMAL";
		GlobalData.controller_team1 = "pad1";
		GlobalData.controller_team2 = string.Empty;
		GlobalData.Difficult = "EASY";
		GlobalData.DurationMinutes = 1;
		GlobalData.TacticTeam0 = "newTactics/451";
		GlobalData.TacticTeam1 = "newTactics/442";
		Engine.LoadScene("dayStadiumLevel");
		Engine.SetAxis("Joy0X", 1);
		Frames(170, "dayStadiumLevel");
		Engine.SetButton("Joy0O", true);
		Frames(20, "dayStadiumLevel");
		Engine.SetButton("Joy0O", false);
		Engine.SetAxis("Joy0X", 0);
		Frames(60, "dayStadiumLevel");
		Assert.Equal(1, GlobalData.goals_1);
		Assert.Contains("goal_mouth", Engine.SoundsPlayed);
		Engine.Touch(100, 100, true);
		Frames(4000, "dayStadiumLevel");
		Assert.Equal("main_menu", Engine.CurrentScene);
		Assert.Equal(1, GlobalData.goals_1);
	}

	// A quarter-final drawn 1-1 goes to the shoot-out; the player shoots at the middle of the goal
	// until it is decided, and the cup keeps the winner and sends him on.
	[Fact]
	public void ShootOutWinnerIsStoredOnTheDrawnKnockoutMatch()
	{
		Fresh();
		Eurocup cup = GlobalData.currenteurocup = XMLParser.loadDefaultEurocup();
		cup.equipo = 8;
		cup.fase = 2;
		cup.fases[1].partidos[0].equipo1 = 8;
		cup.fases[1].partidos[0].equipo2 = 9;
		GlobalData.state = GameState.EurocupMatch;
		GlobalData.controller_team1 = "touch";
		GlobalData.goals_1 = GlobalData.goals_2 = 1;
		GlobalData.penalty_winner = 0;
		GlobalData.EndMatch();
		Engine.Frame();
		Assert.Equal("PenaltiesLevel", Engine.CurrentScene);
		for (int kick = 0; kick < 20 && Engine.CurrentScene == "PenaltiesLevel"; kick++) {
			Engine.Touch(480, 320, true);
			Frames(40, "PenaltiesLevel");
			Engine.Touch(480, 320, false);
			Frames(100, "PenaltiesLevel");
		}
		Assert.Equal("finals_games", Engine.CurrentScene);
		Assert.Contains(GlobalData.penalty_winner, new[] { 1, 2 });
		Eurocup c = XMLParser.loadSavedEurocup(Application.persistentDataPath + "/eurocup0.xml");
		Partido p = c.fases[1].partidos[0];
		Assert.Equal((1, 1, 1, GlobalData.penalty_winner), (p.goles1, p.goles2, p.jugado, p.ganador_penaltis));
		Assert.Equal(GlobalData.penalty_winner == 1 ? 8 : 9, c.fases[2].partidos[0].equipo1);
	}
}
