using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CupDataTests
{
	// Plays the player's (Spain, id 8) group matchdays 3-1 from the default cup and reads back the save.
	static Eurocup Play(int rounds)
	{
		Engine.DataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.Reset();
		GlobalData.currenteurocup = XMLParser.loadDefaultEurocup();
		GlobalData.currenteurocup.equipo = 8;
		GlobalData.goals_1 = 3;
		GlobalData.goals_2 = 1;
		GlobalData.penalty_winner = 0;
		for (int i = 0; i < rounds; i++) {
			GlobalData.state = GameState.EurocupMatch;
			GlobalData.EndMatch();
		}
		GlobalData.currenteurocup.save();
		return XMLParser.loadSavedEurocup(Application.persistentDataPath + "/eurocup0.xml");
	}

	[Fact]
	public void GroupMatchdayKeepsScoreSimulatesOthersSortsAndAdvances()
	{
		Eurocup c = Play(1);
		Assert.Equal((1, 2), (c.fase, c.jornada));
		Partido mine = c.fases[0].grupos[2].jornadas[0].partidos[0];
		Assert.Equal((8, 9, 3, 1, 1), (mine.equipo1, mine.equipo2, mine.goles1, mine.goles2, mine.jugado));
		foreach (Grupo g in c.fases[0].grupos) {
			foreach (Partido p in g.jornadas[0].partidos)
				Assert.Equal(1, p.jugado);
			Assert.All(g.jornadas[1].partidos, p => Assert.Equal(0, p.jugado));
			for (int i = 1; i < 4; i++) {
				Equipo a = g.equipos[i - 1], b = g.equipos[i];
				Assert.Equal(1, b.partidos_jugados);
				Assert.True(a.puntos > b.puntos || a.puntos == b.puntos && a.goles_favor - a.goles_contra >= b.goles_favor - b.goles_contra);
			}
		}
		Equipo spain = c.fases[0].grupos[2].equipos.Find(e => e.id == 8);
		Assert.Equal((3, 3, 1), (spain.puntos, spain.goles_favor, spain.goles_contra));
	}

	[Fact]
	public void AfterRoundThreeQuarterFinalsArePairedCrosswise()
	{
		Eurocup c = Play(3);
		Assert.Equal(2, c.fase);
		List<Grupo> g = c.fases[0].grupos;
		for (int i = 0; i < 4; i++) {
			Assert.Equal(g[i].equipos[0].id, c.fases[1].partidos[i].equipo1);
			Assert.Equal(g[i ^ 1].equipos[1].id, c.fases[1].partidos[i].equipo2);
		}
	}
}
