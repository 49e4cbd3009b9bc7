/*
 * Shows a cross-promotion banner panel, at most once per game session object. Awake keeps one
 * persistent instance and records the first-launch time in PlayerPrefs. Start asks a banner server
 * for a banner description, and if that banner was never clicked and the time caps allow, a
 * coroutine downloads its image and shows the panel. The OK and cancel buttons hide the panel and
 * record when it was last seen; OK also opens the click URL and adds the banner id to the seen
 * list sent with later requests. All persistent state lives in PlayerPrefs keys shared across
 * these methods.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RenmeTraCrosspromo : MonoBehaviour
{
    public int gameID;

    /// <summary>
    /// Static, so it is the same for every instance; sent in both the impression request and the
    /// click URL.
    /// </summary>
    public static string PLATFORM = "android";

    public bool show_auto = true;

    /// <summary>
    /// Minimum hours between showings, compared in minutes (hour_cap * 60) by
    /// CanSeePromoTimeRestriction.
    /// </summary>
    public int hour_cap = 1;

    /// <summary>
    /// Hours that must pass after the stored first-install time before any banner may show.
    /// </summary>
    public int first_session_hours_cap = 2;

    /// <summary>
    /// Becomes true only after the downloaded sprite is assigned; showPanel checks it, and both
    /// buttons clear it.
    /// </summary>
    [HideInInspector]
    public bool isReadyToShow;

    /// <summary>
    /// Image responsible for the promo 
    /// </summary>
    public Image promoImage;

    /// <summary>
    /// PromoPanel object
    /// </summary>
    public GameObject promoPanel;

    /// <summary>
    /// Singleton Instance
    /// </summary>
    public static RenmeTraCrosspromo Instance;
    /// <summary>
    /// Empty means no banner is pending; it is reset when the banner is not eligible, when the
    /// request fails, and after a click.
    /// </summary>
    private string id_banner = string.Empty;
    private string titulo;
    private string descripcion;

    //Hour of when the game was installed
    private DateTime install_start_time;

    void Awake()
    {
        // don't destroy on load this object
        if (RenmeTraCrosspromo.Instance != null && RenmeTraCrosspromo.Instance != this) {
            Destroy(gameObject);
            return;
        }
        RenmeTraCrosspromo.Instance = this;
        UnityEngine.Object.DontDestroyOnLoad(gameObject);

        //Check if we don't have a installation date time
        string id = PlayerPrefs.GetString("first_install_time", string.Empty);
        // The first launch stores the time as "yyyy/MM/dd HH:mm:ss"; later launches read it back
        // with DateTime.Parse.
        if (id == string.Empty) {
            //In that case set first one with the current time.
            install_start_time = System.DateTime.Now;
            PlayerPrefs.SetString("first_install_time", install_start_time.ToString("yyyy/MM/dd HH:mm:ss"));
        }
        else {
            //If not get back the date on when the app was installed
            install_start_time = System.DateTime.Parse(id);
        }
    }

    void Start()
    {
        preloadPromo();
    }

    /// <summary>
    /// Contacts for a image to show the user when opens the game
    /// </summary>
    private void preloadPromo()
    {
        try {
            // The request carries the product id, platform, system language and the
            // comma-separated list of banner ids clicked so far, built in buttonOKClicked.
            string url = "http://www.banners.example/banner_server.php?id_producto="+gameID+"&accion=impresion&platform="+PLATFORM+"&version="+2+"&lang="+Application.systemLanguage+"&seen="+PlayerPrefs.GetString("CrossPromoBannersSeen", string.Empty);
            string response = HTTPRequest.getResponse(url);
            bool success = false;
            Dictionary<string, object> result = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode(response, ref success);
            // Only a successful parse with codigo "1" selects a banner; a missing key or a bad
            // cast throws into the catch, which clears id_banner.
            if (success && result["codigo"].ToString() == "1") {
                id_banner = result["id_banner"].ToString();
                titulo = result["titulo"].ToString();
                descripcion = result["descripcion"].ToString();
                // The CrossPromoShown key is set only by buttonOKClicked, so a banner dismissed
                // with cancel can come back once the time caps allow.
                int show_already = PlayerPrefs.GetInt("CrossPromoShown"+id_banner, 0);
                if (show_already == 0 && CanSeePromoTimeRestriction()) {
                    StartCoroutine(fetchImageAsyncTask("http://www.banners.example/images/banners/banner"+id_banner+".png"));
                } else {
                    id_banner = string.Empty;
                }
            }
        } catch(Exception) {
            id_banner = string.Empty;
        }
    }

    IEnumerator fetchImageAsyncTask(string url)
    {
        WWW connector = new WWW(url);
        // Yields until the download completes; a null or empty error string counts as success.
        yield return connector;
        //wait for request
        bool success = string.IsNullOrEmpty(connector.error);
        Texture2D tex = null;
        if (success) {
            tex = connector.texture;
            // The sprite covers the whole texture, with a bottom-left pivot and 128 pixels per
            // unit.
            Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128.0f);
            promoImage.sprite = spr;
            isReadyToShow = true;
            // With show_auto false the panel stays hidden until showPanel is called from
            // elsewhere.
            if (show_auto)
                showPanel();
        }
        // Runs on failure too, so the request is released either way.
        connector.Dispose();
    }

    public void showPanel()
    {
        if (isReadyToShow)
            promoPanel.SetActive(true);
    }

    public void buttonOKClicked()
    {
        Application.OpenURL("http://www.banners.example/banner_server.php?id_producto="+gameID+"&accion=click&id_banner="+id_banner+"&platform="+PLATFORM);
        // Marks this banner as clicked and saves, so preloadPromo skips it from now on.
        PlayerPrefs.SetInt("CrossPromoShown"+id_banner, 1);
        PlayerPrefs.Save();
        // Example: a stored list of "3" and a click on banner 7 gives "3,7"; an empty list gives
        // "7".
        string bannersSeen = PlayerPrefs.GetString("CrossPromoBannersSeen", string.Empty);
        if (bannersSeen != string.Empty)
            bannersSeen += ",";
        bannersSeen += id_banner;
        PlayerPrefs.SetString("CrossPromoBannersSeen", bannersSeen);
        // Cleared only after the click URL and the PlayerPrefs keys have used it.
        id_banner = string.Empty;
        promoPanel.SetActive(false);
        isReadyToShow = false;
        RegisterPromoSeen();
    }

    public void buttonCancelClicked()
    {
        promoPanel.SetActive(false);
        isReadyToShow = false;
        RegisterPromoSeen();
    }

    public void RegisterPromoSeen()
    {
        // Written with the default DateTime format and read back by CanSeePromoTimeRestriction
        // with DateTime.Parse.
        PlayerPrefs.SetString("CrossPromoShown-lasttime", System.DateTime.Now.ToString());
    }

    public bool FirstSessionCap()
    {
        // Example: with a cap of 2 it returns true once 120 or more whole minutes have passed
        // since install. Abs makes a clock that runs backwards count by its magnitude.
        if (Mathf.Abs((int)System.DateTime.Now.Subtract(install_start_time).TotalMinutes) >= first_session_hours_cap * 60)
            return true;
        return false;
    }

    /// <summary>
    /// Check if the promo can be seen by the user due to an hour restriction
    /// </summary>
    /// <returns><c>true</c>, if see promo time restriction was caned, <c>false</c> otherwise.</returns>
    public bool CanSeePromoTimeRestriction()
    {
        // Example: with hour_cap 1, a banner last seen 61 minutes ago passes on to
        // FirstSessionCap, but exactly 60 minutes gives false because the test is strict. With no
        // record, only the first-session cap applies.
        string lasttime = PlayerPrefs.GetString("CrossPromoShown-lasttime", string.Empty);
        if (!string.IsNullOrEmpty(lasttime)) {
            DateTime d = System.DateTime.Parse(lasttime);
            int elapsed_minutes = Mathf.Abs((int)System.DateTime.Now.Subtract(d).TotalMinutes);
            if (elapsed_minutes > hour_cap * 60)
                return FirstSessionCap();
            return false;
        }
        else {
            return FirstSessionCap();
        }
    }
}
