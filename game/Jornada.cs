/*
 * One matchday: a list of matches written as XML, whose team ids setNewOrder remaps through a
 * permutation indexed by the old id.
 */
using UnityEngine;
using System.Collections.Generic;

public class Jornada {
	
	public int id;
	public List<Partido> partidos;
	
	public Jornada ()
	{
	}
	
	public string ToString(){
		string str = string.Empty;
		
		foreach(Partido p in partidos){
			str += p.ToString() + "\n";
		}
		
		return "<jornada id=\""+ id +"\">\n" + str + "</jornada>";
		
	}
	
	public void setNewOrder(int[] idequipos){
		
		foreach(Partido p in partidos){
			p.equipo1 = idequipos[p.equipo1];	
			p.equipo2 = idequipos[p.equipo2];	
		}
		
	}
	

	
}
