/*
 * Drives a legacy Animation component for a player, goalkeeper or referee from integer state ids.
 * It crossfades to looping base clips and queues one-shot action clips over them. Start must run
 * first: it sets wrap modes and layers, plays "idle" and finds the AudioController that setState
 * and setStateKeeper use for kick, tackle and fall sounds. Each of the three setState methods
 * skips a repeat of the current id and stores the new id in the shared actualAnimation field, and
 * the three id tables reuse the same numbers. Update freezes and resumes all clips whenever
 * GlobalData.pauseState changes.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    //States for Players
	private const int STOPPED=0;
	private const int RUNNING=1;
	private const int JUMPING=2;
	private const int SHOOTING=3;
	private const int TACKLE=4;
	private const int CELEBRATION=5;
	private const int ONFLOOR=6;
	private const int BAND=7;
	private const int WAIT_BAND=8;
	private const int STOPPED_WITH_BALL=9;
	private const int RUNNING_WITH_BALL=10;
	
	//States for Keeper
	private const int KEEPER_STOPPED=0;           
	private const int KEEPER_STOPPED_WITH_BALL=1; 
	private const int KEEPER_RUNNING=2;            
	private const int KEEPER_RUNNING_WITH_BALL=3;  
	private const int KEEPER_JUMPING=4;            
	private const int KEEPER_JUMPING_RIGHT=5;
	private const int KEEPER_JUMPING_LEFT=6;      
	private const int KEEPER_SHOOTING=7;           
	private const int KEEPER_TACKLE=8;             
	private const int KEEPER_ONFLOOR=9;            
	private const int KEEPER_LATERAL_MOVEMENT=10;  
	private const int KEEPER_CELEBRATION=11;       
	private const int KEEPER_SORROW=12;            

	//States for Referee
	private const int REFEREE_STOPPED=0;
	private const int REFEREE_RUNNING=1;
	private const int REFEREE_RED_CARD=2;    
	private const int REFEREE_YELLOW_CARD=3; 
	private const int REFEREE_OFFSIDE=4;     
	private const int REFEREE_FAULT=5;       

	/// <summary>
	/// Last id applied by any of the three setState methods; each compares the incoming id with it
	/// to skip repeats, and the SHOOTING case in setState reads it to pick the running or the
	/// standing shot.
	/// </summary>
	private int actualAnimation;
	private Vector3 pos;
	/// <summary>
	/// Written only by setState, just before actualAnimation takes the new id.
	/// </summary>
	private int previousAnimation;
	
	public Transform ballRoot;
	public GameObject ball;
	private AudioController audioController;
	
	void Start()
	{
	  audioController=GameObject.Find("AudioController").GetComponent<AudioController>();
	  // Clips not switched to Loop below keep WrapMode.Once, so action clips such as "tackle",
	  // "save" or "fall" play a single time and stop.
	  GetComponent<Animation>().wrapMode = WrapMode.Once;
	  
	  GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["run"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["celebration"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["deception"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["scorerCelebration"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["gkIdle"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["gkIdleBall"].wrapMode = WrapMode.Loop;
	  GetComponent<Animation>()["gkRunBall"].wrapMode = WrapMode.Loop;
	  
	  // Layer -1 puts the looping base clips under the default layer 0 of the action clips, so a
	  // queued action overrides the base pose while it runs.
	  GetComponent<Animation>()["idle"].layer=-1;
	  GetComponent<Animation>()["run"].layer=-1;
	  GetComponent<Animation>()["celebration"].layer=-1;
	  GetComponent<Animation>()["deception"].layer=-1;
	  GetComponent<Animation>()["scorerCelebration"].layer=-1;
	  GetComponent<Animation>()["gkIdle"].layer=-1;
	  GetComponent<Animation>()["gkIdleBall"].layer=-1;
	  GetComponent<Animation>()["gkRunBall"].layer=-1;
	  
	  GetComponent<Animation>().Play("idle");
	  
	  // Starts with no state (-1) while "idle" is playing, so the first request of any id is
	  // applied.
	  actualAnimation = -1;
	  previousAnimation = RUNNING;
	  pos = transform.position;
	}
	
	public void setStateReferee(int id)
	{
		// Returning early on a repeated id lets callers send the same state every frame without
		// restarting the crossfade.
		if (id == actualAnimation) {
			return;
		}
		switch (id) {
			case REFEREE_STOPPED:
			  GetComponent<Animation>().Stop();
  			  GetComponent<Animation>().CrossFade("idle");
		    break;
			case REFEREE_RUNNING:
			  GetComponent<Animation>().Stop();
			  GetComponent<Animation>().CrossFade("run");
		    break;
		    case REFEREE_RED_CARD:
			case REFEREE_YELLOW_CARD:
			  // Both card colours reset to idle, then queue the same "card" clip to start at once
			  // with a 0.3 s fade.
			  GetComponent<Animation>().Stop();
			  GetComponent<Animation>().CrossFade("idle");
			  GetComponent<Animation>().CrossFadeQueued("card",0.3f,QueueMode.PlayNow);
		    break;
		    case REFEREE_OFFSIDE:
			  // Offside and fault skip Stop, so the gesture blends over whatever clip is already
			  // playing.
			  GetComponent<Animation>().CrossFadeQueued("offside",0.3f,QueueMode.PlayNow);
		    break;
		    case REFEREE_FAULT:
			  GetComponent<Animation>().CrossFadeQueued("whistle",0.3f,QueueMode.PlayNow);
		    break;
		}
		actualAnimation = id;
		
	}

	public void setStateKeeper(int id)
	{
		if (id == actualAnimation) {
			return;
		}

		switch (id) {
		case KEEPER_STOPPED:
			// After a sideways dive the Stop is skipped, so the dive clip fades out through the
			// crossfade instead of being cut; the same check guards the running and with-ball
			// cases.
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT )
	  		    GetComponent<Animation>().Stop();
  			GetComponent<Animation>().CrossFade("gkIdle");
			break;
		case KEEPER_STOPPED_WITH_BALL:
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT )
				GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("gkIdleBall");
			break;
		case KEEPER_JUMPING:
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("gkIdle");
			// QueueMode.PlayNow starts the save at once, fading in over 0.3 s on top of the gkIdle
			// just requested.
			GetComponent<Animation>().CrossFadeQueued("save",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_RIGHT:
			GetComponent<Animation>().Stop();

			GetComponent<Animation>().CrossFade("gkIdle");
			GetComponent<Animation>().CrossFadeQueued("saveRight",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_JUMPING_LEFT:
			
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("gkIdle");
			GetComponent<Animation>().CrossFadeQueued("saveLeft",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_RUNNING:
			if(actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT )
				GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("run");
			break;
		case KEEPER_RUNNING_WITH_BALL:
			if( actualAnimation != KEEPER_JUMPING_RIGHT && actualAnimation != KEEPER_JUMPING_LEFT )
				GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("gkRunBall");
			break;
		case KEEPER_SHOOTING:
			GetComponent<Animation>().Stop();
		    audioController.playAnimation (AudioController.KICK);
			GetComponent<Animation>().CrossFade("gkIdle");
			GetComponent<Animation>().CrossFadeQueued("gkIdleKick",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_TACKLE:
			// Tackle and fall do not stop the current clip; they blend in over it.
			GetComponent<Animation>().CrossFadeQueued("tackle",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_ONFLOOR:
			GetComponent<Animation>().CrossFadeQueued("fall",0.3f,QueueMode.PlayNow);
			break;
		case KEEPER_CELEBRATION:
			// Random.value is scaled to 0..100 and truncated; an even result picks "celebration"
			// and an odd one "scorerCelebration", e.g. 0.37 gives 37, which picks
			// "scorerCelebration".
			if((int)(Random.value*100)%2==0)
				GetComponent<Animation>().CrossFade("celebration");
			else
				GetComponent<Animation>().CrossFade("scorerCelebration");		
			break;
		case KEEPER_SORROW:
			GetComponent<Animation>().CrossFade("deception");
			break;
		}
		actualAnimation = id;
	}
	
	/// <summary>
	/// Last pause state acted on, so the speed loops below run once per change of
	/// GlobalData.pauseState rather than every frame.
	/// </summary>
	private bool privatePauseState=false;
	void Update()
	{
		if(GlobalData.pauseState && !privatePauseState)
		{
			// Speed 0 holds every AnimationState at its current time; setting 1 again resumes from
			// the same point.
			foreach (AnimationState state in GetComponent<Animation>())
			{
			  state.speed=0;
			}
			privatePauseState=true;
		}else if(privatePauseState && !GlobalData.pauseState)
		{
			foreach (AnimationState state in GetComponent<Animation>())
			{
			  state.speed=1;
			}
			privatePauseState=false;
		}
	}
	
	public void setState(int id)
	{
		if (id == actualAnimation) {
			return;
		}
		switch (id) {
		case WAIT_BAND:
			// Unlike the throw-in itself, the wait pose crossfades without Stop, so it blends out
			// of the previous clip.
			GetComponent<Animation>().CrossFade("throwInIdle");

			break;
		case BAND:
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("idle");
			GetComponent<Animation>().CrossFadeQueued("fastthrowIn",0.3f,QueueMode.PlayNow);
			break;
		case STOPPED:
		case STOPPED_WITH_BALL:
			// The with-ball variants reuse the plain idle and run clips.
			GetComponent<Animation>().CrossFade("idle");
			break;
		case RUNNING:
		case RUNNING_WITH_BALL:
			GetComponent<Animation>().CrossFade("run");
			break;
		case JUMPING:
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("idle");
			GetComponent<Animation>().CrossFadeQueued("headShot",0.3f,QueueMode.PlayNow);
			break;
		case SHOOTING:
			audioController.playAnimation (AudioController.KICK);
			GetComponent<Animation>().Stop();
			// actualAnimation still holds the outgoing id here, so a shot from RUNNING or
			// RUNNING_WITH_BALL queues "runshot" over "run", and any other earlier state queues
			// "idleshot" over "idle".
			if(actualAnimation==RUNNING || actualAnimation==RUNNING_WITH_BALL){
				GetComponent<Animation>().CrossFade("run");
				GetComponent<Animation>().CrossFadeQueued("runshot",0.3f,QueueMode.PlayNow);
			}else{
				GetComponent<Animation>().CrossFade("idle");
				GetComponent<Animation>().CrossFadeQueued("idleshot",0.3f,QueueMode.PlayNow);
			}
			break;
		case TACKLE:
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("idle");
			GetComponent<Animation>().CrossFadeQueued("tackle",0.3f,QueueMode.PlayNow);
			audioController.playAnimation (AudioController.TACKLE);
			break;
		case CELEBRATION:
			if((int)(Random.value*100)%2==0)
				GetComponent<Animation>().CrossFade("celebration");
			else
				GetComponent<Animation>().CrossFade("scorerCelebration");
			break;
		case ONFLOOR:
			audioController.playAnimation (AudioController.FALL);
			GetComponent<Animation>().Stop();
			GetComponent<Animation>().CrossFade("idle");

			GetComponent<Animation>().CrossFadeQueued("fall",0.3f,QueueMode.PlayNow);
			break;
		}
		// Only this method updates previousAnimation; setStateKeeper and setStateReferee leave it
		// as it was.
		previousAnimation = actualAnimation;
		actualAnimation = id;
	}

}
