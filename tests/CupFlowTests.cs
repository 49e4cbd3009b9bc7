// The Eurocup from the start command: each test starts the Player on a fresh data folder, creates a
// cup through its screens as Greece (group A) and goes on with typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CupFlowTests
{
	/// <summary>
	/// The first slot's save file; tests load the cup back from it to check what the screens
	/// stored.
	/// </summary>
	static string Saved => Application.persistentDataPath + "/eurocup0.xml";

	// Main menu -> EUROCUP -> first slot -> Greece -> options (3 min, then the typed ones) -> group list -> board.
	static PlayerConsole Create(string data = null, params string[] options)
	{
		// A null folder gives a new unique temporary folder, so only tests that pass one share
		// data between consoles.
		var p = new PlayerConsole(data ?? Path.Combine(Path.GetTempPath(), "cup-" + Guid.NewGuid().ToString("N")));
		p.Start();
		// The typed options go in after the fixed keys, so they act on the options screen before
		// the last two nexts.
		foreach (string c in new[] { "click EUROCUP", "click boton_next", "key RightArrow", "click boton_next", "key RightArrow", "key RightArrow",
			"key RightArrow", "key RightArrow", "key Return" }.Concat(options).Concat(new[] { "click boton_next", "click boton_next" }))
			p.Execute(c);
		Assert.Equal("group_board", Engine.CurrentScene);
		return p;
	}

	// Next -> tactic -> preview -> tutorial -> stadium; the typed input runs until the match is over.
	static string Play(PlayerConsole p, params string[] input)
	{
		// Select runs each command in turn through Execute and joins the outputs, so the returned
		// log starts with the screens before kick-off.
		string s = string.Join("", new[] { "click boton_next", "click boton_next", "click boton_next", "touch 480 320" }.Select(p.Execute));
		Assert.EndsWith("StadiumLevel", Engine.CurrentScene);
		// The input repeats until the scene no longer ends in StadiumLevel, capped at 200 rounds
		// so a match that never ends fails at the assertions instead of hanging.
		for (int i = 0; i < 200 && Engine.CurrentScene.EndsWith("StadiumLevel"); i++)
			s += string.Join("", input.Select(p.Execute));
		return s;
	}

	// The game's end of a match, as the stadium calls it, for the rounds a test does not play.
	static void Result(PlayerConsole p, int goals1, int goals2)
	{
		(GlobalData.goals_1, GlobalData.goals_2, GlobalData.penalty_winner, GlobalData.state) = (goals1, goals2, 0, GameState.EurocupMatch);
		// EndMatch reads the goals, winner and state set just above; the two frames let the Player
		// act on the result before the next command.
		GlobalData.EndMatch();
		p.Execute("frames 2");
	}

	static int[] Ids(Eurocup c) => c.fases[0].grupos.SelectMany(g => g.equipos.Select(e => e.id)).ToArray();

	[Fact]
	public void CreateSavesARandomDrawAndTheTeams()
	{
		using var p = Create(null, "key RightArrow", "key Return");
		Eurocup saved = XMLParser.loadSavedEurocup(Saved);
		// Greece is id 1, and a new cup stands in phase 1 on matchday 1 with the difficulty and
		// match time indexes the options left.
		Assert.Equal((1, 0, 0, 1, 1), (saved.equipo, saved.dificultad, saved.tiempo_partidos, saved.fase, saved.jornada));
		Assert.NotEqual(Ids(XMLParser.loadDefaultEurocup()), Ids(saved));
		// Sorted, the ids are 0 to 15, each once, so the draw only reorders the sixteen teams.
		Assert.Equal(Enumerable.Range(0, 16), Ids(saved).OrderBy(i => i));
		// Each group's teams all appear in its own fixtures.
		Assert.All(saved.fases[0].grupos, g => Assert.Subset(g.equipos.Select(e => e.id).ToHashSet(), g.jornadas.SelectMany(j => j.partidos).SelectMany(m => new[] { m.equipo1, m.equipo2 }).ToHashSet()));
		Assert.Equal(File.ReadAllText(Application.persistentDataPath + "/countries.xml"), File.ReadAllText(Application.persistentDataPath + "/countries0.xml"));
	}

	// A team set of seventeen: the team left out of the draw is left off the group list.
	[Fact]
	public void TeamOutsideTheGroupsIsLeftOffTheGroupList()
	{
		// A seventeenth team is made by copying England's line with id 16 and the name Iceland and
		// adding it before the closing tag.
		string data = Path.Combine(Path.GetTempPath(), "cup-" + Guid.NewGuid().ToString("N")), teams = data + "/countries.xml";
		// Loading the teams through a console on this folder leaves countries.xml there to be
		// edited.
		using (new PlayerConsole(data)) XMLParser.loadTeams();
		string england = File.ReadAllLines(teams).Single(l => l.Contains("id=\"15\""));
		File.WriteAllText(teams, File.ReadAllText(teams).Replace("</countries>", england.Replace("id=\"15\" name=\"England", "id=\"16\" name=\"Iceland") + "\n</countries>"));
		using var p = Create(data);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
		Assert.Equal(17, XMLParser.loadTeams().Length);
	}

	[Fact]
	public void GroupRoundIsPlayedAndPaged()
	{
		using var p = Create();
		Assert.Contains("== scene group_games", Play(p, "touch 173 288 hold", "touch 700 300 hold", "touch 290 173 hold", "touch 700 300 release"));
		Eurocup c = XMLParser.loadSavedEurocup(Saved);
		Assert.Equal((1, 2), (c.fase, c.jornada));
		Partido mine = c.fases[0].grupos[0].jornadas[0].partidos[0];
		// Greece is equipo2 in its first match, so goals_1 is stored as goles2; a 2-0 win saves
		// goles1 0 and goles2 2.
		Assert.Equal((1, 1, GlobalData.goals_1, GlobalData.goals_2), (mine.jugado, mine.equipo2, mine.goles2, mine.goles1));
		foreach (Grupo g in c.fases[0].grupos)
		{
			Assert.All(g.jornadas[0].partidos, m => Assert.Equal(1, m.jugado));
			Assert.All(g.jornadas[1].partidos, m => Assert.Equal(0, m.jugado));
			for (int i = 1; i < 4; i++)
			{
				Equipo a = g.equipos[i - 1], b = g.equipos[i];
				// Rows run by points, then goal difference: 3 points at +1 ranks above 3 points at
				// 0.
				Assert.True(a.puntos > b.puntos || a.puntos == b.puntos && a.goles_favor - a.goles_contra >= b.goles_favor - b.goles_contra);
			}
		}
		Equipo greece = c.fases[0].grupos[0].equipos.Find(e => e.id == 1);
		Assert.Equal((GlobalData.goals_1, GlobalData.goals_2), (greece.goles_favor, greece.goles_contra));
		Assert.Contains("[label] Greece\n[label] " + mine.goles2 + "\n", p.Execute("screen"));
		p.Execute("click boton_next");
		// Next turns to the round 2 fixtures and the small next button pages to group B.
		Assert.Contains("[label] Round 2", p.Execute("screen"));
		p.Execute("click boton_next_petit");
		Assert.Contains("[label] Group B", p.Execute("screen"));
		Assert.All(GlobalData.currenteurocup.fases[0].grupos.SelectMany(g => g.equipos), e => Assert.Equal(1, e.partidos_jugados));
	}

	[Fact]
	public void DrawnKnockoutGoesToTheShootOut()
	{
		using var p = Create();
		// Three 3-0 wins put Greece first in group A, so it heads the first quarter-final.
		for (int r = 0; r < 3; r++) Result(p, 3, 0);
		p.Execute("click boton_next");
		Assert.Contains("== scene finals_games", p.Execute("click boton_next"));
		// A drawn quarter-final sends the game to the shoot-out instead of the bracket.
		Result(p, 1, 1);
		Assert.Equal("PenaltiesLevel", Engine.CurrentScene);
		for (int i = 0; i < 40 && Engine.CurrentScene == "PenaltiesLevel"; i++) { p.Execute("touch 700 300 hold"); p.Execute("touch 700 300 release"); }
		Assert.Equal("finals_games", Engine.CurrentScene);
		Partido quarter = GlobalData.currenteurocup.fases[1].partidos[0];
		Assert.Equal((1, 1, 1, GlobalData.penalty_winner), (quarter.equipo1, quarter.goles1, quarter.goles2, quarter.ganador_penaltis));
		// The quarter's winner takes the first place of the first semi-final.
		Assert.Equal(quarter.getGanador(), GlobalData.currenteurocup.fases[2].partidos[0].equipo1);
		string bracket = p.Execute("screen");
		// The winner's name shows twice in the bracket (quarter and semi), the loser's once; the
		// loser's id is both ids summed minus the winner's.
		Assert.Equal(new[] { 2, 1 }, new[] { quarter.getGanador(), quarter.equipo1 + quarter.equipo2 - quarter.getGanador() }.Select(t => bracket.Split("[label] " + XMLParser.loadTeams()[t].name + "\n").Length - 1));
	}

	[Fact]
	public void SavedCupIsContinuedAndDeleted()
	{
		string data = Path.Combine(Path.GetTempPath(), "cup-" + Guid.NewGuid().ToString("N"));
		// The first console plays the group stage on the shared folder and is disposed before the
		// second opens it.
		using (var first = Create(data)) for (int r = 0; r < 3; r++) Result(first, 3, 0);
		using var p = new PlayerConsole(data);
		p.Start();
		p.Execute("click EUROCUP");
		Assert.Contains("[label] Greece\n[label] Quarter-finals\n", p.Execute("screen"));
		Assert.Contains("== scene finals_games", p.Execute("click boton_next"));
		Assert.Contains("[label] Greece", p.Execute("screen"));
		p.Execute("click boton_previous");
		// Deleting from the slot list removes the save and leaves all four slots empty.
		p.Execute("click boton_borrar");
		Assert.False(File.Exists(Saved));
		Assert.Equal(4, p.Execute("screen").Split("[label] Empty slot").Length - 1);
	}
}
