/*
 * Forwards banner and interstitial ad requests from the game to the current Android activity
 * through Unity's Java bridge. inicializar must run first, because it fetches the activity into
 * currentActivity; every other call does nothing, or returns a default, while that field is null.
 * Show calls also require mobileIntegration.isLite to be true and mobileIntegration.adsRemoved to
 * be false. showAd records the time in ad_time and clears bannerHidden, and autoHideAd reads both
 * to hide the banner once after a delay.
 */
using UnityEngine;

public static class Banners
{
	public static bool initialized = false;
	public static bool banners_initialized = false;
	public static float ad_time = 0;
	public static bool bannerHidden = false;
	
	public static AndroidJavaObject currentActivity;
	
	
	public static int bannerHeight;
	
	/// <summary>
	/// Runs its body only once; later calls stop at the guard. The thread is attached to the JVM
	/// before the Java class is touched, because JNI calls need an attached thread.
	/// </summary>
	public static void inicializar()
	{
		if(!initialized){
			AndroidJNI.AttachCurrentThread();
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			setupBanner("", "");
			initialized = true;
		}
	}
	
	public static void setupBanner(string banner_key, string position)
	{
		if(currentActivity != null) {
			currentActivity.Call("setupAds", banner_key, position);
		}
	}
	public static void setupInterstitial(string interstitial_key)
	{
		if(currentActivity != null) {
			currentActivity.Call("createInterstitial", interstitial_key);
		}
	}
	
	public static bool isThereBannerAd(){
		return true;
	}
	public static bool isThereInterstitial(){
		return true;
	}
	
	public static bool getAdsEnabled(){
			return true;
	}
	
	
	public static void showAd()
	{
		if(currentActivity != null && mobileIntegration.isLite && !mobileIntegration.adsRemoved){
			ad_time = Time.realtimeSinceStartup;
			// Clearing bannerHidden lets autoHideAd hide this newly shown banner later.
			bannerHidden = false;
			
			currentActivity.Call("showAd");
		}
	}
	
	public static void showAd(Vector2 position)
	{

		if(currentActivity != null && mobileIntegration.isLite && !mobileIntegration.adsRemoved){	
			//check initialization
			if (!banners_initialized) {
				banners_initialized = true;
			}
			
			ad_time = Time.realtimeSinceStartup;
			bannerHidden = false;
			currentActivity.Call("showAd");
			
			
		}
		// The height is read whenever the activity exists, even when the ad gate above fails, so
		// bannerHeight stays current.
		if(currentActivity != null) {
			bannerHeight = currentActivity.Call<int>("getAdHeight");
		}
		
		
	}
	
	public static void showInterstitial()
	{
		if(currentActivity != null && mobileIntegration.isLite && !mobileIntegration.adsRemoved){
			
			currentActivity.Call<bool>("showInterstitial");
		}
	}
	public static void showInterstitial(string unit_id)
	{
		Debug.Log("showInterstitial2 " + unit_id + " " + mobileIntegration.isLite + " " +mobileIntegration.adsRemoved );
		if(currentActivity != null && mobileIntegration.isLite && !mobileIntegration.adsRemoved){
			Debug.Log("showInterstitial3 " + unit_id);
			currentActivity.Call<bool>("showInterstitial", unit_id);
		}
	}
	public static bool isInterstitialReady(){
		if(currentActivity != null) {
			return 	currentActivity.Call<bool>("isInterstitialReady");
		}
		return false;
	}
	public static bool isInterstitialReady(string unit_id){
		if(currentActivity != null) {
			return 	currentActivity.Call<bool>("isInterstitialReady", unit_id);
		}
		return false;
	}
	
	
	public static void showOfferWall()
	{
	}
	
	
	/// <summary>
	/// Hides at most once per showAd. For example, a banner shown at 10 s with time_hide 30 is
	/// hidden on the first call after 40 s; later calls skip until showAd clears bannerHidden. The
	/// timer uses real time, so time scale does not delay it.
	/// </summary>
	public static void autoHideAd(float time_hide){
		if(currentActivity != null) {
			float dt = Time.realtimeSinceStartup - ad_time;
				if(dt > time_hide && !bannerHidden){
					bannerHidden = true;
				
					hideAd();
				}
		}
	}
	
	public static void hideAd()
	{
		Debug.Log("hideAd");
		if(currentActivity != null) {
			currentActivity.Call("hideAd");
		}
	}
	public static void disableAds()
	{
		Debug.Log("disableAds");
		if(currentActivity != null) {
			currentActivity.Call("disableAds");
		}
	}
	
	public static void interstitialDidHid()
	{
		Debug.Log("interstitialDidHid");
	}
	
	
	/// <summary>
	/// When the activity is missing, returns the last cached height, which is 0 before any
	/// successful query.
	/// </summary>
	public static int getAdHeight(){
		
		if(currentActivity != null) {
			bannerHeight = currentActivity.Call<int>("getAdHeight");
		}
		return bannerHeight;
	}
	public static int getAdWidth(){
		int w = 0;
		if(currentActivity != null) {
			w = currentActivity.Call<int>("getAdWidth");
		}
		return w;
	}
	
	
}
