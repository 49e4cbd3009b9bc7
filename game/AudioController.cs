/*
 * Plays the match's sound effects. Other code passes an event or collision constant to
 * playAnimation or playCollision, which picks one of the AudioSource fields assigned in the
 * inspector. Kicks, falls and tackles rotate through their variants: a per-category index picks
 * the clip and is re-rolled at random after each play. Whistles, goal and crowd sounds each map to
 * a single source.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	/// <summary>
	/// Index of the tackle clip for the next TACKLE event; it starts at 0, so the first tackle
	/// plays tackle1.
	/// </summary>
	private int tackleIteration;
	//sounds of tackle -> sliding, tired of an human force
	public AudioSource tackle1;
	public AudioSource tackle2;
	public AudioSource tackle3;
	public AudioSource tackle4;
	public AudioSource tackle5;
	
	private int kickIteration;
	//sounds of kicks -> when the ball is kicked, longer kick
	public AudioSource kick1;
	public AudioSource kick2;
	public AudioSource kick3;
	//whistles of the referee (sound for indican possession, also when kick ball for example)
	public AudioSource whistle;	
	public AudioSource whistleX2; //long whistle
	public AudioSource whistleX3; //long whistle
	
	private int fallIteration;
	//when a player touch the human body on the floor, 6 sounds on the iteration
	public AudioSource fall1;
	public AudioSource fall2;
	public AudioSource fall3;
	public AudioSource fall4;
	public AudioSource fall5;
	public AudioSource fall6;
	
	//list audio events
	public const int KICK = 0;
	public const int WHISTLE = 1;
	public const int FALL = 2;
	public const int TACKLE = 3;		
	public const int WHISTLE2 = 4;
	public const int WHISTLE3 = 5;
	
	/// <summary>
	/// These collision codes reuse 0 to 4 but belong to playCollision; passed to playAnimation, the
	/// same numbers mean kicks, whistles and so on.
	/// </summary>
	public const int COLLISION_BARS = 0;
	public const int COLLISION_HUMAN = 1;
	public const int COLLISION_NET = 2;
	public const int COLLISION_WALL = 3;
	public const int COLLISION_FLOOR = 4;
	//General sounds
	public AudioSource collisionBars;
	public AudioSource collisionValla;
	public AudioSource collisionHumans;
	public AudioSource collisionNet;
	public AudioSource collisionFloor;
	
	/// <summary>
	/// These continue the playAnimation event codes after WHISTLE3.
	/// </summary>
	public const int GOAL = 6;
	public const int BUUUH = 7;
	public AudioSource goal;
	public AudioSource buuh;
	
	public void playCollision(int collisionSound)
	{
		// Loudness scales with ball speed and is capped at 1: for example, a ballVelocity of 500
		// gives 0.5, and 1500 gives 1.
		float volumeValue = GlobalData.ballVelocity/1000;
		if (volumeValue > 1.0f)
			volumeValue = 1.0f;

		switch(collisionSound)
		{
		case COLLISION_BARS:
			collisionBars.GetComponent<AudioSource>().volume = volumeValue;
			collisionBars.GetComponent<AudioSource>().Play();
			break;
		case COLLISION_HUMAN:
			collisionHumans.GetComponent<AudioSource>().volume = volumeValue;
			collisionHumans.GetComponent<AudioSource>().Play();
			break;
		case COLLISION_NET:
			collisionNet.GetComponent<AudioSource>().volume = volumeValue;
			collisionNet.GetComponent<AudioSource>().Play();
			break;
		case COLLISION_WALL:
			collisionValla.GetComponent<AudioSource>().volume = volumeValue;
			collisionValla.GetComponent<AudioSource>().Play();
			break;
		case COLLISION_FLOOR:
			// Floor hits play at half the scaled volume, so a ballVelocity of 500 gives 0.25.
			collisionFloor.GetComponent<AudioSource>().volume = volumeValue/2;
			collisionFloor.GetComponent<AudioSource>().Play();
			break;
		}
	}
	
	public void playAnimation(int sound)
	{
		// A code with no case here plays nothing.
		switch(sound)	
		{
		case KICK:
			if (kickIteration == 0)
			{
				kick1.GetComponent<AudioSource>().Play();
			}
			else if (kickIteration == 1)
			{
				kick2.GetComponent<AudioSource>().Play();
			}
			else
			{
				kick3.GetComponent<AudioSource>().Play();
			}
			// This chooses the clip for the next kick, not this one. Random.value lies in 0..1, so
			// the product is 0..1000 and the remainder 0..2; for example, 0.4567 gives 456, and
			// 456 % 3 = 0 selects kick1 next time.
			kickIteration = (int)(Random.value*1000)%3;
			break;
		case WHISTLE:		
			//do not repeat
			if (!whistle.GetComponent<AudioSource>().isPlaying)
			{
				whistle.GetComponent<AudioSource>().Play();
			}
			break;
		case FALL:
			if (fallIteration == 0)
			{
				fall1.GetComponent<AudioSource>().Play();
			}
			else if (fallIteration == 1)
			{
				fall2.GetComponent<AudioSource>().Play();
			}
			else if (fallIteration == 2)
			{
				fall3.GetComponent<AudioSource>().Play();
			}
			else if (fallIteration == 3)
			{
				fall4.GetComponent<AudioSource>().Play();
			}
			else if (fallIteration == 4)
			{
				fall5.GetComponent<AudioSource>().Play();
			}
			else
			{
				fall6.GetComponent<AudioSource>().Play();
			}
			// Same scheme with six variants, giving a remainder of 0..5.
			fallIteration =(int)(Random.value*1000)%6;
			break;
		case TACKLE:
			if (tackleIteration == 0)
			{
				tackle1.GetComponent<AudioSource>().Play();
			}
			else if (tackleIteration == 1)
			{
				tackle2.GetComponent<AudioSource>().Play();
			}
			else if (tackleIteration == 2)
			{
				tackle3.GetComponent<AudioSource>().Play();
			}
			else if (tackleIteration == 3)
			{
				tackle4.GetComponent<AudioSource>().Play();
			}
			else
			{
				tackle5.GetComponent<AudioSource>().Play();
			}
			tackleIteration=(int)(Random.value*1000)%5;
			break;
		case WHISTLE2:		
			//do not repeat
			
			if (!whistleX2.GetComponent<AudioSource>().isPlaying)
			{
				whistleX2.GetComponent<AudioSource>().Play();
			}
			break;
		// Unlike the other whistles, this one restarts the clip even if it is already playing.
		case WHISTLE3:
			print ("whistle 3!!");
			whistleX3.GetComponent<AudioSource>().Play();
			break;
		case GOAL:
			goal.GetComponent<AudioSource>().Play();
			break;
		case BUUUH:
			buuh.GetComponent<AudioSource>().Stop();
			buuh.GetComponent<AudioSource>().Play();
			break;
		}
	}
}
