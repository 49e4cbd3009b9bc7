using System;
using UnityEngine;

/*
 * Esta clase se encarga de hacer que la camara siga la pelota.
 * */
public class Camera : MonoBehaviour {
	private Vector3 translationInit = new Vector3(0,0,0);
	//Vector que marca la diferencia entre la camara y la pelota en cada momento
	private Vector3 offset;
	//La camara del juego
	private GameObject camera;
	//La pelota del juego
	private GameObject[] ball;
	//auxiliar para calcular operaciones
	Vector3 movement, auxiliar;
	//velocidad anterior de la pelota
	private float lastSpeed;
	//velocidad actual de la pelota
	private float speed;
	//localizacion de la flechita del jugador.
	private GameObject arrow;
	
	private GameObject planeMask;
	
	private Vector3 translationMask = new Vector3(0,0,0);

	// Use this for initialization
	void Start ()
	{
		arrow=GameObject.Find("arrow1"); 
		camera=GameObject.Find("Main Camera");
		ball=new GameObject[1];
		
		ball[0]=GameObject.Find("CompleteBall");
		ListAllObjects();
		
		Debug.Log("====>>> Balls found: "+ ball.Length);
				
		// Both branches give the same offset. It is captured once here and stays fixed for the
		// match.
		if(GlobalData.cameraType==0)
		     offset=ball[0].transform.position-camera.transform.position;
		else
		{
			offset.x=ball[0].transform.position.x-camera.transform.position.x;
			offset.y=ball[0].transform.position.y-camera.transform.position.y;
			offset.z=ball[0].transform.position.z-camera.transform.position.z;	
		}
		     
		lastSpeed=0;
		
		planeMask=GameObject.Find("energyBarMask");
		translationInit=planeMask.transform.localPosition;
	}

	private void ListAllObjects()
	{
		UnityEngine.Object[] obs=GameObject.FindObjectsOfType(typeof(Transform));
		foreach(UnityEngine.Object o in obs)
		{
			// Debugging output.   
			if(o.name == "CompleteBall")
				Debug.Log("###" + o.name + " " + ((Transform)o).gameObject.tag);
		}
	}


	private Vector3 calculePlayerOffset()
	{
		auxiliar=ball[0].transform.position-arrow.transform.position;
		float distance=auxiliar.magnitude;

		// Returns zero when the ball is more than 100 away from the arrow, or too close to divide
		// by. Otherwise the result points opposite the arrow's facing and shrinks with distance:
		// distance 20 gives 2000/20 = 100 units.
		if(Math.Abs(distance)>100 || Math.Abs(distance)<0.001f)
		{
			auxiliar.x=0;
			auxiliar.z=0;
			auxiliar.y=0;
			return auxiliar;
		}
		auxiliar=(arrow.transform.forward.normalized)*(-2000)/distance;
		return auxiliar;
	}
	
	
	
	private void processForceBar()
	{
		translationMask=translationInit;
		// The bar rises 54/30 units per unit of force: force 30 gives 54, force 15 gives 27.
		translationMask.y+=GlobalData.forceBall*54/30;
		planeMask.transform.localPosition=translationMask;
	}

	// Update is called once per frame
	void Update () {
		//auxiliar es el resultado de la resta entre la posicion de la pelota y la de la camara
		movement=(ball[0].transform.position)-(camera.transform.position+offset);
		if(GlobalData.ONLINE_GAME==0)
			movement+=calculePlayerOffset();
			
		// The ball is inside a band near either goal line (|x|<72, 688<|z|<724), so the camera
		// follows the player arrow instead of the ball.
		if(ball[0].transform.position.x>-72 && ball[0].transform.position.x<72 && ball[0].transform.position.z>688 && ball[0].transform.position.z<724
			|| ball[0].transform.position.x>-72 && ball[0].transform.position.x<72 && ball[0].transform.position.z<-688 && ball[0].transform.position.z>-724)
		{
			movement=(arrow.transform.position)-(camera.transform.position+offset);
		}
		//Forzamos que movement sea 0 en el eje Y, para que la camara no baje o suba.
		//Tiene una velocidad y un movimiento independiente del framerate
		movement.y=0;
		speed=movement.magnitude;
		movement=movement.normalized;
		// Speed is blended 40% current, 60% previous frame to smooth the motion. Scaling by
		// deltaTime keeps it framerate independent. Example: speed 100 after 50 gives
		// 0.4*100+0.6*50 = 70 units per second.
		movement=Time.deltaTime*((speed*0.4f)+(lastSpeed*0.6f))*movement;
		lastSpeed=speed;
		// The bar follows the charged force on every frame, also when the camera stays put below.
		processForceBar();
		//Si el movimiento es muy pequeño, no dejamos que la camara se mueva. (ahorramos codigo y
		//evitamos que la camara se mueva por intentar alcanzar una posicion que practicamente tiene).
		if(movement.x<0.1f && movement.x>-0.1f && movement.z<0.1f && movement.z>-0.1f)
		   return;
		//Asignamos a movement la suma de la posicion de la camara + el movimiento que acabamos de calcular.	
		//Despues controlamos que la diferencia de distancia entre la camara y la pelota no sea mayor de 150
		//Este if es para el movimiento horizontal (eje x)
		movement=camera.transform.position+movement;
		// Keeps the camera within 150 units of its ball-relative target on x and z, so a fast ball
		// cannot leave it behind.
		if(movement.x>ball[0].transform.position.x-offset.x+150)
	      	movement.x=ball[0].transform.position.x-offset.x+150;
	  	if(movement.x<ball[0].transform.position.x-offset.x-150)
	      	movement.x=ball[0].transform.position.x-offset.x-150;
      	//Este if es para el movimiento horizontal (eje z)
      	if(movement.z>ball[0].transform.position.z-offset.z+150)
      		movement.z=ball[0].transform.position.z-offset.z+150;
      	if(movement.z<ball[0].transform.position.z-offset.z-150)
      		movement.z=ball[0].transform.position.z-offset.z-150;
      		
      	if(GlobalData.cameraType==0)
      	{		
      	   // We set limits to the camera positioned behind of the player
	      	if(movement.x>400)
	      		movement.x=400;
	      	if(movement.x<-400)
		      	movement.x=-400;
      	}
      	else
      	{		
      	  // we limit only positioned in lateral position
	      	if(movement.x>1000)
	      		movement.x=1000;
      	}

      	// The pitch limit on z is ±580, shifted by the offset so it applies to the ball-relative
      	// position.
      	if(movement.z>580-offset.z)
      		movement.z=580-offset.z;
      	if(movement.z<-580-offset.z)
      		movement.z=-580-offset.z;
		
		//La camara pasa a estar en la posicion de movement. Y con esto conseguimos que la camara siga a la pelota
		camera.transform.position=movement;
	}
}
