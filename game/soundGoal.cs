/*
 * Plays this object's AudioSource when the ball enters its trigger, unless it is already playing.
 */
using UnityEngine;

public class soundGoal : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if (other.name.Equals("ball") && !GetComponent<AudioSource>().isPlaying)
		{
			print ("audio name: " + GetComponent<AudioSource>().name);
			GetComponent<AudioSource>().Play();	
		}
	}
}
