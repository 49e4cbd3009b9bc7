// Stand-in for the web servers the game talks to: the team-set server (list_sets.php, set.php,
// new_team_set.php) and the cross-promotion banner server (banner_server.php, images/banners/).
// An HTTP/1.1 server on 127.0.0.1 reached as an HTTP proxy, so the game's URLs stay as they are;
// the same paths are served for every host. Everything it keeps lives in one folder:
//   sets/<id>.txt   one line: id,user,name,date,downloads      sets/<id>.xml   the set's teams
//   banners/<id>.txt   title on line 1, description on line 2   banners/banner<id>.png   its image
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class StandInServer
{
	readonly string folder;
	TcpListener listener;
	public int Port { get; private set; }

	public StandInServer(string folder) { this.folder = folder; }

	public int Start()
	{
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(Loop) { IsBackground = true }.Start();
		return Port;
	}

	public void Stop() { listener.Stop(); }

	void Loop()
	{
		while (true)
		{
			TcpClient c;
			try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
			try { using (c) Serve(c.GetStream()); } catch (Exception) { }
		}
	}

	void Serve(NetworkStream s)
	{
		// Reads the head up to the blank line, then the body by its Content-Length.
		var buf = new MemoryStream();
		int end;
		while ((end = HeadEnd(buf)) < 0)
		{
			int b = s.ReadByte();
			if (b < 0) return;
			buf.WriteByte((byte)b);
		}
		string[] lines = Encoding.ASCII.GetString(buf.ToArray(), 0, end).Split("\r\n");
		string[] req = lines[0].Split(' ');
		string host = "localhost";
		int len = 0;
		foreach (string h in lines.Skip(1))
		{
			int i = h.IndexOf(':');
			string k = h.Substring(0, i).Trim().ToLowerInvariant(), v = h.Substring(i + 1).Trim();
			if (k == "host") host = v;
			if (k == "content-length") len = int.Parse(v);
		}
		byte[] body = new byte[len];
		for (int n = 0, r; n < len; n += r)
			if ((r = s.Read(body, n, len - n)) <= 0) return;
		Uri uri = req[1].StartsWith("/") ? new Uri("http://" + host + req[1]) : new Uri(req[1]);
		var f = new Dictionary<string, string>();
		Parse(uri.Query.TrimStart('?'), f);
		Parse(Encoding.UTF8.GetString(body), f);

		int code = 200;
		byte[] reply;
		string type = "text/plain; charset=utf-8";
		lock (this) reply = Handle(uri.AbsolutePath, f, ref code, ref type);
		string head = "HTTP/1.1 " + code + (code == 200 ? " OK" : " Not Found") + "\r\nContent-Type: " + type
			+ "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n";
		s.Write(Encoding.ASCII.GetBytes(head));
		s.Write(reply);
	}

	static int HeadEnd(MemoryStream m)
	{
		byte[] b = m.GetBuffer();
		int n = (int)m.Length;
		return n >= 4 && b[n - 4] == '\r' && b[n - 3] == '\n' && b[n - 2] == '\r' && b[n - 1] == '\n' ? n - 4 : -1;
	}

	static void Parse(string s, Dictionary<string, string> f)
	{
		foreach (string p in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int i = p.IndexOf('=');
			if (i < 0) f[WebUtility.UrlDecode(p)] = "";
			else f[WebUtility.UrlDecode(p.Substring(0, i))] = WebUtility.UrlDecode(p.Substring(i + 1));
		}
	}

	static string Get(Dictionary<string, string> f, string k) { return f.TryGetValue(k, out string v) ? v : ""; }

	byte[] Handle(string path, Dictionary<string, string> f, ref int code, ref string type)
	{
		string name = path.Substring(path.LastIndexOf('/') + 1);
		string sets = Path.Combine(folder, "sets"), banners = Path.Combine(folder, "banners");
		Directory.CreateDirectory(sets);
		Directory.CreateDirectory(banners);
		string text = null;
		if (name == "list_sets.php")
		{
			// order 0: newest first; 1: most downloaded first. Pages of twenty, counted from 0.
			var all = Directory.GetFiles(sets, "*.txt").Select(p => File.ReadAllText(p).Trim().Split(','));
			all = Get(f, "order") == "1"
				? all.OrderByDescending(m => long.Parse(m[4])).ThenByDescending(m => long.Parse(m[0]))
				: all.OrderByDescending(m => m[3], StringComparer.Ordinal).ThenByDescending(m => long.Parse(m[0]));
			int.TryParse(Get(f, "pag"), out int pag);
			text = string.Concat(all.Skip(pag * 20).Take(20).Select(m => m[0] + "," + m[1] + "," + m[2] + "," + m[4] + "\n"));
		}
		else if (name == "set.php")
		{
			// A header line id,user,name,downloads, then the set's teams; count=1 is a download.
			string meta = Path.Combine(sets, Get(f, "id") + ".txt");
			if (!File.Exists(meta)) code = 404;
			else
			{
				string[] m = File.ReadAllText(meta).Trim().Split(',');
				if (Get(f, "count") == "1")
				{
					m[4] = "" + (long.Parse(m[4]) + 1);
					File.WriteAllText(meta, string.Join(",", m));
				}
				text = m[0] + "," + m[1] + "," + m[2] + "," + m[4] + "\n" + File.ReadAllText(Path.Combine(sets, m[0] + ".xml"));
			}
		}
		else if (name == "new_team_set.php")
		{
			long id = Directory.GetFiles(sets, "*.txt").Select(p => long.Parse(Path.GetFileNameWithoutExtension(p))).DefaultIfEmpty(0).Max() + 1;
			File.WriteAllText(Path.Combine(sets, id + ".xml"), Get(f, "data"));
			File.WriteAllText(Path.Combine(sets, id + ".txt"), id + "," + Get(f, "nickname") + "," + Get(f, "name") + "," + DateTime.UtcNow.ToString("o") + ",0");
			text = "" + id;
		}
		else if (name == "banner_server.php")
		{
			// impresion: the first kept banner not in the comma-separated seen list.
			type = "application/json";
			var seen = Get(f, "seen").Split(',');
			string id = Directory.GetFiles(banners, "*.txt").Select(Path.GetFileNameWithoutExtension)
				.OrderBy(i => i.Length).ThenBy(i => i, StringComparer.Ordinal).FirstOrDefault(i => !seen.Contains(i));
			if (id == null) text = "{\"codigo\":\"0\"}";
			else
			{
				string[] t = File.ReadAllText(Path.Combine(banners, id + ".txt")).Replace("\r", "").Split('\n');
				text = "{\"codigo\":\"1\",\"id_banner\":\"" + id + "\",\"titulo\":\"" + Json(t[0])
					+ "\",\"descripcion\":\"" + Json(t.Length > 1 ? t[1] : "") + "\"}";
			}
		}
		else if (path.Contains("/images/banners/") && File.Exists(Path.Combine(banners, name)))
		{
			type = "image/png";
			return File.ReadAllBytes(Path.Combine(banners, name));
		}
		else code = 404;
		return Encoding.UTF8.GetBytes(text ?? "");
	}

	static string Json(string s) { return s.Replace("\\", "\\\\").Replace("\"", "\\\""); }
}
