// Stand-in for Android Native's Google Play billing manager and its inventory and templates. The store loads on
// the next frame with the products the game added (title = SKU); nothing is ever paid, so a purchase fails on the
// next frame. Only a test may mark a product as owned (MarkPurchasedForTest); an owned product shows as purchased
// in the inventory and is delivered when bought, until it is consumed.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidPurchaseType { Consumable, NonConsumable }
public enum GooglePurchaseState { PURCHASED, CANCELED }

public class GoogleProductTemplate
{
	public string SKU;
	public string title;
	public string description = "";
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public GooglePurchaseState state;
}

public class AndroidInventory
{
	public readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal readonly List<string> purchased = new List<string>();

	public bool IsProductPurchased(string sku)
	{
		return purchased.Contains(sku);
	}
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public event Action<bool> OnStoreLoaded;
	public event Action<GooglePurchaseTemplate> OnPurchaseFinished;

	public readonly AndroidInventory inventory = new AndroidInventory();
	public bool IsStoreLoaded { get; private set; }

	readonly List<string> skus = new List<string>();

	public void addProduct(string sku)
	{
		if (!skus.Contains(sku)) {
			skus.Add(sku);
		}
	}

	public void loadStore()
	{
		Debug.Log("Google Play billing: loading " + skus.Count + " products");
		Engine.Later(() => {
			inventory.products.Clear();
			foreach (string sku in skus) {
				GoogleProductTemplate product = new GoogleProductTemplate();
				product.SKU = sku;
				product.title = sku;
				inventory.products.Add(product);
			}
			IsStoreLoaded = true;
			if (OnStoreLoaded != null) {
				OnStoreLoaded(true);
			}
		});
	}

	public void purchase(string sku)
	{
		Debug.Log("Google Play billing: buy " + sku);
		GooglePurchaseTemplate result = new GooglePurchaseTemplate();
		result.SKU = sku;
		result.state = inventory.IsProductPurchased(sku) ? GooglePurchaseState.PURCHASED : GooglePurchaseState.CANCELED;
		Engine.Later(() => {
			if (OnPurchaseFinished != null) {
				OnPurchaseFinished(result);
			}
		});
	}

	public void consume(string sku)
	{
		Debug.Log("Google Play billing: consume " + sku);
		inventory.purchased.Remove(sku);
	}

	// For tests only: the player owns this product from now on.
	public void MarkPurchasedForTest(string sku)
	{
		if (!inventory.purchased.Contains(sku)) {
			inventory.purchased.Add(sku);
		}
	}
}
