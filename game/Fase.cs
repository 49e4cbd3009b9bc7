/*
 * One tournament phase, holding either groups or a flat knockout match list; ToString writes the
 * groups when present, otherwise the matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fase {
	
	public int id;
	public List<Grupo> grupos;
	public List<Partido> partidos;
	
	public Fase ()
	{
	}
	
	public string ToString(){
		string str = string.Empty;
		if(grupos != null){
			foreach(Grupo g in grupos){
				str += g.ToString() + "\n";
			}
		} else {
			foreach(Partido p in partidos){
				str += p.ToString() + "\n";
			}
		}
		
		return "<fase id=\""+ id +"\">\n" + str + "</fase>";
	}
	
}
