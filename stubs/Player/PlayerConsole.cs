// Stands in for the engine player's input and display: starts the game on a data folder and takes
// typed commands, one a line, returning what it prints. Commands:
//   click <text or texture name>   press a GUI button (offered frame after frame until one takes it)
//   key <KeyCode>                  press a key once (e.g. key Escape)
//   hold <KeyCode> on|off          hold or release a key
//   axis <name> <value>            move an input axis (e.g. axis Horizontal 1, axis Joy0X -1)
//   button <name> on|off           hold or release an input button (e.g. button Joy0O on)
//   joysticks <name,name|none>     the joysticks connected
//   touch <x> <y> [hold|release]   touch the screen at a point, from the lower left (a tap, or held
//                                  until release); it works the mouse too
//   type <n> <text>                type into the n-th text field drawn (from 0)
//   frames <n>                     run n frames (30 a second)
//   screen                         print the scene and what the last frame drew
//   quit                           end
// After each input the game runs 45 frames (1.5 s). Lines starting with # are comments. Each scene
// load prints "== scene <name>", each URL the game opens "== opened <url>", each call on the Android activity
// "== activity <method> <arguments>", the game quitting "== quit".
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;

public class PlayerConsole : IDisposable
{
	const int Step = 45, Patience = 150;
	readonly StringBuilder output = new StringBuilder();
	readonly StandInServer server;
	int urls, calls;
	public bool Done { get; private set; }

	public PlayerConsole(string data)
	{
		Engine.DataPath = Path.GetFullPath(data);
		server = new StandInServer(Path.Combine(Engine.DataPath, "server"));
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Start());
		Engine.SceneBuilder = Scenes.Build;
		Engine.Reset();
		Engine.SceneLoaded += OnScene;
	}

	void OnScene(string scene) => output.AppendLine("== scene " + scene);

	public string Start()
	{
		Engine.LoadScene("main_menu");
		Run(Step);
		return Flush();
	}

	public string Execute(string line)
	{
		line = line.Trim();
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (cmd)
			{
				case "": break;
				case "click": Click(rest); break;
				case "key": Engine.PressKey(Key(a[0])); Run(Step); break;
				case "hold": Engine.HoldKey(Key(a[0]), a[1] == "on"); Run(Step); break;
				case "axis": Engine.SetAxis(a[0], Num(a[1])); Run(Step); break;
				case "button": Engine.SetButton(a[0], a[1] == "on"); Run(Step); break;
				case "joysticks": Engine.JoystickNames = rest == "none" ? new string[0] : rest.Split(','); Run(Step); break;
				case "touch": Touch(Num(a[0]), Num(a[1]), a.Length > 2 ? a[2] : "tap"); break;
				case "type": Engine.TypeText(int.Parse(a[0]), rest.Substring(a[0].Length).Trim()); Run(Step); break;
				case "frames": Run(int.Parse(a[0])); break;
				case "screen": Screen(); break;
				case "quit": Done = true; break;
				default: if (!cmd.StartsWith("#")) output.AppendLine("?? unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			output.AppendLine("?? bad command: " + line);
		}
		return Flush();
	}

	// A click lasts one frame, so it is offered again until a frame draws a button it names.
	void Click(string t)
	{
		for (int n = 0; n < Patience && !Done; n++)
		{
			Engine.Click(t);
			Run(1);
			if (Engine.Drawn.Exists(d => d.kind == "button" && (Same(d.text, t) || d.texture != null && (d.texture == t || d.texture.EndsWith("/" + t))
				|| string.IsNullOrEmpty(d.text) && d.texture == null && Same(d.style, t))))
			{
				Run(Step);
				return;
			}
		}
		output.AppendLine("?? nothing to click: " + t);
	}

	// A finger on the screen also works the mouse, as the engine does on a touch device.
	void Touch(float x, float y, string how)
	{
		Engine.Touch(x, y, how == "hold");
		Engine.SetMouse(x, y, how != "release");
		if (how == "tap")
		{
			Run(1);
			Engine.SetMouse(x, y, false);
		}
		Run(Step);
	}

	static bool Same(string a, string b) => string.Equals(a?.Trim(), b, StringComparison.OrdinalIgnoreCase);

	void Run(int n)
	{
		for (int i = 0; i < n && !Done; i++)
		{
			Engine.Frame();
			while (urls < Engine.OpenedUrls.Count) output.AppendLine("== opened " + Engine.OpenedUrls[urls++]);
			while (calls < AndroidActivityStandIn.Instance.Calls.Count) output.AppendLine("== activity " + AndroidActivityStandIn.Instance.Calls[calls++]);
			if (Engine.QuitRequested)
			{
				output.AppendLine("== quit");
				Done = true;
			}
		}
	}

	void Screen()
	{
		output.AppendLine("scene " + Engine.CurrentScene);
		foreach (var d in Engine.Drawn)
		{
			string what = !string.IsNullOrEmpty(d.text) ? d.text : d.texture ?? (d.kind == "button" ? d.style : null);
			// A button also tells where a touch presses it (from the lower left).
			string at = d.kind == "button" && d.rect.width > 0 ? FormattableString.Invariant($" @ {d.rect.x + d.rect.width / 2:0} {Engine.ScreenHeight - d.rect.y - d.rect.height / 2:0}") : "";
			if (!string.IsNullOrEmpty(what) || d.kind == "textfield") output.AppendLine("[" + d.kind + "] " + what?.Replace("\n", " / ") + at);
		}
	}

	static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	string Flush()
	{
		string s = output.ToString();
		output.Clear();
		return s;
	}

	public void Dispose()
	{
		Engine.SceneLoaded -= OnScene;
		server.Stop();
	}
}
