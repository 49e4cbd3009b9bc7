using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = System.Array;
using String = System.String;

/// <summary>
///  InApp Billing script.
///  This script should be instantiated once in your whole game, 
///  never destroyed and calling DontDestroyOnLoad(gameObject);
///  <b> How to use: </b><br/>
///  
///	 <b> Initialize </b> <br/>
///  To initialize inapp requests and querys for products, you must call InAppPayments.retrieveInAppPrices(); 
///  before any usage of the InApp Billing.<br/><br/>
/// 
///  <b> Buy a product </b> <br/>
///  To buy a product, call requestPurchase("sku_id").<br/><br/>
///  
///  <b> Restore purchases </b> <br/>
///  To restore purchases call mobileIntegration.restorePurchases(); The restored purchases arrive in: <br/>
///  purchaseRestoreCallback(string productList);
///  purchaseRestoreCallbackSingleProduct(string product); <br/>
///  These callbacks iterate the restored products and call the purchase callback to update the state for each sku id.<br/><br/>	
///  
///  <b> Access to purchase callbacks </b> <br/>
///  The next methods manage the purchase state:<br/>
///  purchaseCompleteCallback(string productId); <br/>
///  purchaseCancelledCallback(string productId); <br/>
///   purchaseErrorCallback(string productId); <br/><br/>
///  
///  These methods are called when an user buys and/or restores an InApp product, and receive the sku id.<br/><br/>
///  
///  <b> Sku constant allocation </b> <br/>
///  To have a single place to centralize your sku ids, you can use the static strings of this script, and pass
///  them each time you buy with requestPurchase("sku_id");
///  
/// Example usage: <br/>
/// InAppPayments.requestPurchase(InAppPayments.extra_games);
/// </summary>
[Serializable]
public class InAppPayments : MonoBehaviour
{
	
	[NonSerialized]
	private static InAppPayments instance;
	
	private bool has_paused = true;
	
	public int previousTime;
	
	[NonSerialized]
	public static int responseCode;
	
	/// <summary>
	/// Default catalogue and prices; each name_id must match a sku string used for purchases.
	/// </summary>
	[NonSerialized]
	public static InAppProduct[] ProductsList = new InAppProduct[]{new InAppProduct(1, "5_extra_games", "Get 4 extra games", "Get 4 extra games desc", "0.50 EUR", String.Empty, false), new InAppProduct(2, "team_editor", "Team editor", "Team editor desc", "1.70 EUR", String.Empty, true)};
	
	[NonSerialized]
	public static string extra_games = "5_extra_games";
	
	[NonSerialized]
	public static string team_editor = "team_editor";
	
	[NonSerialized]
	public static bool extra_games_awarded = false;
	
	[NonSerialized]
	public static bool is_enabled = false;
	
	[NonSerialized]
	public static string skuCode = String.Empty;
	
	[NonSerialized]
	public static string last_product_id = String.Empty;
	
	[NonSerialized]
	public static bool query_products_received = false;
	
	[NonSerialized]
	private static bool response_received = true;
	
	[NonSerialized]
	public const int STATE_COMPLETE_OK = 0;
	
	[NonSerialized]
	public const int STATE_PENDING = 1;
	
	[NonSerialized]
	public const int STATE_COMPLETE_CANCEL = 2;
	
	[NonSerialized]
	public const int STATE_COMPLETE_FAIL = 3;
	
	[NonSerialized]
	public const int STATE_COMPLETE_RESTORE = 4;
	
	public static InAppPayments GetInstance()
	{
		return instance;
	}
	
	public virtual void Awake()
	{
		// Keeps a single instance across scene loads: a later copy destroys its own GameObject, so
		// only the first one survives and receives the platform callbacks.
		if (!((instance == null)) && !((instance == this)))
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public virtual void OnApplicationPause()
	{
		this.has_paused = true;
	}
	
	public static void requestPurchase(string name)
	{
		// The state is set to pending before the platform call, and the id is remembered because
		// the OUYA polling in Update uses last_product_id to detect completion.
		response_received = false;
		responseCode = STATE_PENDING;
		last_product_id = name;
		if (GlobalData.isOUYA)
		{
			mobileIntegration.startPurchaseInAppOUYA(convertOUYA(name));
		}
		else
		{
			mobileIntegration.startPurchaseInApp(name);
		}
	}
	
	private static string convertOUYA(string idprod)
	{
		// Only the extra games sku is renamed, and only on OUYA. Purchase start and consume
		// polling both go through this mapping, so they always agree on the id.
		return ((!(GlobalData.isOUYA) || !(idprod == "5_extra_games"))?idprod:"striker_soccer_euro_extra_games");
	}
	
	public virtual void purchaseCompleteCallback(string productId)
	{
		response_received = true;
		mobileIntegration.unityMessageRead();
		// A result of 0 means success; inAppbillingCallback ignores any other value.
		inAppbillingCallback(productId, 0);
	}
	
	public virtual void purchaseCancelledCallback(string productId)
	{
		response_received = true;
		mobileIntegration.unityMessageRead();
		responseCode = STATE_PENDING;
	}
	
	public virtual void purchaseErrorCallback(string productId)
	{
		response_received = true;
		mobileIntegration.unityMessageRead();
		responseCode = STATE_PENDING;
	}
	
	public virtual void purchaseRestoreCallbackSingleProduct(string product)
	{
		inAppbillingCallback(product, 0);
	}
	
	public virtual void purchaseRestoreCallback(string productList)
	{
		mobileIntegration.unityMessageRead();
		// productList must parse as a JSON array of sku strings; any other shape makes this cast
		// throw.
		UnityScript.Lang.Array products = (UnityScript.Lang.Array)JSONParse.JSONParse(productList);
		int i = 0;
		for (; i < products.Count; i++)
		{
			inAppbillingCallback((string)products[i], 0);
		}
	}
	
	public virtual void productsLoadedCallback()
	{
	}
	
	/// <summary>
	/// Linear search by sku id; returns null when nothing matches.
	/// </summary>
	public static InAppProduct getInAppProduct(string productId)
	{
		InAppProduct[] tempItemNodeList = ProductsList;
		int i = 0;
		int l = tempItemNodeList.Length;
		for (; i < l;
				i++)
		{
			InAppProduct node = tempItemNodeList[i];
			if (node.name_id == productId)
			{
				return node;
			}
		}
		return null;
	}
	
	/// <summary>
	/// To manage your sku constants, call buy with the constants created to every inapp sku, where this method will check them to call the apropiate action for the bought product.
	/// </summary>
	/// <param name='code'>
	/// Code.
	/// </param>
	/// <param name='result'>
	/// Result.
	/// </param>
	public static void inAppbillingCallback(string code, int result)
	{
		// Ids are compared against the static sku fields, so changing those strings changes what
		// gets awarded. Unknown ids are ignored.
		if (result == 0)
		{
			if (code == extra_games)
			{
				Debug.Log("Awarding extra_games");
				extra_games_awarded = true;
			}
			else
			{
				if (code == team_editor)
				{
					Debug.Log("Awarding team_editor");
					GlobalData.isEditorOpen = true;
				}
				else
				{
					if (code == "unlock_full_game")
					{
						Debug.Log("Unlock game");
						GlobalData.unlockGame();
					}
				}
			}
		}
	}
	
	public virtual void Start()
	{
		if (!(GlobalData.isChinos))
		{
			retrieveInAppPrices();
			if (!(GlobalData.isOUYA))
			{
				// Purchases are restored on every start except on OUYA, whose unlock is checked in
				// Update instead.
				mobileIntegration.restorePurchases();
			}
		}
		if (!(GlobalData.isLite))
		{
			// Non-lite builds open the editor whether or not team_editor was bought.
			GlobalData.isEditorOpen = true;
		}
		
	}
	
	public virtual void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus && this.has_paused)
		{
			this.has_paused = false;
		}
	}
	
	public virtual void Update()
	{
		// The OUYA unlock check runs once: query_products_received latches after the first answer
		// from the platform.
		if (GlobalData.isOUYA && !(GlobalData.isUnlocked) && !(query_products_received) && (mobileIntegration.receivedQueryProducts()))
		{
			if ((mobileIntegration.purchased("unlock_full_game")))
			{
				GlobalData.isUnlocked = true;
				GlobalData.unlockGame();
			}
			query_products_received = true;
		}
		// Polling runs at most once per whole second of real time. For example, at 3.7 s
		// previousTime becomes 3, and the next poll happens at 4.0 s.
		if (!(Mathf.Floor(Time.realtimeSinceStartup) <= this.previousTime))
		{
			this.previousTime = (int)(Mathf.Floor(Time.realtimeSinceStartup));
			if (GlobalData.isOUYA)
			{
				if ((responseCode == STATE_PENDING) && (mobileIntegration.purchasedConsume(convertOUYA(last_product_id))))
				{
					responseCode = STATE_COMPLETE_OK;
					purchaseCompleteCallback(last_product_id);
				}
			}
			else
			{
				// On other platforms the state and sku are read again each second and dispatched.
				// The pending state does nothing.
				responseCode = mobileIntegration.getResponseState();
				skuCode = mobileIntegration.getSKU();
				switch (responseCode)
				{
					case STATE_COMPLETE_OK:
						purchaseCompleteCallback(skuCode);
						break;
					case STATE_PENDING:
						break;
					case STATE_COMPLETE_CANCEL:
						purchaseCancelledCallback(skuCode);
						break;
					case STATE_COMPLETE_FAIL:
						purchaseErrorCallback(skuCode);
						break;
					case STATE_COMPLETE_RESTORE:
						purchaseRestoreCallback(skuCode);
						break;
				}
			}
		}
	}
	
	public static InAppProduct getProductByNameID(string name_id)
	{
		int i;
		
		i = 0;
		
		for (; i < ProductsList.Length; i++)
		{
			if (ProductsList[i].name_id == name_id)
			{
				return ProductsList[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// The only method you need to call for initializing InApps and getting prices and availability from products.
	/// </summary>
	public static void retrieveInAppPrices()
	{
		String strSkus = "[";
		String strSkusNonConsumibles = "[";
		int i = 0;
		for (; i < ProductsList.Length; i++)
		{
			// "[" alone has length 1, so the comma is only added once an id has been appended. Two
			// products give ["5_extra_games","team_editor"].
			if (strSkus.Length > 2)
			{
				strSkus += ",";
			}
			strSkus += "\"" + ProductsList[i].name_id + "\"";
			if (strSkusNonConsumibles.Length > 2)
			{
				strSkusNonConsumibles += ",";
			}
			if (ProductsList[i].permanent)
			{
				strSkusNonConsumibles += "\"" + ProductsList[i].name_id + "\"";
			}
		}
		strSkus += "]";
		strSkusNonConsumibles += "]";
		String strJson = mobileIntegration.initInapps(strSkus, strSkusNonConsumibles, GlobalData.isOUYA);
		// A null or blank reply leaves the default prices in ProductsList.
		if ((!(strJson == null)) && !(strJson.Trim() == String.Empty))
		{
			Debug.Log("retrieveInAppPrices JSON = " + strJson);
			// The reply must be a JSON object that maps sku id to price string. Products missing
			// from it keep their default price.
			Hashtable customer = (Hashtable)JSONParse.JSONParse(strJson);
			i = 0;
			for (; i < ProductsList.Length; i++)
			{
				if (customer.Contains(ProductsList[i].name_id))
				{
					InAppProduct inApp = ProductsList[i];
					inApp.price = (String)customer[ProductsList[i].name_id];
					// Turns the euro sign into "EUR", the same form the default prices use.
					ProductsList[i].price = ProductsList[i].price.Replace("€", "EUR");
				}
			}
		}
	}
}
