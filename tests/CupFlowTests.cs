using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class CupFlowTests
{
	readonly ITestOutputHelper o;
	public CupFlowTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore()
	{
		using var p = new PlayerConsole(Path.Combine(Path.GetTempPath(), "cup-" + Guid.NewGuid().ToString("N")));
		var log = new System.Text.StringBuilder();
		log.Append(p.Start());
		foreach (string c in new[] { "click EUROCUP", "click boton_next", "key RightArrow", "click boton_next", "click boton_next", "click boton_next" }) log.Append(p.Execute(c));
		for (int r = 0; r < 9; r++) {
			string s = p.Execute("screen");
			log.Append(s);
			if (Engine.CurrentScene == "finals_games" && GlobalData.currenteurocup.fase == 5) break;
			log.Append(p.Execute("click boton_next"));
			if (Engine.CurrentScene == "select_tactic") {
				log.Append(p.Execute("click boton_next"));
				log.Append(p.Execute("click boton_next"));
				log.Append(p.Execute("touch 480 320"));
				GlobalData.goals_1 = 1; GlobalData.goals_2 = GlobalData.currenteurocup.fase == 2 ? 1 : 0; GlobalData.penalty_winner = 0;
				GlobalData.EndMatch();
				log.Append(p.Execute("frames 2"));
				if (Engine.CurrentScene == "PenaltiesLevel") { GlobalData.penalty_winner = 1; GlobalData.EndMatch(); log.Append(p.Execute("frames 2")); }
				log.Append(p.Execute("screen"));
				if (Engine.CurrentScene == "group_games") log.Append(p.Execute("click boton_next"));
			}
		}
		log.Append(p.Execute("click boton_next"));
		log.Append(p.Execute("screen"));
		log.Append(string.Join("\n", Engine.Log));
		File.WriteAllText("/tmp/cupwork/explore.txt", log.ToString());
	}
}
