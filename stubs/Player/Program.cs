// Stands in for the engine's player: the start command.
//   dotnet run --project stubs/Player -- [--data DIR] [--edition NAME[,NAME]]
// DIR holds PlayerPrefs, saved cups and textures, and server/ for the stand-in web server (default:
// env GAME_DATA_PATH, else ./data). --edition (lite, ouya, chinos, amazon) stands for building that edition: it sets
// GlobalData's edition flags before the first scene, and nothing of the purchases. Loads main_menu, then reads
// commands (PlayerConsole) from standard input until quit, end of input or the game quitting.
using System;

static class Program
{
	static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--data");
		string data = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "data";
		using var player = new PlayerConsole(data);
		i = Array.IndexOf(args, "--edition");
		foreach (string e in i >= 0 && i + 1 < args.Length ? args[i + 1].Split(',') : new string[0])
			switch (e)
			{
				case "lite": GlobalData.isLite = true; break;
				case "ouya": GlobalData.isOUYA = true; break;
				case "chinos": GlobalData.isChinos = true; break;
				case "amazon": GlobalData.isAmazon = true; break;
				default: Console.Error.WriteLine("unknown edition: " + e + " (lite, ouya, chinos, amazon)"); return;
			}
		Console.Write(player.Start());
		string line;
		while (!player.Done && (line = Console.ReadLine()) != null) Console.Write(player.Execute(line));
		UnityEngine.PlayerPrefs.Save(); // as the engine does when the application ends
	}
}
