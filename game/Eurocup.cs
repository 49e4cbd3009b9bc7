/*
 * Holds one saved tournament: the player's team, the current phase and matchday, the settings and
 * the list of phases. It writes itself as XML to a file named by id in the persistent data folder.
 * ShuffleTeams randomises which team fills each group-stage slot, and saveTeams copies the team
 * data files next to the save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class Eurocup {

	
	public int id;
	public int equipo;
	public int fase;
	public int jornada;
	public int dificultad;
	public int tiempo_partidos;
	
	public List<Fase> fases;
	
	
	public Eurocup()
	{	
	}
	
	
	
	
	/// <summary>
	/// Builds a permutation of 0 to 15 with 32 random swaps, then remaps group team ids and group
	/// fixtures through it. Every group-stage id must therefore lie in 0 to 15, and later phases
	/// are left unchanged.
	/// </summary>
	public void ShuffleTeams(){
		int[] aux = new int[]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15};
		int r1,r2,d,i;
		
		System.Random rnd = new System.Random();
		
		for(d = 0; d < aux.Length*2; d++){
			r1 = rnd.Next(aux.Length);
			r2 = rnd.Next(aux.Length);
			
			i = aux[r2];
			aux[r2] = aux[r1];
			aux[r1] = i; 
		}
		
	
		foreach(Grupo g in fases[0].grupos ){
			g.setNewOrder(aux);
		}
		
	}
	
	
	public string ToString(){
		string str = "<datos id=\""+ id +"\" equipo=\"" + equipo + "\" fase=\"" + fase + "\" jornada=\"" + jornada + "\" dificultad=\"" + dificultad + "\" tiempo_partidos=\"" + tiempo_partidos + "\" />\n";
		
		foreach(Fase f in fases){
			str += f.ToString() + "\n";
		}
		
		return "<eurocopa>\n" + str + "</eurocopa>\n";
	}
	
	/// <summary>
	/// Returns every file in the folder, not only saved tournaments.
	/// </summary>
	public static string[]  listCompetitions(){
		return Directory.GetFiles(Application.persistentDataPath);
	}
	
	
	/// <summary>
	/// Indexed by the fase value: 1 is the group stage and 5 means finished.
	/// </summary>
	public static string[] fase_names = new string[] {string.Empty, "Group stage","Quarter-finals","Semi-finals","Final","Finished"};
	
	/// <summary>
	/// Edited teams get their team and badge files copied with the tournament id appended; a
	/// missing source file makes copyFile throw.
	/// </summary>
	public void saveTeams(){
		
		
		//copy teams data
		copyFile(Application.persistentDataPath+"/countries.xml", Application.persistentDataPath+"/countries"+id+".xml");
		
		Team[] teams = XMLParser.loadTeams();
		
		foreach(Team t in teams){
			if(t.edited){
				//copy teams xml
				copyFile(Application.persistentDataPath+"/team_"+t.id, Application.persistentDataPath+"/team_"+t.id+"_"+id);
				
				//copy teams escut file
				copyFile(Application.persistentDataPath+"/escut_"+t.id, Application.persistentDataPath+"/escut_"+t.id+"_"+id);
				
			}
		}	
	}
	
	public static void copyFile(string origin, string dest){
		System.IO.File.WriteAllBytes (dest, System.IO.File.ReadAllBytes(origin));
	}
	
	/// <summary>
	/// Overwrites any earlier save with the same id.
	/// </summary>
	public void save(){
		System.IO.File.WriteAllText (Application.persistentDataPath+"/eurocup"+id+".xml", this.ToString());
	}
	
	public void delete(){
		File.Delete(Application.persistentDataPath+"/eurocup"+id+".xml");
	}
	
}
