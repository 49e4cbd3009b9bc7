using UnityEngine;
using System;
using System.Collections.Generic;

// A formation: ten outfield positions on the SelectTactic grid (x 0..14, y 0..15).
public class Tactic {

	public string name;
	public int[] positionsx = new int[10];
	public int[] positionsy = new int[10];

	// The tactic files the game ships in Resources/newTactics; a stored selection is an index here.
	static string[] names = {"343", "352", "433", "442", "451"};

	public static Tactic[] loadTactics(){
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
