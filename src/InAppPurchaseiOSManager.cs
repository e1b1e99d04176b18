/*
 * Wraps IOSInAppPurchaseManager behind a lazily built singleton that subscribes once to its init,
 * transaction and restore events and passes results to callbacks handed in by LoadStore,
 * BuyProduct and RestoreProduct. Each of those calls assigns its callbacks over the stored ones
 * rather than adding to them, so only the latest caller hears later results. BuyProduct and
 * RestoreProduct share one pair of transaction callbacks, and both purchases and restores report
 * through OnTransactionComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchaseiOSManager
{

	//InApp Constants
	public const string dog_diamond_10 = "dog_diamond_10";
	public const string dog_diamond_70 = "dog_diamond_70";
	public const string dog_diamond_150 = "dog_diamond_150";

	public const string dog_diamond_310 = "dog_diamond_310";
	
	public const string dog_diamond_900 = "dog_diamond_900";

	public const string dog_diamond_1900 = "dog_diamond_1900";



	public delegate void LoadStoreSuccessCallback ();
	public delegate void LoadStoreFailedCallback ();
	

	public delegate void TransactionSuccessCallback (IOSStoreKitResponse response);
	public delegate void TransactionFailedCallback (IOSStoreKitResponse response);


	private static InAppPurchaseiOSManager  _instance = null;
	
	public static List<IOSProductTemplate> products {
		get {
			return  IOSInAppPurchaseManager.instance.products;
		}		
	}

	public event LoadStoreSuccessCallback loadStoreSuccessCallback;
	public event LoadStoreFailedCallback loadStoreFailedCallback;

	public event TransactionSuccessCallback transactionSuccessCallback;
	public event TransactionFailedCallback transactionFailedCallback;

	/// <summary>
	/// The first read creates the instance and runs Init, so the plugin events are subscribed once
	/// for the lifetime of this instance.
	/// </summary>
	public static InAppPurchaseiOSManager instance {
		get {
			if (_instance == null) {
				_instance = new InAppPurchaseiOSManager ();
				_instance.Init ();
			}
			
			return _instance;
		}
	}
	
	
	void Init () {
		IOSInAppPurchaseManager.instance.OnStoreKitInitComplete += OnStoreKitInitComplete;
		IOSInAppPurchaseManager.instance.OnTransactionComplete += OnTransactionComplete;
		IOSInAppPurchaseManager.instance.OnRestoreComplete += OnRestoreComplete;
	}	
	
	/// <summary>
	/// Forwards the id to the plugin; the product lists here come from the plugin's products list.
	/// </summary>
	public static void AddProduct (string productId) {
		IOSInAppPurchaseManager.instance.addProductId(productId);
	}
	
	
	
	/// <summary>
	/// When the store is already loaded, the success callback runs at once, inside this call;
	/// otherwise the result arrives later through OnStoreKitInitComplete.
	/// </summary>
	public void LoadStore (LoadStoreSuccessCallback _loadStoreSuccessCallback, LoadStoreFailedCallback _loadStoreFailedCallback) {
		loadStoreSuccessCallback = _loadStoreSuccessCallback;
		loadStoreFailedCallback 	= _loadStoreFailedCallback;

		if (IOSInAppPurchaseManager.instance.IsStoreLoaded) {
			loadStoreSuccessCallback();
		} else {
			IOSInAppPurchaseManager.instance.loadStore ();
		}
	}
	
	/// <summary>
	/// The callbacks given here replace those from any earlier BuyProduct or RestoreProduct call
	/// and receive every later transaction event.
	/// </summary>
	public void BuyProduct (string product_id, TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback) {
		transactionSuccessCallback = _transactionSuccessCallback;
		transactionFailedCallback 	= _transactionFailedCallback;
		
		IOSInAppPurchaseManager.instance.buyProduct(product_id);
	}

	public void RestoreProduct (TransactionSuccessCallback _transactionSuccessCallback, TransactionFailedCallback _transactionFailedCallback) {
		transactionSuccessCallback = _transactionSuccessCallback;
		transactionFailedCallback 	= _transactionFailedCallback;
		
		IOSInAppPurchaseManager.instance.restorePurchases ();
	}
		
	
	
	private void OnStoreKitInitComplete (ISN_Result result) {
		if (result.IsSucceeded) {
			Debug.Log("Inited successfully, Avaliable products count: " + IOSInAppPurchaseManager.instance.products.Count);
			loadStoreSuccessCallback();
		} else {
			Debug.Log("Failed in init Stoke Kit :(");
			loadStoreFailedCallback();
		}
	}


	/// <summary>
	/// This handler only logs the overall result; each restored item reaches the caller through
	/// OnTransactionComplete with state Restored.
	/// </summary>
	private void OnRestoreComplete (ISN_Result result) {
		if (result.IsSucceeded) {
			Debug.Log("OnRestoreComplete");
		} else {
			Debug.Log("Failed in RestoreComplete");
		}
	}

	
	private void OnTransactionComplete (IOSStoreKitResponse response) {
		Debug.Log("OnTransactionComplete: " + response.productIdentifier);
		Debug.Log("OnTransactionComplete: state: " + response.state);

		// Purchased and Restored both call the success callback, and Restored first shows a popup.
		// Failed shows a popup, logs the error code and description, then calls the failure
		// callback. Deferred, and any state not listed, calls nothing.
		switch(response.state) {
		case InAppPurchaseState.Purchased:
			transactionSuccessCallback(response);
			break; 
			
		case InAppPurchaseState.Restored:
			IOSNativePopUpManager.showMessage("Restore Purchases", "Your purchase have been restored.");				
			transactionSuccessCallback(response);
			break;


		case InAppPurchaseState.Deferred:
			break;
			
		case InAppPurchaseState.Failed:
			IOSNativePopUpManager.showMessage("Sorry!", "Purchase is failed.");	
			
			Debug.Log("Transaction failed with error, code: " + response.error.code);
			Debug.Log("Transaction failed with error, description: " + response.error.description);
			
			transactionFailedCallback(response);
			break;
		}
	}


}
