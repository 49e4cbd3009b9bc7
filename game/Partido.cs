/*
 * One match between two team ids, with goals, a played flag (1 once played) and the shootout
 * winner (1 or 2, naming the side). playRandomMatch simulates a result, and getGanador reads the
 * winner from goals or penalties.
 */
using UnityEngine;

public class Partido {
	
	public int id;
	public int equipo1;
	public int equipo2;
	public int goles1;
	public int goles2;
	public int jugado;
	public int ganador_penaltis;
	// One generator for every match: generators made in the same clock tick would share a seed.
	private static System.Random random = new System.Random();

	public Partido ()
	{
	}
	
	public string ToString(){
		return "<partido id=\""+ id +"\" equipo1=\""+equipo1+"\" equipo2=\"" + equipo2 + "\" goles1=\"" + goles1 + "\" goles2=\"" + goles2 + "\" jugado=\"" + jugado + "\" ganador_penaltis=\"" + ganador_penaltis + "\" />";
	}
	
	public void playRandomMatch(int level1, int level2){
		// Goals are uniform from 0 up to, but not including, twice the level plus one; level 2
		// gives 0 to 5.
		goles1 = random.Next((level1+1)*2);
		goles2 = random.Next((level2+1)*2);
		
		if(goles1 == goles2){
			// A draw gets a shootout winner of 1 or 2, so getGanador can always name a side.
			ganador_penaltis = random.Next(2)+1;
		}
		
		
		jugado = 1;		
		
	}
	
	public int getGanador(){
		if(goles1 > goles2){
			return equipo1;
		} else if (goles2 > goles1){
			return equipo2;
		} else {
			// Any ganador_penaltis other than 1, including 0, gives equipo2.
			if(ganador_penaltis == 1){
				return equipo1;
			} else {
				return equipo2;
			}
		}
	}
	
}
