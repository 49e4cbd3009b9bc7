/*
 * Holds one team's row in a group table: points, goals, match record and quality. The average list
 * holds the ids of group rivals this team has beaten, which Grupo.SortTeams fills for head-to-head
 * tie-breaks. ToString writes the row as one XML element.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equipo {
	
	public int id;
	public int puntos;
	public int goles_favor;
	public int goles_contra;
	public int partidos_jugados;
	public int partidos_ganados;
	public int partidos_empatados;
	public int partidos_perdidos;
	public int calidad;
	public List<int> average;
	
	public Equipo ()
	{
	}
	
	
	public void addAverage(int id)
	{
		if(average == null){
			average = new List<int>();
		}
		
		average.Add(id);
	}
	
	/// <summary>
	/// Linear search; average must be filled first, as SortTeams does before it sorts.
	/// </summary>
	public bool winsAverage(int id){
		foreach(int idx in average){
			if(idx == id){
				return true;
			}
		}
		return false;
	}
	
	public string ToString(){
		return "<equipo id=\""+ id +"\" puntos=\""+puntos+"\" goles_favor=\"" + goles_favor + "\" goles_contra=\"" + goles_contra + "\" partidos_jugados=\"" + partidos_jugados + "\" partidos_ganados=\"" + partidos_ganados + "\" partidos_empatados=\"" + partidos_empatados + "\" partidos_perdidos=\"" + partidos_perdidos + "\" calidad=\"" + calidad + "\" />";
	}
	
}
