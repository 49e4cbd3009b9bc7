/*
 * Builds and runs the game's home menu. CustomStart loads the textures, lays out every GUIObject,
 * registers the clickable ones in the inherited buttons list and starts two iTween fades.
 * CustomGUI then draws the background, the rotating arare image and the menu buttons each frame,
 * and it turns button clicks into scene jumps and GlobalData state. On top of that it draws at
 * most one modal overlay per frame: the leave confirmation, the es_AS splash, the promotional
 * banner or the rating prompt. While goingBack, id_banner or votando is set, the buttons beneath
 * are disabled. Static fields keep the splash and first-launch work from repeating when the scene
 * is loaded again.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class MainMenu : DefaultGUI 
{
    //<GUI
    public GUIObject top;
    public GUIObject bot;
    public GUIObject tit;
    public GUIObject rik;
    public GUIObject bar;
    public GUIObject arare;
    public GUIObject logo;
    public GUIObject ouyalogo;
    public GUIObject bot_friendly;
    public GUIObject bot_eurocup;
    public GUIObject bot_penalty;
    public GUIObject bot_kids;
    public GUIObject bot_buy;
    public GUIObject games_left;
    public GUIObject fb;
    public GUIObject twitter;
    public GUIObject credits;

    public GUIObject banda;
    public GUIObject botexit;
    public GUIObject botcontinue;
    //>
    
    //<AS
    private Texture asTexture;
    private Rect asRect;
    private Rect backRect;
    /// <summary>
    /// True while the es_AS splash is pending or fading; cleared in CustomGUI once diffTime reaches
    /// 3.
    /// </summary>
    private bool es_AS = false;
    
    [NonSerialized]
    public static int asState = 1;
    
    /// <summary>
    /// Set by the first goBack call to show the leave confirmation; a second goBack while it is set
    /// quits the application.
    /// </summary>
    private bool goingBack;
    /// <summary>
    /// Rating-prompt overlay flag; set only on a counted launch in CustomStart and cleared by
    /// either overlay button.
    /// </summary>
    private bool votando;
    //>

    //<animation
    public GUIObject options;
    public GUIObject sound;
    /// <summary>
    /// Alpha for the menu artwork, driven from 0 to 1 by the second iTween through
    /// startAnimUpdate2.
    /// </summary>
    public float alpharik = 0;
    /// <summary>
    /// Mirrors the GameAudio preference: 0 muted, 1 audible.
    /// </summary>
    public int audio_active;
    //>	
    
    //<banner
    private Texture txtBanner;
    private Rect rectBanner;
    private Rect rectTextBanner;
    private GUIObject bot_banner_ok;
    private GUIObject bot_banner_cancel;
    //>
    
    //<GamesLeft
    private Rect games_left_num_rect;
    private Rect games_left_tit_rect;
    private Rect games_left_time_rect;
    private int games_left_num;
    private int games_left_limit = 4;
    private string games_left_last_time = String.Empty;
    private DateTime last_time;
    //>
    
    private float start_time;
    /// <summary>
    /// Set after an unlock purchase request so CustomUpdate can reload the menu once
    /// GlobalData.isUnlocked turns true.
    /// </summary>
    private bool waiting_unlock;
    private bool is_console = false;
    
    [NonSerialized]
    public static bool fistTime = true;
    
    public override void CustomStart() 
    {
        GlobalData.Control = "NORMAL";
        GlobalData.is_eurocup = false;
        GlobalData.checkUnlocked();
        start_time = Time.time;
        if (Input.GetJoystickNames().Length == 0) joysticks_available = false;
        else joysticks_available = true;
        if (mobileIntegration.isAmazonConsole() || GlobalData.isOUYA) is_console = true;
        asTexture = (Texture)Resources.Load("newGUI/logo_as");
        // The splash is considered only while asState is still 1, so returning to this scene skips
        // it.
        if (asState == 1)
        {
            es_AS = esAS();
            if (es_AS)
            {
                // Scales asTexture to full screen width while keeping its aspect and centers it
                // vertically; e.g. a 1280x720 screen and a 512x256 texture give h = 640 and
                // vertpos = 40.
                float w = Screen.width;
                float h = w * asTexture.height / asTexture.width;
                float vertpos = (Screen.height -h) / 2;
                asRect = new Rect(0,vertpos,w,h);
            }
        }
        banda = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0);
        botcontinue = new GUIObject("newGUI/boto_play",TextAnchor.MiddleCenter,-80,20);
        botexit = new GUIObject("newGUI/boto_exit",TextAnchor.MiddleCenter,80,20);
        // Label band for the overlays, 20*yp below the top of banda and 40*yp tall; the rating
        // prompt shifts it temporarily.
        backRect = new Rect(0, banda.rect.yMin + 20*yp, Screen.width, 40*yp);
        top = new GUIObject("newGUI/fons_menu_esq",TextAnchor.UpperLeft,0,0);
        bot = new GUIObject("newGUI/fons_menu_dret",TextAnchor.LowerRight,0,0);
        tit = new GUIObject("newGUI/fondo_menu_options",TextAnchor.UpperRight,0,12);
        bar = new GUIObject("newGUI/fons_menu_bottom",TextAnchor.LowerRight,94,17);
        rik = new GUIObject("newGUI/richard",TextAnchor.LowerRight,80,-30);
        arare = new GUIObject("newGUI/fons_richard",TextAnchor.UpperRight,0,0);
        logo = new GUIObject("newGUI/logo_striker_soccer"+(!GlobalData.isChinos ? string.Empty : "_cn"),TextAnchor.UpperLeft,12,12);
        // These platforms get a KIDS MODE label on bot_kids instead of EDIT TEAMS; the click
        // handler branches on the same test.
        if(GlobalData.isOUYA || GlobalData.isChinos || mobileIntegration.isAmazonConsole()){
            bot_kids = new GUIObject(LocaleManager.getLiteral("KIDS MODE"),TextAnchor.LowerRight,720,24, default_skin.GetStyle("homeminibutton")); 
            ouyalogo = new GUIObject("newGUI/ouyalogo",TextAnchor.LowerLeft,30,100);
        }else{
            bot_kids = new GUIObject(LocaleManager.getLiteral("EDIT TEAMS"),TextAnchor.LowerRight,720,24, default_skin.GetStyle("homeminibutton"));
        }
        buttons.Add(bot_kids);
        bot_friendly = new GUIObject(LocaleManager.getLiteral("FRIENDLY"),TextAnchor.LowerRight,520,24, default_skin.GetStyle("homeminibutton")); 
        buttons.Add(bot_friendly);
        bot_eurocup = new GUIObject(LocaleManager.getLiteral("EUROCUP"),TextAnchor.LowerRight,320,24, default_skin.GetStyle("homeminibutton")); 
        buttons.Add(bot_eurocup);
        bot_penalty = new GUIObject(LocaleManager.getLiteral("PENALTIES"),TextAnchor.LowerRight,120,24, default_skin.GetStyle("homeminibutton")); 
        buttons.Add(bot_penalty);
        // bot_buy exists only when the game is locked at start; CustomGUI tests isUnlocked before
        // touching it.
        if(!GlobalData.isUnlocked){
            bot_buy = new GUIObject(LocaleManager.getLiteral("UNLOCK FULL GAME"),TextAnchor.LowerRight,-45,134, default_skin.GetStyle("homebutton"));
            buttons.Add(bot_buy);
        }
        fb = new GUIObject(string.Empty,TextAnchor.UpperRight,25,22, default_skin.GetStyle("facebookbutton"));
        buttons.Add(fb);
        twitter = new GUIObject(string.Empty,TextAnchor.UpperRight,90,22, default_skin.GetStyle("twitterbutton"));
        buttons.Add(twitter);
        options = new GUIObject(string.Empty,TextAnchor.UpperRight,156,22, default_skin.GetStyle("optionsbutton"));
        buttons.Add(options);
        sound = new GUIObject(string.Empty,TextAnchor.UpperRight,222,22, default_skin.GetStyle("soundbutton"));
        buttons.Add(sound);
        // Loads the second texture of the sound button, used when setTexture(2) shows the muted
        // state.
        sound.loadTexture2("newGUI/boton_nosound");
        games_left = new GUIObject("newGUI/games_left",TextAnchor.UpperLeft,0,357);
        
		// The fractions over 287 and 83 place the number, title and time areas proportionally
		// inside games_left's drawn rect; e.g. the number area starts 15/287 of its width from its
		// left edge.
		games_left_num_rect = new Rect(games_left.rect.x + games_left.rect.width*15f/287f,games_left.rect.y + games_left.rect.height*16f/83f,games_left.rect.width*57/287,games_left.rect.height*57/83);
        games_left_tit_rect = new Rect(games_left.rect.x + games_left.rect.width*86f/287f,games_left.rect.y + games_left.rect.height*20f/83f,games_left.rect.width*138/287,games_left.rect.height*24f/83);
        games_left_time_rect = new Rect(games_left.rect.x + games_left.rect.width*86f/287f,games_left.rect.y + games_left.rect.height*47f/83f,games_left.rect.width*138/287,games_left.rect.height*24f/83);
        credits = new GUIObject(string.Empty,TextAnchor.UpperRight,288,22, default_skin.GetStyle("creditsbutton"));
        buttons.Add(credits);
        buttons.Add(botcontinue); buttons.Add(botexit);
        // Two 0-to-1 tweens lasting one second: the first slides the panels in through
        // startAnimUpdate, and the second starts 0.5 s later and fades the alpha through
        // startAnimUpdate2.
        iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate","time",1,"easetype","easeOutCubic"));
        iTween.ValueTo(gameObject, iTween.Hash("from",0f,"to",1f,"onupdate","startAnimUpdate2","time",1,"delay",0.5f,"easetype","easeOutCubic"));
        audio_active = PlayerPrefs.GetInt("GameAudio",1);
        // Muting sets volume to 0 and also pauses the AudioListener; the sound texture index is
        // set to match (2 muted, 1 audible).
        if(audio_active == 0)
        {
            AudioListener.volume = 0;
            AudioListener.pause = true;
            sound.setTexture(2); 
        }
        else
        {
            AudioListener.volume = 1;
            AudioListener.pause = false;
            sound.setTexture(1);
        }
        games_left_num = GlobalData.getCurrentGamesLeft();
        games_left_limit = PlayerPrefs.GetInt("GamesLeftLimit",4);
        games_left_last_time = PlayerPrefs.GetString("GamesLeftLastTime",String.Empty);
        // An empty stored time is replaced with a fixed default so DateTime.Parse always receives
        // a parseable string.
        if(games_left_last_time == String.Empty) games_left_last_time = "2013-01-01 00:00:00";
        last_time = DateTime.Parse(games_left_last_time);
        mobileIntegration.DisplayMetricsAndroid();
        //banner
        
        if(fistTime) {
            // NumExecutions counts launches; the first launch stores FirstExecutionDate and later
            // ones overwrite LastExecutionDate.
            int numEx = PlayerPrefs.GetInt("NumExecutions",0);
            if(numEx == 0) PlayerPrefs.SetString("FirstExecutionDate",DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
            else PlayerPrefs.SetString("LastExecutionDate",DateTime.Now.ToString("yyyy-MM-dd H:mm:ss"));
            numEx++;
            PlayerPrefs.SetInt("NumExecutions",numEx);
            PlayerPrefs.Save();
            // Every third launch asks for a rating until the game has been voted.
            if(numEx % 3 == 0 && PlayerPrefs.GetInt("GameVoted",0) == 0) votando = true;
            bot_banner_ok = new GUIObject("newGUI/boton_cargar",TextAnchor.MiddleRight,120,90); 
            buttons.Add(bot_banner_ok);
            bot_banner_cancel = new GUIObject("newGUI/boton_borrar",TextAnchor.MiddleRight,220,90); 
            buttons.Add(bot_banner_cancel);
            // Preselects bot_banner_ok, the second-to-last button added, so a pad or keyboard
            // starts on the overlay's accept button.
            button_selected = buttons.Count-2;  
            rectTextBanner = new Rect(Screen.width/2,banda.rect.yMin + 20*yp, Screen.width * 0.45f,60*yp);
            mobileIntegration.askBanner();
            // The banner image is fetched only when id_banner is non-empty after askBanner;
            // otherwise no banner overlay is drawn.
            if(mobileIntegration.id_banner != String.Empty) StartCoroutine(downloadTexture());
            fistTime = false;
        }else button_selected = 1;
    }
	
    public override void CustomUpdate()
    {
        // Polls every frame after a purchase request and reloads main_menu once unlocked, which
        // rebuilds the menu without bot_buy.
        if(waiting_unlock && GlobalData.isUnlocked)
        {
            waiting_unlock = false;
            jumpScene("main_menu");
        }
		
    }
    
    /// <summary>
    /// Waits for the banner download, then sizes it 1.4 times banda's height with its aspect kept,
    /// centered vertically on banda; until then txtBanner stays null and CustomGUI skips drawing
    /// it.
    /// </summary>
    public override IEnumerator downloadTexture()
    {
        WWW www = new WWW("http://www.game-studio.example/images/banners/banner"+mobileIntegration.id_banner+".png");
        while (!www.isDone) yield return www;
        txtBanner = www.texture;
        float h2 = banda.rect.height*1.4f;
        float w2 = txtBanner.width * h2 / txtBanner.height;
        rectBanner = new Rect(Screen.width * 0.05f,banda.rect.y - (h2-banda.rect.height)/2,w2,h2);
    }
    
    /// <summary>
    /// Called by the first iTween with a 0-to-1 value to animate the four panels into place.
    /// </summary>
    public override void startAnimUpdate(float size)
    {
        top.animAppearLeft(size);
        bot.animAppearRight(size);
        rik.animAppearBottom(size);
        tit.animAppearRight(size);
    }
    
    public override void startAnimUpdate2(float size)
    {
        alpharik = size;
    }
    
    public override void CustomGUI()
    {
        // The matrix rotates arare about a fixed fractional point of its own rect at 10 degrees
        // per second (90 degrees after 9 s) and scales it 2.5 times about that point; read right
        // to left, the pivot moves to the origin, rotates, then scales and moves back.
        GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpharik);
        GUI.matrix = 
        Matrix4x4.TRS(new Vector3(arare.rect.width*0.5762926f + arare.rect.xMin, arare.rect.height*0.65625f + arare.rect.yMin, 0), Quaternion.identity, Vector3.one*2.5f)* 
        Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(Time.time*10, new Vector3(0, 0, 1)), Vector3.one) *
        Matrix4x4.TRS(new Vector3(-(arare.rect.width*0.5762926f + arare.rect.xMin), -(arare.rect.height*0.65625f + arare.rect.yMin), 0), Quaternion.identity, Vector3.one);
        
        arare.draw();
        
        // Resets the matrix so everything after arare draws unrotated.
        GUI.matrix = Matrix4x4.identity;
        GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpharik);
        tit.draw();
        top.draw();
        rik.draw();
        bot.draw();
        bar.draw();
        logo.draw();
        GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpharik);
        
        // Disables all menu buttons while a blocking overlay is up; the splash does not block, and
        // GUI.enabled is restored before the overlays draw their own buttons.
        if(goingBack || mobileIntegration.id_banner != String.Empty || votando) GUI.enabled = false;
        if(!is_console){
            if(fb.button())
            {
                fireButtonAnim("facebook",fb.rect);
                Application.OpenURL("http://www.facebook.com/gamestudiopage");
            }
            if(twitter.button())
            {
                fireButtonAnim("twitter",twitter.rect);
                Application.OpenURL("http://www.twitter.com/gamestudiopage");
            }
        }
        if(options.button())
        {
            fireButtonAnim("options",options.rect);
            GlobalData.state = GameState.OPTIONS;
            jumpScene("match_options");
        }
        if(sound.button())
        {
            fireButtonAnim("sound",sound.rect);
            // Flips the texture index between 1 and 2 (state 1 gives 3-1 = 2), then toggles and
            // stores audio_active.
            sound.setTexture(3-sound.state);
            if(audio_active == 0) audio_active = 1;
            else audio_active = 0;
            PlayerPrefs.SetInt("GameAudio",audio_active);
            PlayerPrefs.Save();
            if(audio_active == 0)
            {
                AudioListener.volume = 0;
                AudioListener.pause = true;
            }
            else
            {
                AudioListener.volume = 1;
                AudioListener.pause = false;
            }
        }
        if(credits.button()) 
        {
            fireButtonAnim("credits",credits.rect);
            GlobalData.state = GameState.CREDITS;
            jumpScene("credits");
        }
        if(bot_friendly.button())
        {
            fireButtonAnim("friendly",bot_friendly.rect);
            // Console-style platforms go to controller selection when a joystick was detected at
            // start, or straight to team selection with team 1 on touch and no second controller.
            if(GlobalData.isOUYA || GlobalData.isChinos || mobileIntegration.isAmazonConsole())
            {
                if(joysticks_available) jumpScene("select_controler");
                else{
                    GlobalData.controller_team1 = "touch";
                    GlobalData.controller_team2 = string.Empty;
                    jumpScene("select_team");
                }
                GlobalData.state = GameState.FRIENDLY;
            }
            else jumpScene("friendly_select");
        }
        if(bot_eurocup.button())
        {
            fireButtonAnim("eurocup",bot_eurocup.rect);
            jumpScene("create_competition");
            GlobalData.state = GameState.COMPETITION;   
        }
        if(bot_penalty.button())
        {
            fireButtonAnim("penalty",bot_penalty.rect);
            GlobalData.state = GameState.PENALTIES;
            GlobalData.controller_team1 = "touch";
            GlobalData.controller_team2 = string.Empty;
            jumpScene("PenaltiesLevel");
        }
        // Clicks on bot_kids are ignored during the first second after CustomStart.
        if(bot_kids.button() && (Time.time - start_time > 1))
        {
            if(GlobalData.isOUYA || GlobalData.isChinos || mobileIntegration.isAmazonConsole())
            {
                // Kids mode puts team 1 on pad1 on these two platforms and on touch otherwise, and
                // sets Control to KIDS.
                if(GlobalData.isOUYA || mobileIntegration.isAmazonConsole()) GlobalData.controller_team1 = "pad1";
                else GlobalData.controller_team1 = "touch";
                GlobalData.controller_team2 = string.Empty;
                GlobalData.Control = "KIDS";
                jumpScene("select_team");
                GlobalData.state = GameState.FRIENDLY;
            }
            else
            {
                jumpScene("customize_teams");
                GlobalData.state = GameState.CUSTOMIZE;
            }
            fireButtonAnim("kids",bot_kids.rect);
        }
        if(GlobalData.isOUYA) ouyalogo.draw();
        // The && stops bot_buy from being used once the game is unlocked, which is the only state
        // in which it may be null.
        if(GlobalData.isOUYA || GlobalData.isChinos) if(!GlobalData.isUnlocked && bot_buy.button())
        {
            InAppPayments.requestPurchase("unlock_full_game");
            waiting_unlock = true;
        }
        GUI.enabled = true;
        // Overlay priority is goingBack, then es_AS, then the banner, then the rating prompt, so
        // only one draws per frame.
        if(goingBack)
        {
            GUI.color = Color.black;
            GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0.8f);
            // Dims the menu by stretching asTexture over the whole window tinted black at 0.8
            // alpha.
            GUI.DrawTexture(fullWindowRect,asTexture,ScaleMode.StretchToFill);
            GUI.color = Color.white;
            banda.draw();
            GUI.Label(backRect,LocaleManager.getLiteral("Leaving soon"),"centeredlabel");
            if(botcontinue.button()) goingBack = false;
            // botexit calls goBack while goingBack is already true, which takes the quit path.
            if(botexit.button()) goBack();
        }
        else if(es_AS)
        {
            if(diffTime<3)
            {
                GUI.color = Color.black;
                // Alpha is 3 - diffTime clamped to 1: fully opaque up to diffTime 2, then fading
                // linearly, e.g. 0.5 at 2.5.
                float a = 3-diffTime;
                GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,a);
                if(GUI.color.a>1) GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,1);
                GUI.DrawTexture(fullWindowRect,asTexture,ScaleMode.StretchToFill);
                GUI.color = Color.white;
                a = 3-diffTime;
                GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,a);
                if(GUI.color.a>1) GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,1);
                GUI.DrawTexture(asRect, asTexture, ScaleMode.StretchToFill);
            }
            else
            {
                // Ends the splash for good; asState 2 stops CustomStart from testing esAS again.
                es_AS = false;  
                asState = 2;
            }
        }
        else if(mobileIntegration.id_banner != string.Empty)
        {
            GUI.color = Color.black;
            GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0.8f);
            GUI.DrawTexture(fullWindowRect,asTexture,ScaleMode.StretchToFill);
            GUI.color = Color.white;
            banda.draw();
            
            if(txtBanner != null) GUI.DrawTexture(rectBanner,txtBanner);                            
            GUI.Label(rectTextBanner,mobileIntegration.titulo+"\n\n"+mobileIntegration.descripcion,"upperleftlabelblack");
            if(bot_banner_ok.button())
            {
                Application.OpenURL("http://www.game-studio.example/banner_server.php?id_producto="+mobileIntegration.PRODUCT_ID+"&accion=click&id_banner="+mobileIntegration.id_banner+"&platform="+mobileIntegration.GetCrossPromotionPlatform());
                // Clearing id_banner closes the banner overlay and re-enables the menu buttons on
                // the next frame.
                mobileIntegration.id_banner=string.Empty;
            }
            if(bot_banner_cancel.button())
                mobileIntegration.id_banner=string.Empty;
        }
        else if(votando)
        {
            GUI.color = Color.black;
            GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0.8f);
            GUI.DrawTexture(fullWindowRect,asTexture,ScaleMode.StretchToFill);
            GUI.color = Color.white;
            banda.draw();
            // backRect is moved down 40*yp only for this label and then restored, so the leave
            // confirmation keeps its position.
            var tmp = backRect.y;
            backRect.y += 40*yp;
            GUI.Label(backRect,LocaleManager.getLiteral("rate_itunes"),"centeredlabel");
            backRect.y = tmp;
            if(bot_banner_ok.button())
            {
                // GameVoted 1 stops the every-third-launch prompt in CustomStart.
                PlayerPrefs.SetInt("GameVoted",1);
                PlayerPrefs.Save();
                votando = false;
                Application.OpenURL(GlobalData.getUrlCurrent());
            }
            if(bot_banner_cancel.button()) votando = false;
        }
    }
    
    public override void DoMyWindow(int wid)
    {
    }

    /// <summary>
    /// Back is ignored on OUYA; elsewhere the first call opens the confirmation and the next one
    /// stops tracking, pauses music and quits.
    /// </summary>
    public override void goBack()
    {
        if(GlobalData.isOUYA) return;
        if(!goingBack) goingBack = true;
        else
        {
            mobileIntegration.trackStop();
            MyUnitySingleton.pauseMusic();
            Application.Quit();
        }
    }
    
    /// <summary>
    /// After the base update, the rect is copied to the button whose name equals anim_button_name;
    /// the names match the strings this class passes to fireButtonAnim, and the buy and overlay
    /// buttons have no entry.
    /// </summary>
    public override void buttonUpdate(Rect r)
    {
        base.buttonUpdate(r);
        if(anim_button_name == "friendly") bot_friendly.rect = r;
        else if(anim_button_name == "eurocup") bot_eurocup.rect = r;
        else if(anim_button_name == "facebook") fb.rect = r;
        else if(anim_button_name == "twitter") twitter.rect = r;
        else if(anim_button_name == "options") options.rect = r;
        else if(anim_button_name == "sound") sound.rect = r;
        else if(anim_button_name == "credits") credits.rect = r;
        else if(anim_button_name == "penalty") bot_penalty.rect = r;
        else if(anim_button_name == "kids") bot_kids.rect = r;
    }
}
