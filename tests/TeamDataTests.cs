using System.IO;
using UnityEngine;
using Xunit;

public class TeamDataTests
{
	[Fact]
	public void CopiesBundledTeamsAndReadsBackASavedEdit()
	{
		Engine.DataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.Reset();
		Team[] teams = XMLParser.loadTeams();
		Assert.True(File.Exists(Application.persistentDataPath + "/countries.xml"));
		Assert.Equal(16, teams.Length);
		for (int i = 0; i < teams.Length; i++)
			Assert.Equal(i, teams[i].id);

		teams[3].name = "Edited";
		teams[3].col_base = "005ba1";
		teams[3].shirt_type = 4;
		teams[3].edited = true;
		XMLParser.saveTeams();
		Team t = XMLParser.loadTeams()[3];
		Assert.Equal(("Edited", "005ba1", 4, true), (t.name, t.col_base, t.shirt_type, t.edited));
		Assert.False(XMLParser.loadTeams()[2].edited);
	}
}
