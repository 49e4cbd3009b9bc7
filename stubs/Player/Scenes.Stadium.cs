// Stands in for the engine's scene files of the match scenes: the three stadiums and the penalty
// shoot-out. Still empty: they load, but hold none of their objects yet (their issue fills them in).
public static partial class Scenes
{
	static bool Stadium(string scene)
	{
		switch (scene)
		{
			case "dayStadiumLevel": case "nightStadiumLevel": case "dawnStadiumLevel": return true;
			case "PenaltiesLevel": return true;
		}
		return false;
	}
}
