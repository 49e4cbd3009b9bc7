/*
 * Starts a looping pose on the legacy Animation component, preferring the "selectionScreen01" clip
 * when it exists and otherwise falling back to "idle". Every frame it also moves an optional ball
 * object onto the position and rotation of ballRoot.
 */
using UnityEngine;

public class AnimationControllerSimple : MonoBehaviour
{		
	public Transform ballRoot;
	public GameObject ball;

	void Start()
	{
	  GetComponent<Animation>().wrapMode = WrapMode.Once;
	  if(GetComponent<Animation>()["selectionScreen01"] != null)
	  {
	    GetComponent<Animation>()["selectionScreen01"].wrapMode = WrapMode.Loop;
	    GetComponent<Animation>()["selectionScreen01"].layer=-1;
      GetComponent<Animation>().CrossFade("selectionScreen01");
	  }else
	  {
	    GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
	    GetComponent<Animation>()["idle"].layer=-1;
      GetComponent<Animation>().CrossFade("idle");
    }
	}
	
	public  void Update()
	{
		// With no ball assigned nothing is moved; when ball is set, ballRoot must be set too.
		if(ball!=null)
		{
			ball.transform.position=ballRoot.position;
			ball.transform.rotation=ballRoot.rotation;
		}
	}
}
