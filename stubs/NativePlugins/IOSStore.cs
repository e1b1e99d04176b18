// Stand-in for IOS Native's StoreKit manager and its result types. The store loads on the next frame with the
// products the game added (title = product id); nothing is ever paid, so a purchase fails and a restore finds
// nothing, on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Error
{
	public int code;
	public string description;

	public ISN_Error(int code, string description)
	{
		this.code = code;
		this.description = description;
	}
}

public class ISN_Result
{
	public bool IsSucceeded { get; private set; }

	public ISN_Result(bool succeeded)
	{
		IsSucceeded = succeeded;
	}
}

public class IOSProductTemplate
{
	public string title { get; private set; }

	public IOSProductTemplate(string id)
	{
		title = id;
	}
}

public class IOSStoreKitResponse
{
	public string productIdentifier;
	public InAppPurchaseState state;
	public ISN_Error error;
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public event Action<ISN_Result> OnStoreKitInitComplete;
	public event Action<ISN_Result> OnRestoreComplete;
	public event Action<IOSStoreKitResponse> OnTransactionComplete;

	public bool IsStoreLoaded { get; private set; }
	public readonly List<IOSProductTemplate> products = new List<IOSProductTemplate>();

	readonly List<string> productIds = new List<string>();

	public void addProductId(string id)
	{
		if (!productIds.Contains(id)) {
			productIds.Add(id);
		}
	}

	public void loadStore()
	{
		Debug.Log("StoreKit: loading " + productIds.Count + " products");
		Engine.Later(() => {
			products.Clear();
			foreach (string id in productIds) {
				products.Add(new IOSProductTemplate(id));
			}
			IsStoreLoaded = true;
			// OnStoreKitInitComplete always reports success here, even when no product was added.
			// IOS Native reports a failed result when the App Store product request fails.
			if (OnStoreKitInitComplete != null) {
				OnStoreKitInitComplete(new ISN_Result(true));
			}
		});
	}

	public void buyProduct(string id)
	{
		Debug.Log("StoreKit: buy " + id);
		IOSStoreKitResponse response = new IOSStoreKitResponse();
		response.productIdentifier = id;
		response.state = InAppPurchaseState.Failed;
		response.error = new ISN_Error(2, "payment not made");
		Engine.Later(() => {
			if (OnTransactionComplete != null) {
				OnTransactionComplete(response);
			}
		});
	}

	public void restorePurchases()
	{
		Debug.Log("StoreKit: restore purchases");
		Engine.Later(() => {
			if (OnRestoreComplete != null) {
				OnRestoreComplete(new ISN_Result(true));
			}
		});
	}
}
