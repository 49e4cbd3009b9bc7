/*
 * One group of the group stage: the teams' standings and the matchdays. procesarResultadoPartido
 * adds one match to both teams' rows. SortTeams rebuilds head-to-head wins from played matches and
 * then orders the table, so index 0 is the leader.
 */
using UnityEngine;
using System.Collections.Generic;

public class Grupo {
	
	public int id;
	public List<Equipo> equipos;
	public List<Jornada> jornadas;
	
	public Grupo ()
	{
	}
	
	/// <summary>
	/// idequipos is indexed by the old id, so every team and fixture id must be a valid index into
	/// it.
	/// </summary>
	public void setNewOrder(int[] idequipos){
		foreach(Equipo eq  in equipos){
			eq.id = idequipos[eq.id];	
		}
		
		foreach(Jornada j in jornadas){
			j.setNewOrder(idequipos);
		}
	}
	
	/// <summary>
	/// A win gives 3 points and a draw 1 each. Both team ids must belong to this group, because
	/// dameEquipo returns null for an unknown id.
	/// </summary>
	public void procesarResultadoPartido(Partido p){
		Equipo e1 = dameEquipo(p.equipo1);
		Equipo e2 = dameEquipo(p.equipo2);
		
		if(p.goles1 > p.goles2){
			e1.partidos_ganados++;
			e2.partidos_perdidos++;
			e1.puntos += 3;
			
		} else if (p.goles1 == p.goles2){
			e1.partidos_empatados++;
			e2.partidos_empatados++;
			
			e1.puntos ++;
			e2.puntos ++;
			
		} else if (p.goles1 < p.goles2){
			e2.partidos_ganados++;
			e1.partidos_perdidos++;
			e2.puntos += 3;
		}
		
		e1.goles_favor += p.goles1;
		e2.goles_favor += p.goles2;
		e1.goles_contra += p.goles2;
		e2.goles_contra += p.goles1;
		
		e1.partidos_jugados++;
		e2.partidos_jugados++;
		
	}
	
	private Equipo dameEquipo(int id){
		foreach(Equipo eq  in equipos){
			if(eq.id == id){
				return eq;
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Orders best first by points, then head-to-head win, goal difference and goals scored.
	/// Example: two teams on 4 points where x beat y gives -1, so x ranks above y even with a worse
	/// goal difference.
	/// </summary>
	private static int CompareEquipos(Equipo x, Equipo y)
	{
	    if(x.id == y.id){
			return 0;
		}
		
		if(x.puntos > y.puntos){
			return -1;
		} else if(x.puntos < y.puntos){
			return 1;
		}
		
		if(x.winsAverage(y.id)){
			return -1;
		}
		if(y.winsAverage(x.id)){
			return 1;
		}
		
		int dif1 = x.goles_favor - x.goles_contra;
		int dif2 = y.goles_favor - y.goles_contra;
		if(dif1  > dif2){
			return -1;
		} else if(dif1 < dif2){
			return 1;
		}

		
		if(x.goles_favor > y.goles_favor){
			return -1; 
		} else if(x.goles_favor < y.goles_favor){
			return 1; 
		}
		
		
		return 0;
	}
	
	
	public void SortTeams(){
		
		// Head-to-head lists are rebuilt from scratch, so only matches with jugado 1 count.
		foreach(Equipo eq in equipos){
			eq.average = new List<int>();
			foreach(Jornada j  in jornadas){
				foreach(Partido p in j.partidos){
					if(p.jugado == 1){
							if(p.equipo1 == eq.id){
								if(p.goles1 > p.goles2){
									eq.addAverage(p.equipo2);
								}
							} else if(p.equipo2 == eq.id){
								if(p.goles2 > p.goles1){
									eq.addAverage(p.equipo1);
								}
							}
					}
					
				}
			}
		}
		
				
		// List.Sort is not stable, so teams tied on every key may swap places.
		equipos.Sort(CompareEquipos);
	}
	
	public string ToString(){
		string str = string.Empty;
		
		str += "<equipos>\n";
		foreach(Equipo eq  in equipos){
			str += eq.ToString() + "\n";
		}
		str += "</equipos>\n";
		
		str += "<jornadas>\n";
		foreach(Jornada j  in jornadas){
			str += j.ToString() + "\n";
		}
		str += "</jornadas>\n";
		
		return "<grupo id=\""+ id +"\">\n" + str + "</grupo>";
	}
}
