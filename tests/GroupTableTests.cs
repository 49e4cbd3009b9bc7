using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GroupTableTests
{
	// Enters six results {team1, team2, goals1, goals2} (three matchdays) into a group and ranks it.
	static Grupo Play(int[] ids, int[,] games)
	{
		Grupo g = new Grupo { equipos = new List<Equipo>(), jornadas = new List<Jornada>() };
		foreach (int id in ids) g.equipos.Add(new Equipo { id = id });
		for (int j = 0; j < 3; j++) {
			Jornada jornada = new Jornada { id = j + 1, partidos = new List<Partido>() };
			for (int m = 2 * j; m < 2 * j + 2; m++) {
				Partido p = new Partido { equipo1 = games[m, 0], equipo2 = games[m, 1], goles1 = games[m, 2], goles2 = games[m, 3], jugado = 1 };
				jornada.partidos.Add(p);
				g.procesarResultadoPartido(p);
			}
			g.jornadas.Add(jornada);
		}
		g.SortTeams();
		return g;
	}

	[Fact]
	public void PointsThenHeadToHead()
	{
		// 3 tops the group on points although 1 beat it; 2 and 1 end on 4 points and 2 beat 1,
		// although 1 has the better goal difference.
		Grupo g = Play(new[] { 0, 1, 2, 3 }, new int[,] { { 0, 1, 0, 0 }, { 2, 3, 0, 1 }, { 0, 2, 0, 0 }, { 1, 3, 3, 0 }, { 0, 3, 0, 1 }, { 1, 2, 0, 1 } });
		Assert.Equal(new[] { 3, 2, 1, 0 }, g.equipos.Select(e => e.id));
		Assert.Equal(new[] { 6, 4, 4, 2 }, g.equipos.Select(e => e.puntos));
		Assert.Equal(new[] { 3, 3, 3, 3 }, g.equipos.Select(e => e.partidos_jugados));
	}

	[Fact]
	public void GoalDifferenceThenGoalsScored()
	{
		// 0 and 1 drew and have 7 points: 0 has the better difference, 1 scored more.
		// 2 and 3 drew and have 1 point and the same difference: 2 scored more.
		Grupo g = Play(new[] { 2, 3, 1, 0 }, new int[,] { { 0, 1, 0, 0 }, { 2, 3, 0, 0 }, { 0, 2, 2, 0 }, { 1, 3, 2, 1 }, { 0, 3, 2, 0 }, { 1, 2, 3, 2 } });
		Assert.Equal(new[] { 0, 1, 2, 3 }, g.equipos.Select(e => e.id));
		Assert.Equal(new[] { 7, 7, 1, 1 }, g.equipos.Select(e => e.puntos));
		Assert.Equal(new[] { 4, 5, 2, 1 }, g.equipos.Select(e => e.goles_favor));
	}

	[Fact]
	public void TeamsLevelOnEverythingKeepTheirDrawOrder()
	{
		// Six goalless draws: all four have 3 points, no goals and no head-to-head win.
		Grupo g = Play(new[] { 2, 0, 3, 1 }, new int[,] { { 0, 1, 0, 0 }, { 2, 3, 0, 0 }, { 0, 2, 0, 0 }, { 1, 3, 0, 0 }, { 0, 3, 0, 0 }, { 1, 2, 0, 0 } });
		Assert.Equal(new[] { 2, 0, 3, 1 }, g.equipos.Select(e => e.id));
	}
}
