using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

// A formation: ten outfield positions on the SelectTactic grid (x 0..14, y 0..15).
public class Tactic {

	public string name;
	public int[] positionsx = new int[10];
	public int[] positionsy = new int[10];

	// Every file in Resources/newTactics, sorted by name so a stored selection index stays valid.
	public static Tactic[] loadTactics(){
		List<string> names = new List<string>();
		foreach(string f in Directory.GetFiles(Path.Combine(Engine.ResourcesPath, "newTactics")))
			names.Add(Path.GetFileNameWithoutExtension(f));
		names.Sort(StringComparer.Ordinal);

		List<Tactic> result = new List<Tactic>();
		foreach(string n in names){
			TextAsset asset = Resources.Load("newTactics/"+n, typeof(TextAsset)) as TextAsset;
			Tactic t = new Tactic();
			t.name = n;
			int i = 0;
			foreach(string line in asset.text.Split('\n')){
				string[] v = line.Split(new char[]{' ', '\t', '\r'}, StringSplitOptions.RemoveEmptyEntries);
				if(v.Length < 2 || i >= 10) continue;
				t.positionsx[i] = int.Parse(v[0]);
				t.positionsy[i] = int.Parse(v[1]);
				i++;
			}
			result.Add(t);
		}
		return result.ToArray();
	}
}
