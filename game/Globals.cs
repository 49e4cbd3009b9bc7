/*
 * Runs one football match by driving a native simulation library, StrikerLogic, and drawing what
 * it returns. Start lays out the HUD and pause menu for the current screen size, loads both
 * tactics, calls the native init, and spawns 20 outfield players, two keepers and three referees.
 * Each Update reads the configured controllers and passes them in, steps the simulation, reads
 * back a position array and a state array, moves the figures, reacts to changes of game state, and
 * records the frame for goal replays. OnGUI draws the scoreboard, clock, referee icons,
 * end-of-match banner and pause menu. The two methods coordinate through GlobalData.pauseState and
 * GlobalData.endGameState; closeGame closes the library and sets dontCallDLL, after which neither
 * method makes another native call.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;




public class Globals : MonoBehaviour {

 	/// <summary>
 	/// Multiplies the pause panel's height to get its width in Start: with a 720 px tall screen the
 	/// panel is 288 px high and about 1030 px wide.
 	/// </summary>
 	static float proporcioPastilla = 3.5751295f; 

	// Global variables
	private float[] positionsAndDirections;
	/// <summary>
	/// One animation state per figure, as setPuppetsFrame reads it: 0-9 team 0 players, 10 keeper
	/// 0, 11-20 team 1 players, 21 keeper 1, 22-24 referees.
	/// </summary>
	private int[] states;
	/// <summary>
	/// Team 0 input sampled in Update and passed to setInputs. If controller_team1 matches none of
	/// the known values, the previous values are sent again.
	/// </summary>
	private float inputX;
	private float inputY;
	/// <summary>
	/// Shot flags for team 0 and the second player. Touch modes set them only from touches on the
	/// right half of the screen.
	/// </summary>
	private bool shot;
	private bool shot2;
	/// <summary>
	/// Set only when the Joystick object survives Start, meaning some controller is "touch" and
	/// Control is not KIDS. Update reads it only in those same cases.
	/// </summary>
	private Joystick joystick;
	
	
	// Game states
	private const int GAME_START = 0;
	/// <summary>
	/// Codes compared with the int that getState or getOnlineState returns. Both processState and
	/// the switch in OnGUI branch on them.
	/// </summary>
	private const int GAME_PLAYING = 1;
	private const int GAME_END = 2;
	private const int GAME_PAUSE = 3;
	private const int GAME_FREEKICK = 4;
	private const int GAME_THROWIN = 5;
	private const int GAME_GOAL = 6;
	private const int GAME_GOALKICK = 7;
	private const int GAME_CORNER = 8;
	private const int GAME_WAITING = 9;
	private const int GAME_FAULT = 10;
	private const int GAME_PENALTY = 11;
	private const int GAME_HALFTIME = 12;
	private const int GAME_OFFSIDE = 13;
	private const int GAME_YELLOW = 14;
	private const int GAME_RED = 15;
	
	/// <summary>
	/// Latest game code from the native library. OnGUI reads it on every GUI event, so while the
	/// code stays at, say, GAME_CORNER, the icon's start time keeps being refreshed and the icon
	/// stays up until 1.5 s after the code changes.
	/// </summary>
	private int result;
	private int lastResult;
	
	/// <summary>
	/// Only element 0 is instantiated, for all 20 outfield players of both teams.
	/// </summary>
	public GameObject[] tallMidLittle;
	public GameObject gk;
	public GameObject gkVisitor;
	public GameObject refereeGO;
	
	/// <summary>
	/// Moves to 1 when processState sees GAME_HALFTIME or GAME_END. OnGUI uses it to choose whether
	/// the clock stops at 45:00 or 90:00.
	/// </summary>
	private int current_half = 0;//0 si es la primera part
	
	/// <summary>
	/// The GameObject arrays and their AnimationController arrays share indices: element i of a
	/// script array is the controller of element i of the matching object array.
	/// </summary>
	private GameObject[] team0Richard;
	private AnimationController[] team0Script;
	/// <summary>
	/// Scratch reference, reassigned for each player while Start sets its team texture and skin.
	/// </summary>
	private personalizer auxPersonalizerScript;
	
	private GameObject[] team1Richard;
	private AnimationController[] team1Script;
	
	private GameObject[] keeper0Richard;
	private AnimationController[] keeper0Script;
	
	private GameObject[] keeper1Richard;
	private AnimationController[] keeper1Script;
	
	private GameObject[] refereesRichard;
	private AnimationController[] refereesScript;
	
	/// <summary>
	/// The ball root is found by name in Start. Its position is the simulated ball, and its shadow
	/// child is rescaled from the ball's height.
	/// </summary>
	private GameObject ball;
	private GameObject shadowBall;
	private GameObject[] arrows;
	
	/// <summary>
	/// The "ball_root" child of each keeper, found by getTransform. Update passes the world
	/// positions of both to setKeepersHandPosition every stepped frame.
	/// </summary>
	private Transform keeper0Hands;
	private Transform keeper1Hands;
	private GameObject individu;
	/// <summary>
	/// Scratch vectors reused every frame so no new Vector3 is created. auxV3 also carries the
	/// ball's target position from setPuppetsFrame into rotateBall, so the two must keep their call
	/// order.
	/// </summary>
	private Vector3 auxV3;
	private Vector3 diffV3;
    
    /// <summary>
    /// Starts at -1, which no game code uses, so the first state processState receives is always
    /// handled.
    /// </summary>
    private int previousState = -1;
    
    /// <summary>
    /// The end banner textures are chosen by score. Start replaces them with localized versions
    /// when the locale is "cn".
    /// </summary>
    public Texture2D you_win;
    public Texture2D you_lose;
    public Texture2D drawn_match;
	
	//Audio
	private AudioController audioController;
	
	//FPS calculation
	public float updateInterval = 1.0f;
	/// <summary>
	/// frames counts stepped Updates since lastInterval. When updateInterval has passed, fps takes
	/// that count: 40 steps in 1.0 s gives fps 40.
	/// </summary>
	private double lastInterval;
	private int frames = 0;
	private float fps;

	//Only for ONLINE play
	private float currentTime;
	
	/// Texts
	
	//global
	
	private bool dontCallDLL = false;
	
	//ONLINE STATUS
	
	//Status
	const int waitingTracker = 0;
	const int waitingMatch = 1;
	const int tryingConnection = 2;
	const int waitingConnection = 3;
	const int signaling = 4;
	const int synchronizing = 5;
	const int testSynch = 6;
	const int onGame = 7;
	//Errors
	const int canNotConectToTracker = 8;
	const int canNotConectToPeer = 9;
	const int Disconected = 10;
	const int socketCreationProblem = 11;
	const int errorWithSignalingTracker = 12;
	const int errorWithSignaling = 13;
	const int errorSynchronizing = 14;
	
	//in-game HUD
	private Texture2D marcador;
	/// <summary>
	/// The scoreboard background rect. All clock, name, flag and goal rects are derived from it in
	/// Start.
	/// </summary>
	private Rect rect_marcador;
	private GUIStyle marcadorStyle;
	
	private string minutes;
	private Rect rect_minutes;
	
	private string seconds;
	private Rect rect_seconds;
	private Rect rect_two_points;
	
	
	private string visitorGoals;
	private string localGoals;
	
	private Rect visitorRect;
	private Rect localRect;

	private Rect visitorNameRect;
	private Rect localNameRect;
	
	private Rect visitorFlagRect;
	private Rect localFlagRect;
	private GUIStyle localFlagStyle;
	private GUIStyle visitorFlagStyle;
	
	/// <summary>
	/// Icon name to texture, filled in Start with five fixed keys. OnGUI indexes it by literal key,
	/// so a key not loaded there throws KeyNotFoundException.
	/// </summary>
	Dictionary<string,Texture2D> dictionary;
	private GUIStyle hudNotificationsStyle;
	Rect hudNotificationsRect;
	
	/// <summary>
	/// Realtime when the current referee icon was triggered. OnGUI draws the icon while less than
	/// 1.5 s has passed since then.
	/// </summary>
	private float timeStartNotification = -1f;
	
	/// End game variables
	private float timeEndGame = 0f;
	
	/// Pause variables
	private GUIStyle backgroundPause;
	private Texture2D pauseTexture;
	private GUIStyle pauseStyle;
	private Texture2D pausePastillaTexture;
	private GUIStyle pastillaPauseStyle;
	private Rect pausePastillaRect;
	
	private Texture2D pausePastillaPlay;
	private Rect pausePastillaPlayRect;
	
	private Rect continuePastillaPlayRect;
	
	private Texture2D pausePastillaExit;
	private Rect pausePastillaExitRect;
	
	/// Joystick
	public Texture2D joystickBorder;
	private Rect joystickBoderRect;
	private GUIStyle joystickBorderStyle;
	
	
	
	//goal animation GUI
	public GameObject goal;
	/// <summary>
	/// Reference time for the goal banner. After a goal it is set 1.2 s ahead, and Update hides the
	/// banner once that time passes. At the end of a match it is the moment GAME_END arrived: the
	/// banner hides at +2.7 s and the match closes at +3 s.
	/// </summary>
	private float goalTime = 0f;
	
	
	//Replay
	Replay replaySystem;
	/// <summary>
	/// Replay control. replayStartTime is 0 when no replay is pending, and replayCount indexes
	/// recorded frames across two passes.
	/// </summary>
	bool replayState = false;
	float replayStartTime = 0f;
	int replayCount = 0;
	
	/// <summary>
	/// Replay cameras: 00 then 01 when the ball's z is positive at replay start, 10 then 11
	/// otherwise. The first digit picks the side and the second picks the pass.
	/// </summary>
	public GameObject cameraRepeat00;
	public GameObject cameraRepeat01;
	public GameObject cameraRepeat10;
	public GameObject cameraRepeat11;

    /// <summary>
    /// Pause menu focus: 0 is Resume and 1 is Exit. Pad button O activates the focused entry.
    /// </summary>
    private int pause_button_selected = 0;
    private string team1_name;
    private string team2_name;
    /// <summary>
    /// True on the console builds checked in Start. There, the on-screen pause button is not drawn,
    /// and Escape, Home or pad button A pause the match instead.
    /// </summary>
    private bool is_console;
    private float time_adcolony = 0F;
    private bool adcolony_shown = false;
    /// <summary>
    /// Time.time of the last pause or resume. Resume, exit and re-pause are ignored until more than
    /// one second has passed, so a single press cannot pause and immediately resume.
    /// </summary>
    private float pauseTime = 0f;
    /// <summary>
    /// Limits pause menu navigation to one focus change per second, because axis values are read
    /// every GUI event.
    /// </summary>
    private float last_time_move = 0f;
    /// <summary>
    /// Set once the first replay camera is enabled, so updateCameraReply chooses a side only once
    /// per replay.
    /// </summary>
    private bool cameraStart = false;
    public GameObject currentReplayCam;





    /// <summary>
    /// Each call pauses the match and focuses Resume, whatever the application is doing.
    /// </summary>
    void OnApplicationPause() {
        GlobalData.pauseState = true;
        pause_button_selected = 0;
    }
    

    /// <summary>
    /// Everything here is skipped once dontCallDLL is set, because the clock and goals come from
    /// native calls that are invalid after closeLibrary.
    /// </summary>
    void OnGUI() {
        if (!dontCallDLL) {
            mobileIntegration.autoHideAd(10);


            // Uses the same condition under which Start keeps the Joystick object, so the border
            // is drawn only when a joystick exists.
            if (GlobalData.Control != "KIDS") {//Only for touch mode more or players with touch
                if (GlobalData.controller_team1.Equals("touch") || GlobalData.controller_team2.Equals("touch")) {
                    GUI.Label(joystickBoderRect, string.Empty, joystickBorderStyle);
                }
            }

            // The native match time is divided by 1000 into whole seconds. For example, 125000
            // gives 125, shown as 02:05.
            int timeForMatch = getMatchTime() / 1000;

            GUI.Label(rect_marcador, string.Empty, marcadorStyle);
            GUI.Label(localFlagRect, string.Empty, localFlagStyle);
            GUI.Label(visitorFlagRect, string.Empty, visitorFlagStyle);

            GuiStaticFunctions.showLabel(
                localNameRect.x,
                localNameRect.y,
                localNameRect.width,
                localNameRect.height,
                18f,
                team1_name,
                true);


            GuiStaticFunctions.showLabel(visitorNameRect.x,visitorNameRect.y,visitorNameRect.width,visitorNameRect.height,18f,team2_name,true);

            // The score is copied to GlobalData on every GUI event, so the end banner and
            // GlobalData.EndMatch see the latest goals.
            GlobalData.goals_1 = getLocalGoals();
            GlobalData.goals_2 = getVisitorGoals();

            localGoals = GlobalData.goals_1.ToString();
            visitorGoals = GlobalData.goals_2.ToString();

            GuiStaticFunctions.showLabel(localRect.x, localRect.y, localRect.width, localRect.height, 18f, localGoals, false);
            GuiStaticFunctions.showLabel(visitorRect.x, visitorRect.y, visitorRect.width, visitorRect.height, 18f, visitorGoals, false);

            int elapsedMinutes = timeForMatch / 60;
            minutes = (timeForMatch / 60).ToString();

            if (minutes.Length == 1) {
                minutes = "0" + minutes;
            }

            seconds = "" + (timeForMatch % 60);

            if (seconds.Length == 1) {
                seconds = "0" + seconds;
            }
            // The clock freezes at the end of a half until the library reports it. An elapsed time
            // of 46:30 in the first half shows 45:00 until current_half becomes 1.
            if (current_half == 0 && elapsedMinutes >= 45) {
                minutes = "45";
                seconds = "00";
            } else if (current_half == 1 && elapsedMinutes >= 90) {
                minutes = "90";
                seconds = "00";
            }


            // default_anchor is a shared static setting. Minutes are right-aligned against the
            // colon, seconds left-aligned, and it stays MiddleLeft for later labels.
            GuiStaticFunctions.default_anchor = TextAnchor.MiddleRight;
            GuiStaticFunctions.showLabel(rect_minutes.x, rect_minutes.y, rect_minutes.width, rect_minutes.height, 18f, minutes, false);
            GuiStaticFunctions.showLabel(rect_two_points.x, rect_two_points.y, rect_two_points.width, rect_two_points.height, 18f, ":", false);
            GuiStaticFunctions.default_anchor = TextAnchor.MiddleLeft;
            GuiStaticFunctions.showLabel(rect_seconds.x, rect_seconds.y, rect_seconds.width, rect_seconds.height, 18f, seconds, false);

            if (!GlobalData.pauseState && !is_console) {

                pauseStyle.normal.background = pauseTexture;

                // The button is a square 10% of screen width, placed near the top-right corner. On
                // a 1280x720 screen it is 128 px wide at about x 1123, y 57.
                if (GUI.Button(new Rect(Screen.width - Screen.width * 0.1f - 4 * Screen.height * 0.01f, Screen.height * 0.01f + Screen.width * 0.1f * 189f / 136f - Screen.width * 0.1f, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, pauseStyle)) {
                    // Recording the time starts the one-second guard, so the same touch cannot
                    // also press Resume in the menu that now appears.
                    pauseTime = Time.time;
                    pause_button_selected = 0;
                    GlobalData.pauseState = true;
                    InterstialManager.showInterstitial(InterstialManager.KeyPoint.RESUME);
                }
            }

            // End sequence. GAME_END sets timeEndGame to now. After 1.5 s the banner is chosen and
            // played, and timeEndGame is pushed 1000 s ahead so that block runs only once. The
            // return keeps icons and the pause menu from drawing over it.
            if (GlobalData.endGameState) {

                if (timeEndGame + 1.5f < Time.realtimeSinceStartup) {
                    timeEndGame = Time.realtimeSinceStartup + 1000;
                    goal.GetComponent<Renderer>().enabled = true;
                    // goals_1 is the local team. A higher local score shows you_win, a lower one
                    // you_lose, and equal scores drawn_match.
                    if (GlobalData.goals_1 > GlobalData.goals_2) {
                        goal.GetComponent<Renderer>().material.mainTexture = you_win;
                    } else if (GlobalData.goals_1 < GlobalData.goals_2) {
                        goal.GetComponent<Renderer>().material.mainTexture = you_lose;
                    } else {
                        goal.GetComponent<Renderer>().material.mainTexture = drawn_match;
                    }
                    goal.GetComponent<Animation>().Stop();
                    goal.GetComponent<Animation>().Play();

                }

                if (goalTime + 1.5f + 1.2f < Time.realtimeSinceStartup) {
                    goal.GetComponent<Renderer>().enabled = false;
                }

                if (goalTime + 3f < Time.realtimeSinceStartup) {
                    // Passing true sends the player to GlobalData.EndMatch instead of the main
                    // menu.
                    closeGame(true);
                }
                return;

            } else {
                // Codes that show an icon restart its 1.5 s window on every GUI event while they
                // last. Throw-in, free kick and penalty all use the "icon_falta" texture, and
                // GAME_END starts the end sequence.
                switch (result) {
                    case GAME_START:

                        break;
                    case GAME_PLAYING:

                        break;
                    case GAME_END:
                        GlobalData.endGameState = true;
                        timeEndGame = Time.realtimeSinceStartup;
                        goalTime = Time.realtimeSinceStartup;
                        break;
                    case GAME_PAUSE:

                        break;
                    case GAME_FREEKICK:


                        break;
                    case GAME_THROWIN:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_falta"];
                        break;
                    case GAME_GOAL:


                        break;
                    case GAME_GOALKICK:


                        break;
                    case GAME_CORNER:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_corner"];
                        break;
                    case GAME_WAITING:


                        break;
                    case GAME_FAULT:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_falta"];
                        break;
                    case GAME_PENALTY:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_falta"];
                        break;
                    case GAME_HALFTIME:


                        break;
                    case GAME_OFFSIDE:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_fuerajuego"];
                        break;
                    case GAME_YELLOW:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_yellowcard"];
                        break;
                    case GAME_RED:
                        timeStartNotification = Time.realtimeSinceStartup;
                        hudNotificationsStyle.normal.background = dictionary["icon_redcard"];
                        break;
                }

                if (timeStartNotification + 1.5f> Time.realtimeSinceStartup) {
                    GUI.Label(hudNotificationsRect, string.Empty, hudNotificationsStyle);
                }
            }
            
            
            /****************************************************************/
            /*********************************  PAUSE  **********************/
            /****************************************************************/
            if (GlobalData.pauseState) {

                // Full-screen background, then the panel, then two pulsing-capable buttons, each
                // followed by its localized caption.
                GUI.Label(new Rect(0,0,Screen.width,Screen.height), string.Empty, backgroundPause);
                GUI.Label(pausePastillaRect, string.Empty, pastillaPauseStyle);
                var currentRect = pausePastillaPlayRect.y;
                Rect pressedRect = pausePastillaPlayRect;
                if (pause_button_selected == 0) {
                    // The focused button pulses. Its width changes by up to ±20% over a cosine of
                    // period about 0.63 s: a 144 px button ranges from 115.2 to 172.8 px.
                    var enlarge = pressedRect.width * 0.1f * (Mathf.Cos(Time.time * 10f));
                    pressedRect.x -= enlarge;
                    pressedRect.y -= enlarge;
                    pressedRect.width += 2 * enlarge;
                    pressedRect.height += 2 * enlarge;
                }

                pauseStyle.normal.background = pausePastillaPlay;
                // Resume fires on pad button O while Resume has focus, on Escape or pad button A,
                // or on a click. The one-second guard applies to all of them.
                if ((pause_button_selected == 0 && (CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1))) || (navigateStart() || GUI.Button(pressedRect, string.Empty, pauseStyle))) {
                    if (Time.time - pauseTime > 1) {
                        InterstialManager.showInterstitial(InterstialManager.KeyPoint.PLAY);
                        pauseTime = Time.time;
                        GlobalData.pauseState = false;
                        release(false);
                        dontCallDLL = false;
                    }

                }
                // The caption is drawn 30% lower than the button. The y is restored because the
                // rect is a field reused on every GUI event and would otherwise drift down each
                // call.
                pausePastillaPlayRect.y += pausePastillaPlayRect.height * 0.3f;

                pauseStyle.normal.background = null;
                GUI.Label(pausePastillaPlayRect,LocaleManager.getLiteral("RESUME"),pauseStyle);
                pausePastillaPlayRect.y = currentRect;



                pressedRect = pausePastillaExitRect;
                if (pause_button_selected == 1) {
                    var enlarge = pressedRect.width * 0.1f * (Mathf.Cos(Time.time * 10f));
                    pressedRect.x -= enlarge;
                    pressedRect.y -= enlarge;
                    pressedRect.width += 2 * enlarge;
                    pressedRect.height += 2 * enlarge;
                }

                pauseStyle.normal.background = pausePastillaExit;
                // Exit leaves through closeGame(false), which goes to the main menu without
                // GlobalData.EndMatch.
                if ((pause_button_selected == 1 && (CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1))) || GUI.Button(pressedRect, string.Empty, pauseStyle)) {
                    if (Time.time - pauseTime > 1) {
                        InterstialManager.showInterstitial(InterstialManager.KeyPoint.EXIT);
                        closeGame(false);
                    }
                }
                currentRect = pausePastillaExitRect.y;
                pausePastillaExitRect.y += pausePastillaExitRect.height * 0.3f;
                pauseStyle.normal.background = null;
                GUI.Label(pausePastillaExitRect, LocaleManager.getLiteral("EXIT"), pauseStyle);
                pausePastillaExitRect.y = currentRect;

                
                // Left and right do the same thing: any horizontal key or axis beyond ±0.4 toggles
                // focus between the two buttons. From 1, 1+1 is 2, and 2 % 2 gives 0.
                if (Input.GetKeyDown(KeyCode.LeftArrow) || CustomInputManager.GetAxis("X", 0) < -0.4 || CustomInputManager.GetAxis("X", 1) < -0.4 || 
                    Input.GetKeyDown(KeyCode.RightArrow) || CustomInputManager.GetAxis("X", 0) > 0.4 || CustomInputManager.GetAxis("X", 1) > 0.4) {
                    if (Time.time - last_time_move > 1) {
                        last_time_move = Time.time;
                        pause_button_selected++;
                        pause_button_selected = pause_button_selected % 2;
                    }
                }

            }
        }
    }

    /// <summary>
    /// The order matters here: the library is closed and dontCallDLL set before the scene changes,
    /// so no later Update or OnGUI calls native code. The pause and end flags are cleared so the
    /// next match starts unpaused.
    /// </summary>
    void closeGame(bool finished_ok) {
        MyUnitySingleton.playMusic();
        closeLibrary(GlobalData.ONLINE_GAME == 1);
        dontCallDLL = true;
        GlobalData.pauseState = false;
        GlobalData.endGameState = false;
        GlobalData.spendGameLeft();

        if (finished_ok) {
            GlobalData.EndMatch();
        } else {
            GlobalData.state = GameState.NAV;
            GlobalData.goToInterstital("main_menu", String.Empty);
        }
    }
	
	// LoadTactic
	public static byte[] loadTactic(string fileName){
		// Reads a TextAsset from Resources and returns its raw bytes for init. If no asset has
		// that name, the as-cast gives null and .bytes throws NullReferenceException.
		TextAsset bindata= Resources.Load(fileName,typeof(TextAsset)) as TextAsset;
		return bindata.bytes;
	}


    //Load all players
	public Transform getTransform(Transform obj, String mesh) {
		// Depth-first search: each child is tested, then its subtree, before the next sibling. The
		// first match is returned, obj itself is never tested, and null means no descendant has
		// that name.
		foreach (Transform child in obj) {
			if (child.name == mesh) {
				return child;
			} else {
				Transform found = getTransform(child, mesh);
				if (found != null) {
					return found;
				}
			}
		}
		return null;
	}



    void Start()
    {

        // The "cn" locale loads localized banner textures and keeps full team names. Other locales
        // keep only the first three characters of the localized name, and Substring(0, 3) throws
        // ArgumentOutOfRangeException for shorter names.
        if (LocaleManager.name == "cn") {
            this.you_win = Resources.Load("newGUI/you_win_cn",typeof(Texture2D))as Texture2D;
            this.you_lose = Resources.Load("newGUI/you_lose_cn", typeof(Texture2D)) as Texture2D;
            this.drawn_match = Resources.Load("newGUI/drawn_match_cn", typeof(Texture2D)) as Texture2D;
            goal.GetComponent<Renderer>().material.mainTexture = Resources.Load("newGUI/goal_cn", typeof(Texture2D)) as Texture2D;
            team1_name = LocaleManager.getLiteral(GlobalData.team1.name);
            team2_name = LocaleManager.getLiteral(GlobalData.team2.name);
        } else {
            team1_name = LocaleManager.getLiteral(GlobalData.team1.name).Substring(0, 3);
            team2_name = LocaleManager.getLiteral(GlobalData.team2.name).Substring(0, 3);
        }



        is_console = false;
        if (GlobalData.isOUYA || mobileIntegration.isAmazonConsole()) {
            is_console = true;
        }

        // Resets per-match state that can be left over from a previous match in shared GlobalData.
        current_half = 0;
        mobileIntegration.trackPageView(Application.loadedLevelName);

        GlobalData.penalty_winner = 0;

        //Sets visibility to false on goal label
        goal.GetComponent<Renderer>().enabled = false;

        //Evita reproducir Música Dentro del juego
        MyUnitySingleton.pauseMusic();


        //Evitar el Vsync y limitar el numero de frames
        Application.targetFrameRate = 40;
        //----------- AUDIO -------




        audioController = GameObject.Find("AudioController").GetComponent<AudioController>();

        lastInterval = Time.realtimeSinceStartup;
        frames = 0;

        //Botó Passar al pause
        pauseTexture = Resources.Load("strikerGui/strikerHUD/boto_pause", typeof(Texture2D)) as Texture2D;

        // One style serves the in-game pause button and both pause menu buttons and captions.
        // OnGUI swaps its background before each draw. The font size is 3.5% of screen width.
        pauseStyle = new GUIStyle();
        pauseStyle.normal.background = pauseTexture;
        pauseStyle.font = (Font)Resources.Load("newGUI/fontDinamic");
        pauseStyle.alignment = TextAnchor.LowerCenter;
        pauseStyle.fontSize = (int)(Screen.width * 0.035f);

        // The side length from mobileIntegration.XDPI replaces the 24%-of-width default. The
        // square sits 0.25 side from the left edge and 1.25 side above the bottom: with a side of
        // 320 on a 720 px screen, it is at x 80, y 320.
        float xdpi = Screen.width * 0.24f;
        mobileIntegration.DisplayMetricsAndroid();
        xdpi = mobileIntegration.XDPI;
        joystickBoderRect = new Rect((xdpi / 2) * 1.5f - xdpi / 2, Screen.height - (xdpi / 2) * 1.5f - xdpi / 2, xdpi, xdpi);

        joystickBorderStyle = new GUIStyle();
        joystickBorderStyle.normal.background = joystickBorder;
        //Pause
        backgroundPause = new GUIStyle();
        backgroundPause.normal.background = Resources.Load("newGUI/blackBackGround", typeof(Texture2D)) as Texture2D;

        pausePastillaTexture = Resources.Load("newGUI/pastilla_presentacio_partit", typeof(Texture2D)) as Texture2D;

        pastillaPauseStyle = new GUIStyle();
        pastillaPauseStyle.normal.background = pausePastillaTexture;
        // The panel is 40% of screen height and centred on screen.
        pausePastillaRect = new Rect(Screen.width / 2f - Screen.height * 0.2f * proporcioPastilla, Screen.height / 2f - Screen.height * 0.2f, Screen.height * 0.4f * proporcioPastilla, Screen.height * 0.4f);

        pausePastillaPlay = Resources.Load("newGUI/boto_play", typeof(Texture2D)) as Texture2D;
        // The Resume and Exit squares are 20% of screen height and vertically centred. Resume ends
        // 0.1 height left of centre and Exit starts 0.1 height right of it: at 1280x720, x is 424
        // and 712, y is 288, and the side is 144.
        pausePastillaPlayRect = new Rect(Screen.width / 2f - Screen.height * 0.3f, Screen.height / 2f - Screen.height * 0.1f, Screen.height * 0.2f, Screen.height * 0.2f);
        pausePastillaExit = Resources.Load("newGUI/boto_exit", typeof(Texture2D)) as Texture2D;
        pausePastillaExitRect = new Rect(Screen.width / 2f + Screen.height * 0.1f, Screen.height / 2f - Screen.height * 0.1f, Screen.height * 0.2f, Screen.height * 0.2f);
        continuePastillaPlayRect = new Rect(Screen.width / 2f - Screen.height * 0.1f, Screen.height / 2f - Screen.height * 0.1f,
            Screen.height * 0.2f,
            Screen.height * 0.2f);


        //NOTIFICACIONS ARBITRE
        string[] iconMessages = { "icon_corner", "icon_falta", "icon_fuerajuego", "icon_redcard", "icon_yellowcard" };
        // Fills the icon table that OnGUI indexes by these same literal names.
        dictionary = new Dictionary<string, Texture2D>();
        for (int i = 0; i < iconMessages.Length; i += 1) {
            Texture2D icon = Resources.Load("strikerGui/strikerHUD/" + iconMessages[i], typeof(Texture2D)) as Texture2D;
            dictionary.Add(iconMessages[i], icon);
        }
        hudNotificationsStyle = new GUIStyle();
        // The referee icon square sits directly left of the pause button, touching its left edge,
        // with its top 1% of screen height from the top.
        hudNotificationsRect = new Rect(Screen.width - Screen.width * 0.1f - 4 * Screen.height * 0.01f - Screen.width * 0.1f * 199f / 136f, Screen.height * 0.01f, Screen.width * 0.1f * 199f / 136f, Screen.width * 0.1f * 199f / 136f);


        //HUD DEL JOC
        marcador = Resources.Load("strikerGui/strikerHUD/marcador_simulador", typeof(Texture2D)) as Texture2D;
        Texture2D escutLocal = GlobalData.team1.getEscut();
        Texture2D escutVisitant = GlobalData.team2.getEscut();
        marcadorStyle = new GUIStyle();

        localFlagStyle = new GUIStyle();
        visitorFlagStyle = new GUIStyle();


        float marginOUYA = 0f;

        if (GlobalData.isOUYA) {
            marginOUYA = Screen.height * 0.03f;
        }

        // The scoreboard is 52% of screen width and keeps its texture's aspect ratio. On OUYA it
        // moves inward by 3% of screen height. The rects below are placed in a 620 by 50 grid over
        // it: every label starts at 13/50 down and is 24/50 high, and flags are squares of that
        // height.
        rect_marcador = new Rect(0.02f * Screen.width + marginOUYA, 0.03f * Screen.height + marginOUYA, Screen.width * 0.52f, Screen.width * 0.52f * marcador.height / marcador.width);

        localNameRect = new Rect((rect_marcador.x + rect_marcador.width * 90f / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.width * 150f / 620f, rect_marcador.height * 24f / 50f);
        localFlagRect = new Rect((rect_marcador.x + rect_marcador.width * 215 / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.height * 24f / 50f, rect_marcador.height * 24f / 50f);
        visitorNameRect = new Rect((rect_marcador.x + rect_marcador.width * 340f / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.width * 150f / 620f, rect_marcador.height * 24f / 50f);
        visitorFlagRect = new Rect((rect_marcador.x + rect_marcador.width * 465 / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.height * 24f / 50f, rect_marcador.height * 24f / 50f);

        localRect = new Rect((rect_marcador.x + rect_marcador.width * 270 / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), (rect_marcador.width * 40f / 620f), rect_marcador.height * 24f / 50f);
        visitorRect = new Rect((rect_marcador.x + rect_marcador.width * 330f / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), (rect_marcador.width * 40f / 620f), rect_marcador.height * 24f / 50f);

        // The clock starts at 470/620 across. Minutes take 90 units, the colon 10, and the seconds
        // start at 100 units past 470.
        float dif = 470;
        rect_minutes = new Rect((rect_marcador.x + rect_marcador.width * dif / 620f), (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.width * 90f / 620f, rect_marcador.height * 24f / 50f);
        rect_two_points = new Rect((rect_marcador.x + rect_marcador.width * dif / 620f) + rect_marcador.width * 90f / 620f, (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.width * 10f / 620f, rect_marcador.height * 24f / 50f);
        rect_seconds = new Rect((rect_marcador.x + rect_marcador.width * dif / 620f) + rect_marcador.width * 100f / 620f, (rect_marcador.y + rect_marcador.height * 13f / 50f), rect_marcador.width * 90f / 620f, rect_marcador.height * 24f / 50f);

        marcadorStyle.normal.background = marcador;


        localFlagStyle.normal.background = escutLocal;
        visitorFlagStyle.normal.background = escutVisitant;

        //Canvia el ultim estat
        lastResult = GAME_WAITING;

		// Sizes match the native data: 10 outfield players per team, one keeper each and three
		// referees.
		team0Richard = new GameObject[10];
		team1Richard = new GameObject[10];
		
		keeper0Richard = new GameObject[1];
		keeper1Richard = new GameObject[1];
		
		refereesRichard = new GameObject[3];
		
        //Declara la variable que es mou cap al joc
        positionsAndDirections = new float[111];
        // 111 floats cover 25 figures of 4 values (indices 0-99), the ball's 3 (100-102) and two
        // arrows of 4 (103-110). The loop zeroes indices 0-102, the figures and the ball.
        states = new int[25];
        //INICIALITZA LES POSICIONS
        for (int i = 0; i < 103; i += 1) {
            positionsAndDirections[i] = 0;
        }
        
        for (int i = 0; i < 25; i += 1) {
            states[i] = 0;
        }
        
        auxV3 = new Vector3(0, 0, 0);

        //Carrega les tactiques
        byte[] tactic0 = loadTactic(GlobalData.TacticTeam0);
        byte[] tactic1 = loadTactic(GlobalData.TacticTeam1);
        // EASY maps to 0, MEDIUM to 1 and HARD to 2. Any other value keeps 0.
        int difficult = 0;

        if (GlobalData.Difficult.Equals("EASY")) {
            difficult = 0;

        } else if (GlobalData.Difficult.Equals("MEDIUM")) {

            difficult = 1;

        } else if (GlobalData.Difficult.Equals("HARD")) {

            difficult = 2;

        }
        
        // NORMAL maps to 0 and KIDS to 1, other values 0. These codes go to init with both tactic
        // byte arrays, the online flag, the IP string as UTF-8 bytes, the camera type, the
        // duration and a two-player flag that is true when controller_team2 is non-empty. init
        // must run before any other native call.
        int controlType = 0;

        if (GlobalData.Control.Equals("NORMAL")) {
            controlType = 0;
        } else if (GlobalData.Control.Equals("KIDS")) {
            controlType = 1;
        }


        //Aquí és on es fica la crida a la DLL......
        init(tactic0, tactic1, GlobalData.ONLINE_GAME == 1, System.Text.UTF8Encoding.UTF8.GetBytes(GlobalData.IP_String), difficult, GlobalData.cameraType, GlobalData.DurationMinutes, controlType,!GlobalData.controller_team2.Equals(string.Empty));
        arrows = new GameObject[2];
        
        arrows[0] = GameObject.Find("arrow0");
        arrows[1] = GameObject.Find("arrow1");
		Debug.Log ("====>>> Arrows found: " + arrows.Length);
        
        // The Joystick object is kept only when Control is not KIDS and some controller is
        // "touch". This is the same case in which OnGUI draws its border and Update reads it.
        if (GlobalData.Control == "KIDS") {
            Destroy(GameObject.Find("Joystick"));//Only for touch mode more or players with touch
        } else if (!GlobalData.controller_team1.Equals("touch") && !GlobalData.controller_team2.Equals("touch")) {
            Destroy(GameObject.Find("Joystick"));
        } else {
            joystick = GameObject.Find("Joystick").GetComponent<Joystick>();
        }
        
        team0Script = new AnimationController[10];
        team1Script = new AnimationController[10];
        
        keeper0Script = new AnimationController[1];
        keeper1Script = new AnimationController[1];
        
        refereesScript = new AnimationController[3];

        for (int i = 0; i < 2; i += 1) {


            // Set to the team index before that team's players and keeper are created.
            GlobalData.currentTeam = i;

            for (int i1 = 0; i1 < 10; i1 += 1) {
                if (i == 0) {
                    team0Richard[i1] = (GameObject)Instantiate(tallMidLittle[0], Vector3.zero, Quaternion.identity);
                    team0Script[i1] = team0Richard[i1].GetComponent<AnimationController>();
                    //skin
                    auxPersonalizerScript = team0Richard[i1].GetComponent<personalizer>();
                    auxPersonalizerScript.teamTexture = 0;
                    

                    // These two teams get a random skin per player. The random value times 100 is
                    // truncated and tested for evenness: 0.374 gives 37, odd, so the skin is not
                    // dark.
                    if (GlobalData.team1.name.Equals("France")|| GlobalData.team1.name.Equals("England")) {
                        auxPersonalizerScript.darkSkin = (int)(UnityEngine.Random.value * 100) % 2 == 0;
                    }
                } else {
                    team1Richard[i1] = (GameObject)Instantiate(tallMidLittle[0], Vector3.zero, Quaternion.identity);
                    team1Script[i1] = team1Richard[i1].GetComponent<AnimationController>();
                    //skin
                    auxPersonalizerScript = team1Richard[i1].GetComponent<personalizer>();
                    auxPersonalizerScript.teamTexture = 1;

                    if (GlobalData.team2.name.Equals("France") || GlobalData.team2.name.Equals("England")) {
                        auxPersonalizerScript.darkSkin = (int)(UnityEngine.Random.value * 100) % 2 == 0;
                    }
                }
            }
            
            if (i == 0) {
                // Each keeper's hand transform is looked up once here and read every frame in
                // Update.
                keeper0Richard[0] = (GameObject)Instantiate(gk, Vector3.zero, Quaternion.identity);
                	keeper0Script[0] = keeper0Richard[0].GetComponent<AnimationController>();
					keeper0Hands = getTransform(keeper0Richard[0].transform, "ball_root");
            } else {
                keeper1Richard[0] = (GameObject)Instantiate(gkVisitor, Vector3.zero, Quaternion.identity);
                keeper1Script[0] = keeper1Richard[0].GetComponent<AnimationController>();
					keeper1Hands = getTransform(keeper1Richard[0].transform, "ball_root");
            }
        }
        
        for (int i = 0; i < 3; i += 1) {
            // The referees are tagged "referee" so other code can find them by tag.
            refereesRichard[i] = (GameObject)Instantiate(refereeGO, Vector3.zero, Quaternion.identity);
            refereesRichard[i].tag = "referee";
            refereesScript[i] = refereesRichard[i].GetComponent<AnimationController>();
        }

        // Both the ball and its shadow are found by name, so the scene must contain "CompleteBall"
        // with a child "shadow_01".
        ball = GameObject.Find("CompleteBall");
        shadowBall = ball.transform.Find("shadow_01").gameObject;
    }



    /// <summary>
    /// True on the frame Escape goes down, or while pad button A is read as pressed on pad 0 or 1.
    /// Update uses it to pause, and the pause menu uses it to resume.
    /// </summary>
    public bool navigateStart() {
        return Input.GetKeyDown(KeyCode.Escape) || CustomInputManager.GetButton("A", 0) || CustomInputManager.GetButton("A", 1);
    }

    /// <summary>
    /// When the delay ends, the replay side is chosen once from the ball's z. After the first pass,
    /// when replayCount equals the recorded size, it switches to that side's second camera. Update
    /// advances replayCount right after this call, so the switch happens once.
    /// </summary>
    void updateCameraReply() {
        if (replayState) {
            if (!cameraStart && replayStartTime < Time.realtimeSinceStartup) {
                //mirar on ha estat la pilota i decidir la camara
                if (ball.transform.position.z > 0) {
                    currentReplayCam = cameraRepeat00;
                } else {
                    currentReplayCam = cameraRepeat10;
                }
                currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = true;
                cameraStart = true;
            } else if (replayCount == replaySystem.size()) {//cambiar de cámara i reprodueix el segon temps
                currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = false;
                if (currentReplayCam == cameraRepeat00) {
                    currentReplayCam = cameraRepeat01;
                } else {
                    currentReplayCam = cameraRepeat11;
                }
                currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = true;
            }
        } else {
            // Outside a replay, the last replay camera is turned off so the gameplay camera shows
            // again.
            if (currentReplayCam != null) {
                currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = false;
            }
        }
    }
    
    
    
    // Update is called once per frame
    void Update() {

        if (!dontCallDLL && !GlobalData.pauseState) {

            // Hides the goal banner once its time passes. This is skipped during the end sequence,
            // which hides the banner itself.
            if (goalTime < Time.realtimeSinceStartup && !GlobalData.endGameState) {
                goal.GetComponent<Renderer>().enabled = false;
            }
            int touchCount = 0;



            updateCameraReply();

            // A replay plays each recorded frame twice, 2 × size frames in all, one camera per
            // pass. Replay frames return early, so the simulation is not stepped and nothing new
            // is recorded.
            if (replayState && replayStartTime < Time.realtimeSinceStartup && replayCount < 2 * replaySystem.size()) {

                touchCount = Input.touchCount;
                //No hi ha màxim de touchs a la pantalla, el teste en windows he obtingut un màxim de 15 en dos touchs
                if (touchCount > 0 || navigateStart() || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1)) {
                    replayStartTime = 0;
                    replayState = false;
                    replayCount = 0;
                    release(true);
                    currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = false;
                    currentReplayCam = null;
                    cameraStart = false;
                    return;//evita q pete despres de touch
                } else {
                    setPuppetsFrame(replaySystem.getFrame(replayCount), replaySystem.getAnimState(replayCount));
                    replayCount++;
                    release(true);
                    return;
                }
            } else if (replayStartTime < Time.realtimeSinceStartup) {
                replayStartTime = 0;
                replayCount = 0;
                if (currentReplayCam != null) {
                    currentReplayCam.GetComponent<UnityEngine.Camera>().enabled = false;
                }
                currentReplayCam = null;
                cameraStart = false;
                replayState = false;
            }


            // Any of these requests pauses the match if more than one second has passed since the
            // last pause change.
            if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home) || navigateStart() || CustomInputManager.alert_showing) {
                if (Time.time - pauseTime > 1) {
                    if (!GlobalData.pauseState) {
                        pauseTime = Time.time;
                        GlobalData.pauseState = true;
                        InterstialManager.showInterstitial(InterstialManager.KeyPoint.RESUME);
                    } else {
                        pauseTime = Time.time;
                        pause_button_selected = 0;
                        GlobalData.pauseState = true;
                        InterstialManager.showInterstitial(InterstialManager.KeyPoint.RESUME);
                    }
                }
            }

            int touchs;

            // Online matches step at most once per 25 ms of real time. At a 10 ms frame time,
            // roughly every third Update reaches the simulation.
            if (GlobalData.ONLINE_GAME == 1) {

                if (currentTime + 0.025f > Time.realtimeSinceStartup) {

                    return;
                }
                currentTime = Time.realtimeSinceStartup;
            }

            frames++;
            float timeNow = Time.realtimeSinceStartup;

            //Logica CPU


            //Si portem updateInterval segons calculant fps fem la estimació i posem a 0 el comptador
            if (timeNow >= lastInterval + updateInterval) {
                fps = frames;
                frames = 0;
                lastInterval = timeNow;
            }


            //Dispara amb el dit a la part dreta de la pantalla
            if (GlobalData.Control == "KIDS") {
                inputX = 0;
                inputY = 0;

                touchs = Input.touchCount;
                shot = false;

                //Test i si hi ha algun touch que toque la part dreta de la pantalla dispara, Touch pregunta fins a 5 tocs... i ¿que passa si li pasem algun número més gran?
                for (int i = 0; i < touchs && !shot; i += 1) {
                    Touch touch = Input.GetTouch(i);
                    if (touch.position.x > Screen.width / 2) {
                        shot = true;
                    }
                }

                shot = shot || CustomInputManager.GetButton("O", 0);


            } else if (GlobalData.controller_team1.Equals("touch")) {
                touchs = Input.touchCount;
                shot = false;

                //Test i si hi ha algun touch que toque la part dreta de la pantalla dispara, Touch pregunta fins a 5 tocs... i ¿que passa si li pasem algun número més gran?
                for (int i = 0; i < touchs && !shot; i += 1) {
                    Touch touch = Input.GetTouch(i);
                    if (touch.position.x > Screen.width / 2) {
                        shot = true;
                    }
                }
                // The joystick's y is negated before it is sent. The second player's joystick
                // input is negated the same way.
                inputX = joystick.position.x;
                inputY = -joystick.position.y;
            } else if (GlobalData.controller_team1.Equals("pad1")) {
                inputX = CustomInputManager.GetAxis("X", 0);
                inputY = CustomInputManager.GetAxis("Y", 0);
                shot = CustomInputManager.GetButton("O", 0);
            } else if (GlobalData.controller_team1.Equals("pad2")) {
                inputX = CustomInputManager.GetAxis("X", 1);
                inputY = CustomInputManager.GetAxis("Y", 1);
                shot = CustomInputManager.GetButton("O", 1);
            }

            //Controlador del equip num 0 ......
            setInputs(inputX, inputY, shot);

            // Second player input is sent only for the three known controller values. An empty
            // controller_team2, which init was told means one player, sends nothing.
            if (GlobalData.controller_team2.Equals("touch")) {
                touchs = Input.touchCount;
                shot2 = false;

                //Test i si hi ha algun touch que toque la part dreta de la pantalla dispara, Touch pregunta fins a 5 tocs... i ¿que passa si li pasem algun número més gran?
                for (int i = 0; i < touchs && !shot2; i += 1) {
                    Touch touch = Input.GetTouch(i);
                    if (touch.position.x > Screen.width / 2) {
                        shot2 = true;
                    }
                }
                // A touch second player shares the single on-screen joystick and the right-half
                // shot area with player one. Kids mode has no joystick: the direction is zero.
                if (GlobalData.Control == "KIDS") {
                    setInputsPlayer2(0, 0, shot2);
                } else {
                    setInputsPlayer2(joystick.position.x, -joystick.position.y, shot2);
                }
            } else if (GlobalData.controller_team2.Equals("pad1")) {
                shot2 = CustomInputManager.GetButton("O", 0);
                setInputsPlayer2(CustomInputManager.GetAxis("X", 0), CustomInputManager.GetAxis("Y", 0), shot2);
            } else if (GlobalData.controller_team2.Equals("pad2")) {
                shot2 = CustomInputManager.GetButton("O", 1);
                setInputsPlayer2(CustomInputManager.GetAxis("X", 1), CustomInputManager.GetAxis("Y", 1), shot2);
            }


            // The keeper collision flags are cleared right after they are passed, so each flag set
            // since the previous frame is reported once.
            setKeepersHandPosition(keeper0Hands.position.x, keeper0Hands.position.y,keeper0Hands.position.z,keeper1Hands.position.x,keeper1Hands.position.y,keeper1Hands.position.z,GlobalData.keeperCollisionTeam1,GlobalData.keeperCollisionTeam2);
            GlobalData.keeperCollisionTeam1 = false;
            GlobalData.keeperCollisionTeam2 = false;

            //Executa les lògiques fisiques del joc
            updateState();

            //Recupera les posicions i els estats
            if (GlobalData.ONLINE_GAME == 1) {
                // The read-back call fills both arrays in place and returns the game code. The
                // online and offline variants use the same array layout.
                result = getOnlineState(positionsAndDirections, states);

            } else {
                result = getState(positionsAndDirections, states);
            }

            //Printa les posicions
            setPuppetsFrame(positionsAndDirections, states);

            //Canvis de partit i locució...
            processState(result);

            // The native force status is exposed through GlobalData.forceBall for other
            // components.
            GlobalData.forceBall = getForceStatus();

            //Aqui truca als sons
            audioController.playCollision(collisionType());
            
            // The first stepped frame creates the recorder from the arrays, and later frames
            // append. Nothing is recorded during replay playback, because those frames return
            // earlier.
            if (replaySystem == null) {
                replaySystem = new Replay(positionsAndDirections, states);
            } else {
                replaySystem.setFrame(positionsAndDirections, states);
            }

        }
    }

	//Interna
    void processState(int state) {

        // Reacts only when the code changes. A goal code that lasts many frames plays the sounds
        // and banner once.
        if (previousState == state) {
            return;
        }

        previousState = state;

        switch (state) {
            case GAME_GOAL:

                audioController.playAnimation(AudioController.WHISTLE);//crowdCheering
                audioController.playAnimation(AudioController.GOAL);//yeah
                goal.GetComponent<Renderer>().enabled = true;
                goal.GetComponent<Animation>().Stop();
                goal.GetComponent<Animation>().Play();
                // goalTime is set so Update hides the banner 1.2 s from now. The replay is
                // scheduled for 3 s later unless one is already pending or running, in which case
                // replayStartTime is not 0.
                goalTime = Time.realtimeSinceStartup + 1.2f;

                //show replay
                if (replayStartTime == 0) {
                    replayState = true;
                    replayStartTime = Time.realtimeSinceStartup + 3;
                }
                break;
            case GAME_THROWIN:
            case GAME_GOALKICK:
            case GAME_CORNER:
                audioController.playAnimation(AudioController.WHISTLE);//crowdCheering
                break;
            case GAME_FAULT:
                audioController.playAnimation(AudioController.BUUUH);//stadiumPenalty
                audioController.playAnimation(AudioController.WHISTLE);//crowdCheering
                break;
            case GAME_END:
            case GAME_HALFTIME:
                // Half-time and full time both set current_half to 1.
                current_half = 1;
                audioController.playAnimation(AudioController.WHISTLE3);//greet
                break;
        }

    }

    /// <summary>
    /// Works the same for live and recorded arrays. Each figure uses 4 floats: x and z of its
    /// position, then x and z of a point it faces. Team 0 uses 0-39, keeper 0 40-43, team 1 44-83,
    /// keeper 1 84-87, referees 88-99, the ball 100-102 and the arrows 103-110.
    /// </summary>
    void setPuppetsFrame(float[] positionsAndDirections, int[] states) {
        int state0 = 0;

        // Every figure stands at height 0.5. Only the ball uses a simulated height.
        auxV3.y = 0.5f;
        for (int i = 0; i < 10; i += 1) {
            auxV3.x = positionsAndDirections[state0];
            auxV3.z = positionsAndDirections[state0 + 1];

            team0Richard[i].transform.position = auxV3;

            auxV3.x = positionsAndDirections[state0 + 2];
            auxV3.z = positionsAndDirections[state0 + 3];

            team0Richard[i].transform.LookAt(auxV3);
            team0Script[i].setState(states[i]);
            
            state0 += 4;
        }
        
        auxV3.x = positionsAndDirections[state0];
        auxV3.z = positionsAndDirections[state0 + 1];
        keeper0Richard[0].transform.position = auxV3;
        auxV3.x = positionsAndDirections[state0 + 2];
        auxV3.z = positionsAndDirections[state0 + 3];
        keeper0Richard[0].transform.LookAt(auxV3);
        keeper0Script[0].setStateKeeper(states[10]);
        
        state0 += 4;
        
        for (int i = 0; i < 10; i += 1) {
            auxV3.x = positionsAndDirections[state0];
            auxV3.z = positionsAndDirections[state0 + 1];
            team1Richard[i].transform.position = auxV3;
            auxV3.x = positionsAndDirections[state0 + 2];
            auxV3.z = positionsAndDirections[state0 + 3];

            team1Richard[i].transform.LookAt(auxV3);
            team1Script[i].setState(states[i + 11]);
            
            
            state0 += 4;
        }
        
        auxV3.x = positionsAndDirections[state0];
        auxV3.z = positionsAndDirections[state0 + 1];
        keeper1Richard[0].transform.position = auxV3;
        auxV3.x = positionsAndDirections[state0 + 2];
        auxV3.z = positionsAndDirections[state0 + 3];
        keeper1Richard[0].transform.LookAt(auxV3);
        keeper1Script[0].setStateKeeper(states[21]);
        
        state0 += 4;
        
        for (int i = 0; i < 3; i += 1) {
            auxV3.x = positionsAndDirections[state0];
            auxV3.z = positionsAndDirections[state0 + 1];
            refereesRichard[i].transform.position = auxV3;
            auxV3.x = positionsAndDirections[state0 + 2];
            auxV3.z = positionsAndDirections[state0 + 3];
            refereesRichard[i].transform.LookAt(auxV3);
            refereesScript[i].setStateReferee(states[22 + i]);
            state0 += 4;
        }



        auxV3.x = positionsAndDirections[state0];
        // The ball's second value is its height, raised by 4 when placed in the scene.
        auxV3.y = positionsAndDirections[state0 + 1] + 4f;
        auxV3.z = positionsAndDirections[state0 + 2];

        // rotateBall must run while the ball is still at its old position and auxV3 holds the new
        // one, because it measures the step between the two.
        if (ball.transform.position != auxV3) {
            rotateBall();
        }
        
        // The shadow shrinks as the ball rises: height divided by 200, capped at 1, then
        // interpolated from 0.2 down to 0.03. A resting ball (height 4) gives a scale of about
        // 0.197, and height 104 gives about 0.112.
        float heightFactor = auxV3.y / 200;
        
        if (heightFactor > 1) {
            heightFactor = 1;
        }
        
        heightFactor = Mathf.Lerp(0.2f, 0.03f, heightFactor);
        diffV3.x = heightFactor;
        diffV3.y = heightFactor;
        diffV3.z = 1;
        
        shadowBall.transform.localScale = diffV3;
        ball.transform.position = auxV3;
        
        auxV3.y = 0.5f;
        
        // The shadow stays on the ground under the ball.
        shadowBall.transform.position = auxV3;
        
        auxV3.x = positionsAndDirections[103];
        auxV3.y = 2.5f;
        auxV3.z = positionsAndDirections[104];

        arrows[0].transform.position = auxV3;

        auxV3.x = positionsAndDirections[105];
        auxV3.y = 2.5f;
        auxV3.z = positionsAndDirections[106];

        // LookAt is skipped when the target equals the arrow's position, which gives no direction.
        if (auxV3 != arrows[0].transform.position) {
            arrows[0].transform.LookAt(auxV3);
        }
        
        auxV3.x = positionsAndDirections[107];
        auxV3.y = 2.5f;
        auxV3.z = positionsAndDirections[108];

        arrows[1].transform.position = auxV3;

        auxV3.x = positionsAndDirections[109];
        auxV3.y = 2.5f;
        auxV3.z = positionsAndDirections[110];

        if (auxV3 != arrows[1].transform.position) {
            arrows[1].transform.LookAt(auxV3);
        }
    }

    private float last_dist = 0F;

    /// <summary>
    /// Uses the squared distance, so GlobalData.ballVelocity is squared distance per second. A 0.5
    /// step in 0.025 s gives 0.25 / 0.025 = 10, and spins the "ball" child 0.25 × 18 / 6 = 0.75
    /// degrees about x.
    /// </summary>
    void rotateBall() {
        diffV3 = ball.transform.position - auxV3;
        float dist = diffV3.sqrMagnitude;

        // Skips a zero-length frame, which would divide by zero.
        if (Time.deltaTime <= 0) {
            return;
        }
        GlobalData.ballVelocity = dist / Time.deltaTime;

        dist *= 18;
        ball.transform.Find("ball").Rotate(dist / 6, 0, 0);
        ball.transform.LookAt(auxV3);




        // The shadow is a child of the ball, so the LookAt above also turns it. Its world rotation
        // is reset to lie flat.
        shadowBall.transform.rotation = Quaternion.Euler(90, 0, 0);
    }

    ///Declare DLL Functions
    ///
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int init(byte[] tactic0, byte[] tactic1, bool online, byte[] ipServer, int typeOfIA, int cameraType, int minutes, int typeOfControl,bool twoPlayers);

    /// <summary>
    /// Entry points of the native library. The float and int arrays are blittable, so P/Invoke
    /// passes them by reference and native writes land in the managed arrays. Each bool is
    /// marshalled as a 4-byte integer by default.
    /// </summary>
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern void setInputs(float x, float y, bool push);

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern void setInputsPlayer2(float x, float y, bool push2);

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern void updateState();

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getState(float[] positionsAndDirections, int[] states);

    /// <summary>
    /// The result is divided by 1000 in OnGUI to get seconds.
    /// </summary>
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getMatchTime();

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getOnlineState(float[] positionsAndDirections, int[] states);

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getOnlineStatus();

    /// <summary>
    /// Called only from closeGame, which then sets dontCallDLL so no other entry point is called
    /// afterwards.
    /// </summary>
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern void closeLibrary(bool online);

    /// <summary>
    /// Local and visitor goals are read on every GUI event and copied into GlobalData.goals_1 and
    /// goals_2.
    /// </summary>
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getLocalGoals();

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getVisitorGoals();

    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int getForceStatus();

    //Colisió
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int collisionType();

    //One Keeper Collision
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1,bool collision0,bool collision1);

    //Release
    [DllImport("StrikerLogic", CharSet = CharSet.Auto)]
    private static extern void release(bool timeWait);
}
