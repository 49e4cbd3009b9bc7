// The team editor and the team sets shared and downloaded through the server stand-in, each test
// from the main menu on a fresh data folder with the Player's typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TeamSetTests
{
	/// <summary>
	/// Opens the team set editor on a new GUID-named temp data folder, so no two tests share saved
	/// files; callers dispose the console with using.
	/// </summary>
	static PlayerConsole Start()
	{
		var p = new PlayerConsole(Path.Combine(Path.GetTempPath(), "teamsets-" + Guid.NewGuid().ToString("N")));
		p.Start();
		p.Execute("click EDIT TEAMS");
		p.Execute("click EDIT YOUR TEAM SET");
		return p;
	}

	/// <summary>
	/// The game writes its data under persistentDataPath, so the tests read crest, kit and
	/// countries.xml files from there.
	/// </summary>
	static string Data(string name) => Application.persistentDataPath + "/" + name;

	[Fact]
	public void EditRegeneratesCrestAndKitAndSavesTheTeam()
	{
		using var p = Start();
		p.Execute("key RightArrow");
		Assert.Contains("== scene team_edit", p.Execute("click boton_next"));
		// Snapshots taken before the edit, so the following asserts can show that renaming and
		// recolouring rewrote both files.
		byte[] crest = File.ReadAllBytes(Data("escut_1")), kit = File.ReadAllBytes(Data("team_1"));
		p.Execute("type 0 Olympians");
		p.Execute("touch 518 298"); // base colour: the next one
		Assert.NotEqual(crest, File.ReadAllBytes(Data("escut_1")));
		Assert.NotEqual(kit, File.ReadAllBytes(Data("team_1")));
		Assert.Contains("== scene select_team", p.Execute("click boton_next"));
		Assert.Contains("[button] escut_1", p.Execute("screen"));
		Team[] teams = XMLParser.loadTeams();
		// Expects exactly 16 teams with ids 0 to 15 in order, so teams[1] is the one selected by
		// the single RightArrow.
		Assert.Equal(Enumerable.Range(0, 16), teams.Select(x => x.id));
		Team t = teams[1];
		Assert.Equal(("Olympians", "000000", true), (t.name, t.col_base, t.edited));
		// A neighbouring team stays unedited, showing the edit flag is set per team.
		Assert.False(teams[2].edited);
		// Exceptions caught inside the engine only show in its log, so a failure there would
		// otherwise pass silently.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void SharedSetIsListedAndDownloadedBack()
	{
		using var p = Start();
		for (int i = 0; i < 16; i++)
		{
			// Each pass presses RightArrow i times before opening a team; only the pass with i
			// equal to 5 renames it, to Vikings.
			for (int k = 0; k < i; k++) p.Execute("key RightArrow");
			p.Execute("click boton_next");
			if (i == 5) p.Execute("type 0 Vikings");
			p.Execute("click boton_next");
		}
		p.Execute("click boton_previous");
		p.Execute("click SHARE YOUR TEAM SET");
		p.Execute("type 0 Bob_King!");
		p.Execute("click OK"); // the set name is still empty: OK does nothing
		// The typed name comes back as BobKing, so the field drops characters such as _ and !.
		Assert.Contains("[textfield] BobKing", p.Execute("screen"));
		p.Execute("type 1 Nordic #1");
		p.Execute("click OK");
		Assert.DoesNotContain("[textfield]", p.Execute("screen"));
		// Snapshot of the shared set, which the download must restore byte for byte.
		string shared = File.ReadAllText(Data("countries.xml"));

		p.Execute("click EDIT YOUR TEAM SET");
		for (int k = 0; k < 5; k++) p.Execute("key RightArrow");
		p.Execute("click boton_next");
		// Renaming team 5 after sharing lets the download be seen restoring Vikings.
		p.Execute("type 0 Changed");
		p.Execute("click boton_next");
		p.Execute("click boton_previous");
		// The label may appear in the click output or only on the next screen, so both are
		// searched.
		Assert.Contains("[label] Nordic 1", p.Execute("click DOWNLOAD TEAM SETS") + p.Execute("screen"));
		p.Execute("click Download");
		Assert.Contains("[label] Vikings", p.Execute("screen"));
		Assert.Contains("== scene main_menu", p.Execute("click boton_next"));
		Assert.Equal(shared, File.ReadAllText(Data("countries.xml")));
		Assert.Equal("Vikings", XMLParser.loadTeams()[5].name);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	// A listed set whose teams the server cannot send: the download goes back to the list.
	[Fact]
	public void FailedDownloadGoesBackToTheList()
	{
		string data = Path.Combine(Path.GetTempPath(), "teamsets-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data + "/server/sets");
		// The only file under sets is this listing entry.
		File.WriteAllText(data + "/server/sets/1.txt", "1,Ann,Nordic,2026-01-01T00:00:00,0");
		using var p = new PlayerConsole(data);
		p.Start();
		p.Execute("click EDIT TEAMS");
		Assert.Contains("[label] Nordic", p.Execute("click DOWNLOAD TEAM SETS") + p.Execute("screen"));
		Assert.EndsWith("== scene custom_teams_list\n", p.Execute("click Download"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}
}
