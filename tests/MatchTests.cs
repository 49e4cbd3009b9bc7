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
}
