using System;
using System.Collections.Generic;
using UnityEngine;

// The game's calls to the Android activity (tracking, billing, screen metrics), through the one
// Banners sets up. Without an activity nothing is tracked and nothing is bought.
public static class mobileIntegration
{
	public static bool isLite { get { return GlobalData.isLite; } }
	public static bool adsRemoved = false;
	public static float XDPI = 160f;

	// Cross-promotion banner shown by the main menu while id_banner is not empty (see askBanner).
	public static string id_banner = string.Empty;
	public static string titulo = string.Empty;
	public static string descripcion = string.Empty;
	public static int PRODUCT_ID = 0;

	// Banners is set up once, before the first call that needs the activity.
	static AndroidJavaObject activity { get { Banners.inicializar(); return Banners.currentActivity; } }

	// Asks the studio's banner server once per run (the main menu's first load): codigo 1 fills
	// id_banner, titulo and descripcion; no answer leaves them empty.
	public static void askBanner(){
		try {
			bool ok = false;
			Dictionary<string, object> r = (Dictionary<string, object>)fastJSON.JsonParser.JsonDecode(HTTPRequest.getResponse("http://www.game-studio.example/banner_server.php?id_producto="+PRODUCT_ID+"&accion=impresion&platform="+GetCrossPromotionPlatform()), ref ok);
			if(ok && r["codigo"].ToString() == "1"){
				titulo = r["titulo"].ToString();
				descripcion = r["descripcion"].ToString();
				id_banner = r["id_banner"].ToString();
			}
		} catch(Exception) {
		}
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
		if(activity != null) Banners.autoHideAd(time);
	}

	public static void trackPageView(string page){
		if(activity != null) activity.Call("trackPageView", page);
	}

	public static void trackStop(){
		if(activity != null) activity.Call("trackStop");
	}

	public static string initInapps(string skus, string skusNonConsumables, bool ouya){
		return activity != null ? activity.Call<string>("initInapps", skus, skusNonConsumables, ouya) : null;
	}

	public static void startPurchaseInApp(string product){
		if(activity != null) activity.Call("startPurchaseInApp", product);
	}

	public static void startPurchaseInAppOUYA(string product){
		if(activity != null) activity.Call("startPurchaseInAppOUYA", product);
	}

	public static void unityMessageRead(){
		if(activity != null) activity.Call("unityMessageRead");
	}

	public static void restorePurchases(){
		if(activity != null) activity.Call("restorePurchases");
	}

	public static bool receivedQueryProducts(){
		return activity != null && activity.Call<bool>("receivedQueryProducts");
	}

	public static bool purchased(string product){
		return activity != null && activity.Call<bool>("purchased", product);
	}

	public static bool purchasedConsume(string product){
		return activity != null && activity.Call<bool>("purchasedConsume", product);
	}

	// Pending (InAppPayments.STATE_PENDING) while there is no activity to answer.
	public static int getResponseState(){
		return activity != null ? activity.Call<int>("getResponseState") : InAppPayments.STATE_PENDING;
	}

	public static string getSKU(){
		return activity != null ? activity.Call<string>("getSKU") : string.Empty;
	}
}
