using System;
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

	// The menu's shoot-out after a 1-0 friendly: its board starts at 0 0, kicks (a held touch, then
	// its release) go on until a winner, and the menu comes back with its music.
	[Fact]
	public void MenuShootOutStartsAtNilAndEndsAtTheMenuWithMusic()
	{
		using var p = new PlayerConsole(Path.Combine(Path.GetTempPath(), "penalties-" + Guid.NewGuid().ToString("N")));
		p.Start();
		(GlobalData.goals_1, GlobalData.goals_2) = (1, 0);
		Assert.Contains("== scene PenaltiesLevel", p.Execute("click PENALTIES"));
		Assert.Contains("[label] 0\n[label] 0\n", p.Execute("screen"));
		AudioSource music = GameObject.Find("MyUnitySingleton").GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		for (int i = 0; i < 40 && Engine.CurrentScene == "PenaltiesLevel"; i++) { p.Execute("touch 700 300 hold"); p.Execute("touch 700 300 release"); }
		Assert.NotEqual(0, GlobalData.penalty_winner);
		Assert.Equal("main_menu", Engine.CurrentScene);
		Assert.True(music.isPlaying);
	}

	// Sixty frames from the kick-off of a one-minute friendly with a shot held down: pad 1 alone, or
	// a kids match with both players on touch (a finger on the right half). Returns the power bar's
	// empty height.
	static float HoldShotFromKickOff(string control, string team1, string team2)
	{
		Fresh();
		GlobalData.state = GameState.FriendlyMatch;
		(GlobalData.Control, GlobalData.controller_team1, GlobalData.controller_team2) = (control, team1, team2);
		GlobalData.DurationMinutes = 1;
		Engine.LoadScene("dayStadiumLevel");
		Frames(1, "dayStadiumLevel");
		float empty = GameObject.Find("Main Camera/energyBarMask").transform.localPosition.y;
		Engine.SetButton("Joy0O", true);
		Engine.Touch(700, 300, true);
		Frames(60, "dayStadiumLevel");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
		Assert.True(GlobalData.forceBall > 0);
		return empty;
	}

	// The camera waits at the centre while the ball is still, and the power bar shows the charge.
	[Fact]
	public void ShotChargedAtTheKickOffFillsThePowerBar()
	{
		float empty = HoldShotFromKickOff("NORMAL", "pad1", string.Empty);
		Assert.Equal(new Vector3(900, 500, 0), GameObject.Find("Main Camera").transform.position);
		Assert.Equal(empty + GlobalData.forceBall * 54 / 30, GameObject.Find("Main Camera/energyBarMask").transform.localPosition.y);
	}

	[Fact]
	public void KidsMatchWithASecondTouchPlayerChargesTheShot() => HoldShotFromKickOff("KIDS", "touch", "touch");
}
