/*
 * Draws the penalty shoot-out scoreboard and the pause menu with Unity's immediate-mode GUI. Start
 * loads the textures and computes most rectangles once from the screen size. Update opens the
 * pause menu from keys, and OnGUI redraws the board on every GUI event; while
 * GlobalData.pauseState is set, it also draws the overlay with Resume and Exit buttons. The static
 * pauseTime acts as a one-second guard shared between pausing and resuming, so a single press
 * cannot both open and close the menu.
 */
using UnityEngine;

public class guiPenalty : MonoBehaviour
{
	private Texture2D gris;
	private Texture2D roig;
	private Texture2D verd;
	private Texture2D rectangle;
	private Texture2D flagV;
	private Texture2D flagL;
	private Rect rectMarcador;
	private Rect rectVisitor;
	private Rect rectLocal;
	private Rect rectBanderaVisitor;
	private Rect rectBanderaLocal;
	private Rect rectLocalResult;
	private Rect rectVisitorResult;
	private Rect[] rectBotoL = new Rect[5];
	private Rect[] rectBotoV = new Rect[5];
	private GUIStyle redStyle;
	private GUIStyle greenStyle;
	private GUIStyle greyStyle;
	private GUIStyle marcadorStyle;
	private GUIStyle flagVisitorStyle;
	private GUIStyle flagLocalStyle;
	
	private string localGoals;
	private string visitorGoals;

	//pause
	private Texture2D pauseTexture;
	private Texture2D pausePastillaTexture;
	private Texture2D pausePastillaPlay;
	private Texture2D pausePastillaExit;
	private GUIStyle pauseStyle;
	private GUIStyle pastillaPauseStyle;
	private GUIStyle backgroundPause;
	/// <summary>
	/// Width-to-height ratio of the pause pill texture, about 3.58, used to size the pill from the
	/// screen height.
	/// </summary>
	private static float proporcioPastilla = 690.0f/193.0f;
	private Rect pausePastillaRect;
	private Rect pausePastillaPlayRect; //resume
	private Rect pausePastillaExitRect;
	private Rect continuePastillaPlayRect;

	
	private Texture2D logoStriker;
	private Rect logoRect;
	private GUIStyle logoStyle;
	
	/// <summary>
	/// Time of the last pause or resume toggle; being static, it is shared by all instances and
	/// kept across scene loads.
	/// </summary>
	public static float pauseTime;
	/// <summary>
	/// 0 highlights Resume and 1 highlights Exit.
	/// </summary>
	private int pause_button_selected;
	/// <summary>
	/// Time of the last left/right move in the pause menu, which limits selection changes to one
	/// per second.
	/// </summary>
	private float last_time_move;

	private bool is_console;
	
	string team1_name = "";
	string team2_name = "";

	/// <summary>
	/// Opens the pause menu with Resume selected whenever the application is paused.
	/// </summary>
	void OnApplicationPause()
	{		
		GlobalData.pauseState = true;
		pause_button_selected = 0;
	}
	
	// Use this for initialization
	void Start ()
	{
		is_console = false;
		if (GlobalData.isOUYA || mobileIntegration.isAmazonConsole()){
			is_console = true;
		}
		
		// Chinese names are shown in full; other locales show only the first three characters,
		// which requires each localized team name to have at least three.
		if (LocaleManager.name == "cn"){
			team1_name = LocaleManager.getLiteral(GlobalData.team1.name);
			team2_name = LocaleManager.getLiteral(GlobalData.team2.name);			
		} else {
			team1_name = LocaleManager.getLiteral(GlobalData.team1.name).Substring(0,3);
			team2_name = LocaleManager.getLiteral(GlobalData.team2.name).Substring(0,3);
		}
        // On OUYA, the logo and scoreboard are pushed 3% of screen height away from the screen
        // edges.
        float marginOUYA = 0.0f;
        if (GlobalData.isOUYA)
            marginOUYA = Screen.height * 0.03f;

		MyUnitySingleton.pauseMusic();
		GlobalData.pauseState = false;
		//logo
		logoStriker = (Texture2D)Resources.Load ("newGUI/logo_striker_soccer",typeof(Texture2D));
		// The logo sits near the top-left corner, 15% of screen width wide, with its height kept
		// to the texture's aspect ratio.
		logoRect = new Rect(Screen.width*0.01f + marginOUYA, Screen.width*0.01f + marginOUYA, Screen.width * 0.15f, Screen.width * 0.15f * logoStriker.height/logoStriker.width);
		logoStyle = new GUIStyle();
		logoStyle.normal.background = logoStriker;
				
		gris = (Texture2D)Resources.Load ("strikerGui/penalti/penal_notirat",typeof(Texture2D));
		roig = (Texture2D)Resources.Load ("strikerGui/penalti/penal_fallat",typeof(Texture2D));
		verd = (Texture2D)Resources.Load ("strikerGui/penalti/penal_ficat",typeof(Texture2D));
		rectangle = (Texture2D)Resources.Load ("strikerGui/penalti/marcador_penaltys",typeof(Texture2D));
		flagL = GlobalData.team1.getEscut();
		flagV = GlobalData.team2.getEscut();
		
		// The scoreboard is 3/7 of screen width, centred horizontally, with its height taken from
		// the texture's aspect ratio. Its bottom sits half a board height above the screen bottom,
		// raised further by the OUYA margin; for example, on a 1400-wide screen it is 600 wide and
		// starts at x = 400.
		rectMarcador = new Rect (Screen.width/2-0.5f*Screen.width*3f/7f, Screen.height-1.5f*(Screen.width*3f/7f*rectangle.height/rectangle.width) - marginOUYA, Screen.width*3f/7f, Screen.width*3f/7f*rectangle.height/rectangle.width);
		for (int i = 0; i < 5; i++) {
			// Offsets are expressed in a 413-by-730 grid over the board and scaled to its actual
			// size. Each team has five square slots whose side is 220/730 of the board height,
			// spaced 28 units apart, with local slots starting at 45 and visitor slots at 228; for
			// example, local slot 2 starts at (45 + 56) / 413 ≈ 0.245 of the board width.
			rectBotoL[i] = new Rect(rectMarcador.xMin+(45+i*28)/413f*rectMarcador.width, rectMarcador.yMin+ 60f/730f*rectMarcador.height, 220f/730f*rectMarcador.height,220f/730f*rectMarcador.height);
			rectBotoV[i] = new Rect(rectMarcador.xMin+(228+i*28)/413f*rectMarcador.width, rectMarcador.yMin+ 60f/730f*rectMarcador.height, 220f/730f*rectMarcador.height,220f/730f*rectMarcador.height);
		}
		
		rectVisitor = new Rect (rectMarcador.xMin + 281f/413f*rectMarcador.width, rectMarcador.yMin+400f/730f*rectMarcador.height,150f/413f*rectMarcador.width,280f/730f*rectMarcador.height);
		rectLocal = new Rect (rectMarcador.xMin - 17f/413f*rectMarcador.width, rectMarcador.yMin+400f/730f*rectMarcador.height,150f/413f*rectMarcador.width,280f/730f*rectMarcador.height);
		rectVisitorResult = new Rect (rectMarcador.xMin+ 216/413f*rectMarcador.width, rectMarcador.yMin+440/730f*rectMarcador.height, 28/413f*rectMarcador.width, 200/730f*rectMarcador.height);
		rectLocalResult = new Rect (rectMarcador.xMin+ 162/413f*rectMarcador.width, rectMarcador.yMin+440/730f*rectMarcador.height, 28/413f*rectMarcador.width, 200/730f*rectMarcador.height);
				
		rectBanderaVisitor = new Rect (rectMarcador.xMin + 290f/413f*rectMarcador.width, rectMarcador.yMin+380f/730f*rectMarcador.height,33f/413f*rectMarcador.width,33f/413f*rectMarcador.width);
		rectBanderaLocal = new Rect (rectMarcador.xMin+87f/413f*rectMarcador.width, rectMarcador.yMin+380f/730f*rectMarcador.height,33f/413f*rectMarcador.width,33f/413f*rectMarcador.width);
	
		marcadorStyle = new GUIStyle();
		marcadorStyle.normal.background = rectangle;
		redStyle = new GUIStyle();
		redStyle.normal.background = roig;
		greenStyle = new GUIStyle();
		greenStyle.normal.background = verd;
		greyStyle = new GUIStyle();
		greyStyle.normal.background = gris;
		flagVisitorStyle = new GUIStyle();
		flagVisitorStyle.normal.background = flagV;
		flagLocalStyle = new GUIStyle();
		flagLocalStyle.normal.background = flagL;
		
		
		pauseTexture = (Texture2D)Resources.Load ("strikerGui/strikerHUD/boto_pause",typeof(Texture2D));
		pauseStyle = new GUIStyle();
		pauseStyle.normal.background = pauseTexture;
		pauseStyle.font = (Font)Resources.Load ("newGUI/fontDinamic");
		pauseStyle.alignment = TextAnchor.LowerCenter;
		pauseStyle.fontSize = (int)(Screen.width * 0.035f);
		backgroundPause = new GUIStyle();
		backgroundPause.normal.background = (Texture2D)Resources.Load ("newGUI/blackBackGround",typeof(Texture2D));
		pausePastillaTexture = (Texture2D)Resources.Load ("newGUI/pastilla_presentacio_partit",typeof(Texture2D));
		pastillaPauseStyle = new GUIStyle();
		pastillaPauseStyle.normal.background = pausePastillaTexture;		
		// The pause pill is 40% of screen height tall and centred on screen; Resume and Exit are
		// squares 0.2 screen heights wide, placed symmetrically left and right of centre.
		pausePastillaRect = new Rect (Screen.width/2f - 0.2f*Screen.height * proporcioPastilla, Screen.height/2f - 0.2f*Screen.height, Screen.height * 0.4f * proporcioPastilla, Screen.height * 0.4f);
		pausePastillaPlay = (Texture2D)Resources.Load ("newGUI/boto_play",typeof(Texture2D));
		pausePastillaPlayRect = new Rect (Screen.width/2f - 0.3f*Screen.height, Screen.height/2f - 0.1f*Screen.height, Screen.height * 0.2f, Screen.height * 0.2f);
		pausePastillaExit = (Texture2D)Resources.Load ("newGUI/boto_exit",typeof(Texture2D));
		pausePastillaExitRect = new Rect (Screen.width/2f + 0.1f*Screen.height, Screen.height/2f - 0.1f*Screen.height, Screen.height * 0.2f, Screen.height * 0.2f);		
		continuePastillaPlayRect = new Rect (Screen.width/2f - 0.1f*Screen.height, Screen.height/2f - 0.1f*Screen.height, Screen.height * 0.2f, Screen.height * 0.2f);
		
	}
	
	void Update()
	{
		
		if (!GlobalData.pauseState){
			//escape or pause
			if (Input.GetKey(KeyCode.Escape) || 
			    Input.GetKey(KeyCode.Menu) || 
			    navigateStart())
			{
				// Pause requests within one second of the last toggle are ignored, so a held or
				// repeated key does not reopen the menu just after resuming.
				if (Time.time - pauseTime > 1)
				{
					pauseTime = Time.time;
					GlobalData.pauseState = true;
				}
			}			
		}
	}
	//pause
	
	void OnGUI()
	{
		GUI.Label(logoRect, string.Empty,logoStyle);
		GUI.Label (rectMarcador, string.Empty, marcadorStyle);
		GUI.Label (rectBanderaVisitor, string.Empty, flagVisitorStyle);
		GUI.Label (rectBanderaLocal, string.Empty, flagLocalStyle);
		for (int i = 0; i<5; i++) {
			// A result of 0 draws grey, 1 draws green and any other value draws red; team0 fills
			// the local row and team1 the visitor row.
			if (GlobalData.team0PenaltyResult[i] == 0) {
				GUI.Label (rectBotoL[i],string.Empty, greyStyle);
			} else if (GlobalData.team0PenaltyResult[i] ==1) {
				GUI.Label (rectBotoL[i],string.Empty, greenStyle);
			} else {
				GUI.Label (rectBotoL[i],string.Empty, redStyle);
			}
			if (GlobalData.team1PenaltyResult[i] == 0) {
				GUI.Label (rectBotoV[i],string.Empty, greyStyle);
			} else if (GlobalData.team1PenaltyResult[i] ==1) {
				GUI.Label (rectBotoV[i],string.Empty, greenStyle);
			} else {
				GUI.Label (rectBotoV[i],string.Empty, redStyle);
			}
		}
		
		localGoals = GlobalData.goals_1.ToString ();
		visitorGoals = GlobalData.goals_2.ToString ();
		
		GuiStaticFunctions.showLabel(rectLocal.x, rectLocal.y, rectLocal.width, rectLocal.height, 
		                             18, team1_name, true);
		GuiStaticFunctions.showLabel(rectVisitor.x, rectVisitor.y, rectVisitor.width, rectVisitor.height,
		                             18, team2_name, true);
		GuiStaticFunctions.showLabel(rectLocalResult.x, rectLocalResult.y, rectLocalResult.width, rectLocalResult.height,
		                             18, localGoals, false);
		GuiStaticFunctions.showLabel(rectVisitorResult.x, rectVisitorResult.y, rectVisitorResult.width, rectVisitorResult.height,
		                             18, visitorGoals, false);
		
		// The touch pause button is hidden on consoles, which rely on the keys checked in Update.
		// Its background is reset on each call because the overlay code below reuses pauseStyle
		// with other textures.
		if (!GlobalData.pauseState && !is_console){
			pauseStyle.normal.background = pauseTexture;
			if (GUI.Button(new Rect(Screen.width*0.85f,Screen.width*0.05f,Screen.width*0.1f,Screen.width*0.1f),
				               string.Empty, pauseStyle))
			{
				GlobalData.pauseState = true;
			}
		}

		if (GlobalData.pauseState)
		{
			GUI.Label(new Rect(0,0,Screen.width,Screen.height), string.Empty, backgroundPause);
			GUI.Label(pausePastillaRect, string.Empty, pastillaPauseStyle);
			float oldYPlayPos = pausePastillaPlayRect.y; 
			Rect rectButton_pause = pausePastillaPlayRect;
			if (pause_button_selected == 0){
				// The selected button pulses: increment swings between -10% and +10% of its width,
				// and the rect grows or shrinks by twice that around the same centre, so a
				// 100-pixel button ranges from 80 to 120.
				float increment = rectButton_pause.width * 0.1f * Mathf.Cos (Time.time*10);
				rectButton_pause.x -= increment;
				rectButton_pause.y -= increment;
				rectButton_pause.width += 2*increment;
				rectButton_pause.height += 2*increment;
			}
			pauseStyle.normal.background = pausePastillaPlay;
			// Resume fires on a confirm input while it is selected, on navigateStart from either
			// selection, or on a click. OnGUI runs several times per frame, and the one-second
			// check keeps these from toggling twice.
			if ((pause_button_selected == 0 && (CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1) || Input.GetKeyDown(KeyCode.Return))) ||
			    navigateStart() ||
			    (GUI.Button(rectButton_pause, string.Empty, 
			            pauseStyle)))
			{
				if (Time.time - pauseTime > 1)
				{
					pauseTime = Time.time;
					GlobalData.pauseState = false;
				}
			}
			// The caption is drawn 30% of a button height lower with no background, so the
			// lower-centred text falls below the icon; the shared rect is restored afterwards.
			pausePastillaPlayRect.y += pausePastillaPlayRect.height *0.3f;
			pauseStyle.normal.background = null;
			GUI.Label(pausePastillaPlayRect, LocaleManager.getLiteral("RESUME"), pauseStyle);
			pausePastillaPlayRect.y = oldYPlayPos;
			
			rectButton_pause = pausePastillaExitRect;
			if (pause_button_selected == 1){
				float increment = rectButton_pause.width * 0.1f * Mathf.Cos (Time.time*10);
				rectButton_pause.x -= increment;
				rectButton_pause.y -= increment;
				rectButton_pause.width += 2*increment;
				rectButton_pause.height += 2*increment;
			}			
			pauseStyle.normal.background = pausePastillaExit;
			if ((pause_button_selected == 1 && (CustomInputManager.GetButton("O",0) || CustomInputManager.GetButton("O",1) || Input.GetKeyDown(KeyCode.Return))) ||
			    (GUI.Button(rectButton_pause, string.Empty, 
			            pauseStyle)))
			{
				// Exit uses the same one-second guard, so it cannot fire within a second of the
				// last pause or resume toggle.
				if (Time.time - pauseTime > 1)
				{
					GlobalData.state = GameState.Menu;
					GlobalData.goToInterstital("main_menu","");
					MyUnitySingleton.playMusic();
				}
			}
			
			
			oldYPlayPos = pausePastillaExitRect.y; 
			pausePastillaExitRect.y += pausePastillaExitRect.height *0.3f;
			pauseStyle.normal.background = null;
			GUI.Label(pausePastillaExitRect, LocaleManager.getLiteral("EXIT"), pauseStyle);
			pausePastillaExitRect.y = oldYPlayPos;
			
			// Left and right both just switch between the two buttons, at most once per second; a
			// stick tilt beyond 0.4 on either input index counts as a move.
			if(Input.GetKeyDown (KeyCode.LeftArrow) ||
			   CustomInputManager.GetAxis("X",0) < -0.4 ||
			   CustomInputManager.GetAxis("X",1) < -0.4 ||
			   Input.GetKeyDown (KeyCode.RightArrow) ||
			   CustomInputManager.GetAxis("X",0) > 0.4 ||
			   CustomInputManager.GetAxis("X",1) > 0.4)
			{
				if (Time.time - last_time_move > 1)
				{
					last_time_move = Time.time;
					pause_button_selected ++;
					pause_button_selected %= 2;
				}
			}		
		}
	}
	
	/// <summary>
	/// Returns true on an Escape press this frame, or on button A for input index 0 or 1; Update
	/// uses it to pause and OnGUI uses it to resume.
	/// </summary>
	public bool navigateStart()
	{
		return (Input.GetKeyDown(KeyCode.Escape) || CustomInputManager.GetButton("A",0) || CustomInputManager.GetButton("A",1));
	}
}
