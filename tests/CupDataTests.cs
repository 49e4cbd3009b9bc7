/*
 * Checks that the knockout pairing follows the group tables. Results go in through
 * GlobalData.EndMatch one round at a time on a fresh data folder, then the cup is saved, loaded
 * back and its quarter-finals are compared with the standings.
 */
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
	public void AfterRoundThreeQuarterFinalsArePairedCrosswise()
	{
		Eurocup c = Play(3);
		Assert.Equal(2, c.fase);
		List<Grupo> g = c.fases[0].grupos;
		for (int i = 0; i < 4; i++) {
			Assert.Equal(g[i].equipos[0].id, c.fases[1].partidos[i].equipo1);
			// i ^ 1 pairs group 0 with 1 and group 2 with 3, so group 0's winner meets group 1's
			// runner-up.
			Assert.Equal(g[i ^ 1].equipos[1].id, c.fases[1].partidos[i].equipo2);
		}
	}
}
