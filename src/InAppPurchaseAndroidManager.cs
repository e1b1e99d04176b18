using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wraps the Android Native billing manager behind one lazily created instance that holds a single pair
/// of load callbacks and a single pair of transaction callbacks (the Android twin of InAppPurchaseiOSManager).
/// </summary>
public class InAppPurchaseAndroidManager
{

	public delegate void LoadStoreSuccessCallback ();
	public delegate void LoadStoreFailedCallback ();

	public delegate void TransactionSuccessCallback (GooglePurchaseTemplate purchase);
	public delegate void TransactionFailedCallback (GooglePurchaseTemplate purchase);

	private static InAppPurchaseAndroidManager  _instance = null;

	// Consumable products are consumed right after a purchase so they can be bought again.
	private static Dictionary<string, AndroidPurchaseType> productTypes = new Dictionary<string, AndroidPurchaseType> ();

	public event LoadStoreSuccessCallback loadStoreSuccessCallback;
	public event LoadStoreFailedCallback loadStoreFailedCallback;

	public event TransactionSuccessCallback transactionSuccessCallback;
	public event TransactionFailedCallback transactionFailedCallback;

	public static InAppPurchaseAndroidManager instance {
		get {
			if (_instance == null) {
				_instance = new InAppPurchaseAndroidManager ();
				_instance.Init ();
			}
			
			return _instance;
		}
	}

	void Init () {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.OnStoreLoaded += OnStoreLoaded;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.OnPurchaseFinished += OnPurchaseFinished;
	}	
	
	public static void AddProduct (string productId, AndroidPurchaseType type) {
		productTypes[productId] = type;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(productId);
	}

	public void LoadStore (LoadStoreSuccessCallback _loadStoreSuccessCallback, LoadStoreFailedCallback _loadStoreFailedCallback) {
		loadStoreSuccessCallback = _loadStoreSuccessCallback;
		loadStoreFailedCallback 	= _loadStoreFailedCallback;

		// An already loaded store answers at once, because no load event would arrive to call the
		// callback.
		if (SA_Singleton<AndroidInAppPurchaseManager>.instance.IsStoreLoaded) {
			loadStoreSuccessCallback();
		} else {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore ();
		}
	}
	
	public void BuyProduct (string product_id, TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback) {
		transactionSuccessCallback = _transactionSuccessCallback;
		transactionFailedCallback 	= _transactionFailedCallback;
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(product_id);
	}

	private void OnStoreLoaded (bool success) {
		if (success) {
			Debug.Log("Store loaded, Avaliable products count: " + SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products.Count);
			loadStoreSuccessCallback();
		} else {
			Debug.Log("Failed to load the store :(");
			loadStoreFailedCallback();
		}
	}

	private void OnPurchaseFinished (GooglePurchaseTemplate purchase) {
		Debug.Log("OnPurchaseFinished: " + purchase.SKU + " state: " + purchase.state);

		if (purchase.state == GooglePurchaseState.PURCHASED) {
			AndroidPurchaseType type;
			if (productTypes.TryGetValue(purchase.SKU, out type) && type == AndroidPurchaseType.Consumable) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
			}
			transactionSuccessCallback(purchase);
		} else {
			Debug.Log("Purchase is failed.");
			transactionFailedCallback(purchase);
		}
	}
}
