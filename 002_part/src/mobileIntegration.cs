using UnityEngine;

// The game's calls to the Android activity (tracking, billing, screen metrics), like Banners.
// Without an activity nothing is tracked and nothing is bought.
public static class mobileIntegration
{
	public static bool isLite { get { return GlobalData.isLite; } }
	public static bool adsRemoved = false;
	public static float XDPI = 160f;

	// Cross-promotion banner shown by the main menu while id_banner is not empty.
	public static string id_banner = string.Empty;
	public static string titulo = string.Empty;
	public static string descripcion = string.Empty;
	public static int PRODUCT_ID = 0;

	static AndroidJavaObject activity;

	static AndroidJavaObject getActivity(){
		if(activity == null){
			AndroidJNI.AttachCurrentThread();
			activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		}
		return activity;
	}

	public static bool isAmazonConsole(){
		return false;
	}

	public static string GetCrossPromotionPlatform(){
		return RenmeTraCrosspromo.PLATFORM;
	}

	// No device to ask here: XDPI keeps Android's baseline density.
	public static void DisplayMetricsAndroid(){
	}

	public static void autoHideAd(float time){
		Banners.autoHideAd(time);
	}

	public static void trackPageView(string page){
		if(getActivity() != null) activity.Call("trackPageView", page);
	}

	public static void trackStop(){
		if(getActivity() != null) activity.Call("trackStop");
	}

	public static string initInapps(string skus, string skusNonConsumables, bool ouya){
		return getActivity() != null ? activity.Call<string>("initInapps", skus, skusNonConsumables, ouya) : null;
	}

	public static void startPurchaseInApp(string product){
		if(getActivity() != null) activity.Call("startPurchaseInApp", product);
	}

	public static void startPurchaseInAppOUYA(string product){
		if(getActivity() != null) activity.Call("startPurchaseInAppOUYA", product);
	}

	public static void unityMessageRead(){
		if(getActivity() != null) activity.Call("unityMessageRead");
	}

	public static void restorePurchases(){
		if(getActivity() != null) activity.Call("restorePurchases");
	}

	public static bool receivedQueryProducts(){
		return getActivity() != null && activity.Call<bool>("receivedQueryProducts");
	}

	public static bool purchased(string product){
		return getActivity() != null && activity.Call<bool>("purchased", product);
	}

	public static bool purchasedConsume(string product){
		return getActivity() != null && activity.Call<bool>("purchasedConsume", product);
	}

	// Pending (InAppPayments.STATE_PENDING) while there is no activity to answer.
	public static int getResponseState(){
		return getActivity() != null ? activity.Call<int>("getResponseState") : InAppPayments.STATE_PENDING;
	}

	public static string getSKU(){
		return getActivity() != null ? activity.Call<string>("getSKU") : string.Empty;
	}
}
