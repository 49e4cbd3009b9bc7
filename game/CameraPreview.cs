/*
 * Plays the object's animation once it starts, then deactivates the object and its children when
 * input 0 shows a touch, a nonzero X or Y axis or the O button, or after 8 seconds.
 */
using UnityEngine;

public class CameraPreview : MonoBehaviour {
	
	float	 timeNow;
    // Use this for initialization
    void Start ()
    {
        transform.gameObject.SetActiveRecursively(true);
		GetComponent<Animation>().Play();
		// Real time since startup keeps the 8 s limit running even when Time.timeScale is 0.
		timeNow= Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update ()
    {
		if(Input.touchCount>0||CustomInputManager.GetAxis("X",0)!=0||CustomInputManager.GetAxis("Y",0)!=0||
			CustomInputManager.GetButton("O", 0))
		{
			transform.gameObject.SetActiveRecursively(false);	
			GetComponent<Animation>().Stop();
		}else if(Time.realtimeSinceStartup-timeNow>8)
		{
			transform.gameObject.SetActiveRecursively(false);
			GetComponent<Animation>().Stop();	
		}
    }
}
