// The menu screens from the start command: each test starts the Player on a fresh data folder and
// walks the screens with the same typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuFlowTests
{
	/// <summary>
	/// Commands in before run ahead of Start, so settings such as the connected joysticks are in
	/// place when the main menu opens.
	/// </summary>
	static PlayerConsole Start(params string[] before)
	{
		var p = new PlayerConsole(Path.Combine(Path.GetTempPath(), "menus-" + Guid.NewGuid().ToString("N")));
		foreach (string c in before) p.Execute(c);
		Assert.Contains("== scene main_menu", p.Start());
		return p;
	}

	// Every screen on the way ran without an exception.
	static void Clean() => Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));

	[Fact]
	public void MainMenuSoundSocialCreditsAndExit()
	{
		using var p = Start();
		p.Execute("click soundbutton");
		// The default of 1 in this read makes the check fail if nothing was saved; muting stores 0
		// and pauses the listener.
		Assert.Equal(0, PlayerPrefs.GetInt("GameAudio", 1));
		Assert.True(AudioListener.pause);
		Assert.Contains("== opened http://www.facebook.com/gamestudiopage", p.Execute("click facebookbutton"));
		Assert.Contains("== opened http://www.twitter.com/gamestudiopage", p.Execute("click twitterbutton"));

		Assert.Contains("== scene credits", p.Execute("click creditsbutton"));
		string page = p.Execute("screen");
		// The credits page must change within 150 frames.
		p.Execute("frames 150");
		Assert.NotEqual(page, p.Execute("screen"));
		Assert.Contains("== scene main_menu", p.Execute("click boton_previous"));
		// Back on the menu the sound button shows its muted image, and clicking it stores 1 and
		// unpauses the listener.
		Assert.Contains("[button] newGUI/boton_nosound", p.Execute("screen"));
		p.Execute("click boton_nosound");
		Assert.Equal(1, PlayerPrefs.GetInt("GameAudio", 0));
		Assert.False(AudioListener.pause);

		// Escape opens the leaving dialog; its play button closes it without quitting, and only
		// exit, after a second Escape, quits and marks the console done.
		p.Execute("key Escape");
		Assert.Contains(LocaleManager.getLiteral("Leaving soon"), p.Execute("screen"));
		Assert.DoesNotContain("== quit", p.Execute("click boto_play"));
		p.Execute("key Escape");
		Assert.Contains("== quit", p.Execute("click boto_exit"));
		Assert.True(p.Done);
		Clean();
	}

	[Fact]
	public void OptionsAreSaved()
	{
		using var p = Start();
		Assert.Contains("== scene match_options", p.Execute("click optionsbutton"));
		// Two small nexts, then three RightArrows and Return, change difficulty and duration; both
		// are saved as indexes, 2 standing for HARD and for 10 minutes.
		p.Execute("click boton_next_petit");
		p.Execute("click boton_next_petit");
		for (int i = 0; i < 3; i++) p.Execute("key RightArrow");
		p.Execute("key Return");
		Assert.Contains("== scene main_menu", p.Execute("click boton_next"));
		Assert.Equal(2, PlayerPrefs.GetInt("DifficultyLevel", 0));
		Assert.Equal(2, PlayerPrefs.GetInt("Duration", 0));
		Assert.Equal("HARD", GlobalData.Difficult);
		Assert.Equal(10, GlobalData.DurationMinutes);
		// Reopening the options shows the saved choices as labels.
		p.Execute("click optionsbutton");
		string screen = p.Execute("screen");
		Assert.Contains("[label] " + LocaleManager.getLiteral("hard"), screen);
		Assert.Contains("[label] " + LocaleManager.getLiteral("10 min"), screen);
		Clean();
	}

	[Fact]
	public void FriendlySetupWalksToTheStadium()
	{
		using var p = Start();
		Team[] teams = XMLParser.loadTeams();
		Assert.Contains("== scene friendly_select", p.Execute("click FRIENDLY"));
		// KIDS MODE sets the control mode and goes straight to team selection; previous leads back
		// to the main menu.
		Assert.Contains("== scene select_team", p.Execute("click KIDS MODE"));
		Assert.Equal("KIDS", GlobalData.Control);
		Assert.Contains("== scene main_menu", p.Execute("click boton_previous"));

		p.Execute("click FRIENDLY");
		Assert.Contains("== scene select_team", p.Execute("click FRIENDLY MATCH"));
		// One RightArrow on the first team screen and two on the second pick teams[1] and
		// teams[2], as checked below.
		p.Execute("key RightArrow");
		Assert.Contains("== scene select_team", p.Execute("click boton_next"));
		p.Execute("key RightArrow");
		p.Execute("key RightArrow");
		Assert.Contains("== scene match_options", p.Execute("click boton_next"));
		p.Execute("click boton_next_petit");
		Assert.Contains("== scene select_tactic", p.Execute("click boton_next"));
		p.Execute("click 442");
		Assert.Contains("== scene match_preview", p.Execute("click boton_next"));
		Assert.Contains("== scene tutorial", p.Execute("click boton_next"));
		Assert.Contains("StadiumLevel", p.Execute("touch 480 320"));
		Assert.DoesNotContain("Interstitial", p.Execute("key Escape")); // the full edition asks for no interstitial

		Assert.EndsWith("StadiumLevel", Engine.CurrentScene);
		Assert.Equal(teams[1].name, GlobalData.team1.name);
		Assert.Equal(teams[2].name, GlobalData.team2.name);
		Assert.Equal("newTactics/442", GlobalData.TacticTeam0);
		Assert.Equal("MEDIUM", GlobalData.Difficult);
		// With no pads connected, the first team plays by touch and the second has no controller.
		Assert.Equal(("NORMAL", "touch", ""), (GlobalData.Control, GlobalData.controller_team1, GlobalData.controller_team2));
		Assert.Contains("== scene main_menu", p.Execute("click boto_exit"));
		Clean();
	}

	[Fact]
	public void FriendlyWithTwoPadsPicksControllersAndBothTactics()
	{
		// Two pads are connected before start, so FRIENDLY MATCH leads to the controller screen.
		using var p = Start("joysticks Pad A,Pad B");
		p.Execute("click FRIENDLY");
		Assert.Contains("== scene select_controler", p.Execute("click FRIENDLY MATCH"));
		// Pad 1 pushed left and pad 2 pushed right, each then released, give team 1 to pad 1 and
		// team 2 to pad 2.
		foreach (string c in new[] { "axis Joy0X -1", "axis Joy0X 0", "axis Joy1X 1", "axis Joy1X 0" }) p.Execute(c);
		Assert.Equal(("pad1", "pad2"), (GlobalData.controller_team1, GlobalData.controller_team2));
		Assert.Contains("== scene select_team", p.Execute("click boton_next"));
		p.Execute("click boton_next");
		p.Execute("click boton_next");
		// With two human teams there are two tactic screens; the 352 chosen on the second becomes
		// team 2's tactic.
		Assert.Contains("== scene select_tactic", p.Execute("click boton_next"));
		Assert.Contains("== scene select_tactic", p.Execute("click boton_next"));
		p.Execute("click 352");
		Assert.Contains("== scene match_preview", p.Execute("click boton_next"));
		Assert.Equal("newTactics/352", GlobalData.TacticTeam1);
		Clean();
	}

	// Launches on one data folder: the third asks for a rating, its OK opens the store and saves
	// the vote, so the sixth does not ask again.
	[Fact]
	public void RatingPromptOnTheThirdLaunchUntilVoted()
	{
		string data = Path.Combine(Path.GetTempPath(), "menus-" + Guid.NewGuid().ToString("N"));
		for (int n = 1; n <= 6; n++)
		{
			MainMenu.fistTime = true; // a new run of the game
			using var p = new PlayerConsole(data);
			p.Start();
			// The prompt appears on the third launch only; launches after the vote do not ask
			// again.
			Assert.Equal(n == 3, p.Execute("screen").Contains(LocaleManager.getLiteral("rate_itunes")));
			// OK on the prompt opens the store URL that GlobalData gives for this build.
			if (n == 3) Assert.Contains("== opened " + GlobalData.getUrlCurrent(), p.Execute("click boton_cargar"));
		}
		// The vote is kept in PlayerPrefs across launches on the same folder.
		Assert.Equal(1, PlayerPrefs.GetInt("GameVoted", 0));
	}
}
