// Stand-in for the engine's Java bridge (UnityEngine: AndroidJavaObject, AndroidJavaClass, AndroidJNI) and for the
// game's Android activity (AndroidActivityStandIn): ad calls are recorded, billing answers unpaid (cancelled)
// unless a test calls Approve(sku) itself. Calls holds every call the game makes, "name arg1 arg2 ...", but for the
// queries it polls (get*, is*, received*, purchased*).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal bool activity;

		public void Call(string methodName, params object[] args) => Invoke(methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object r = Invoke(methodName, args);
			return r is null ? default : (ReturnType)Convert.ChangeType(r, typeof(ReturnType));
		}

		object Invoke(string name, object[] args)
		{
			object t = activity ? AndroidActivityStandIn.Instance : null;
			MethodInfo m = t?.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			if (m is null) throw new MissingMethodException("Java method not found: " + name);
			if (!new[] { "get", "is", "received", "purchased" }.Any(name.StartsWith))
				AndroidActivityStandIn.Instance.Calls.Add(string.Join(" ", args.Prepend(name)).TrimEnd());
			return m.Invoke(t, args.Zip(m.GetParameters(), (a, p) => Convert.ChangeType(a, p.ParameterType)).ToArray());
		}

		internal string className;
		/// <summary>
		/// Any static field but UnityPlayer.currentActivity reads as the type's default here,
		/// whereas Unity reads the Java field.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName) =>
			className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (FieldType)(object)new AndroidJavaObject { activity = true } : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { this.className = className; }
	}

	public class AndroidJNI
	{
		/// <summary>
		/// Returns 0 and attaches nothing, whereas Unity attaches the calling thread to the Java
		/// VM.
		/// </summary>
		public static int AttachCurrentThread() => 0;
	}
}

public class AndroidActivityStandIn
{
	public static AndroidActivityStandIn Instance = new AndroidActivityStandIn();
	public List<string> Calls = new List<string>();
	readonly HashSet<string> owned = new HashSet<string>(), approved = new HashSet<string>();
	bool interstitial, queried;
	int state = 1;
	string sku = "", request;

	public void setupAds(string key, string position) { }
	public void showAd() { }
	public void hideAd() { }
	public void disableAds() { }
	public void createInterstitial(string key) { interstitial = true; }
	public bool showInterstitial(string unit) => interstitial;
	public bool isInterstitialReady() => interstitial;
	public int getAdHeight() => 50;
	public int getAdWidth() => 320;
	public void trackPageView(string page) { }
	public void trackStop() { }

	public string initInapps(string skusJson, string nonConsumablesJson, bool ouya)
	{
		queried = true;
		string[] skus = JsonSerializer.Deserialize<string[]>(skusJson);
		return JsonSerializer.Serialize(skus.Distinct().ToDictionary(s => s, s => "0,99 €"), new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}
	public bool receivedQueryProducts() => queried;
	public void startPurchaseInApp(string product) => Request(product);
	public void startPurchaseInAppOUYA(string product) => Request(product);
	void Request(string product)
	{
		request = sku = product;
		state = 2;
		if (approved.Contains(product)) Grant();
	}
	void Grant() { state = 0; owned.Add(request); }

	// Only a test calls this: it approves the product, now or for its next purchase request.
	public void Approve(string product)
	{
		approved.Add(product);
		if (request == product && state == 2) Grant();
	}
	public int getResponseState() => state;
	public string getSKU() => sku;
	public void unityMessageRead() { state = 1; request = null; }
	public void restorePurchases()
	{
		if (owned.Count == 0) return;
		state = 4;
		sku = JsonSerializer.Serialize(owned.OrderBy(s => s));
	}
	public bool purchased(string product) => owned.Contains(product);
	public bool purchasedConsume(string product) => owned.Remove(product);
}
