/*
 * Runs the in-app shop. Init reads products from the "inappkey" resource into the static
 * DataList_Inapp, registers each with the Android purchase manager and loads the store. On success
 * the titles and descriptions are copied in, one-time products already owned are unlocked again,
 * and one selector row is built per store product. A purchase stores the chosen selector and hides
 * the grid while blocking clicks. FinishReturn or FinishReturn_Android restores both, unlocks by
 * head string and clears the selection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shop entry; title and description stay empty until the store has loaded.
/// </summary>
public class inappdatalist
{
	public string _keyInapp,_strHead;
	public int _value;
	public InappType _InappType;
	public string _strTitle,_strData,_strPrice;

	public GooglePurchaseTemplate GPTs;

}

public class _ShopPage : MonoBehaviour {

	public EventDelegate _GetCoin;
	public EventDelegate _GetAllCharacter;
	public bool testCallbackNow;
	public UIButton _restoreBtn;
	public UIGrid grid;
	public GameObject _ShopselectorPerFabs;

	ShopSelector shopSelect_product;

	/// <summary>
	/// Static, so every instance shares one list; LoadDataText clears it before refilling.
	/// </summary>
	public static List<inappdatalist> DataList_Inapp = new List<inappdatalist>();

	/// <summary>
	/// Each lookup scans the whole list, so if an id appears twice the last match wins. Here an
	/// unknown id gives InappType.many.
	/// </summary>
	public InappType GetstrTypeInappkey(string product_id)
	{
		InappType ret_list = InappType.many;
		for(int qr=0;qr<DataList_Inapp.Count;qr++)
		{
			if(DataList_Inapp[qr]._keyInapp==product_id)
			{
			 ret_list = DataList_Inapp[qr]._InappType;
			}
		}	
	return ret_list;
	}

	/// <summary>
	/// An unknown id gives an empty string.
	/// </summary>
	public string GetstrHeadkey(string product_id)
	{
		string ret_list = string.Empty;
		for(int qr=0;qr<DataList_Inapp.Count;qr++)
		{
			if(DataList_Inapp[qr]._keyInapp==product_id)
			{
			 ret_list = DataList_Inapp[qr]._strHead;
			}
		}	
		return ret_list;
	}

	/// <summary>
	/// An unknown id gives -1.
	/// </summary>
	public int GetindexHeadkey(string product_id)
	{
		int ret_list = -1;
		for(int qr=0;qr<DataList_Inapp.Count;qr++)
		{
			if(DataList_Inapp[qr]._keyInapp==product_id)
			{
			 ret_list = qr;
			}
		}	
		return ret_list;
	}

	public void Init()
	{	OpenPage_.op.NotClickAll(true);
	 	LoadDataText();
		_restoreBtn.gameObject.SetActive(false);

	for (int i = 0; i < DataList_Inapp.Count; i++) 
	{;
		// Entries typed "one" are registered as non-consumable, all others as consumable.
		if(GetstrTypeInappkey(DataList_Inapp[i]._keyInapp)==InappType.one)
		{InAppPurchaseAndroidManager.AddProduct(DataList_Inapp[i]._keyInapp, AndroidPurchaseType.NonConsumable);}
		else
		{InAppPurchaseAndroidManager.AddProduct(DataList_Inapp[i]._keyInapp, AndroidPurchaseType.Consumable);}
	}
		InAppPurchaseAndroidManager.instance.LoadStore(LoadStoreSuccessCallback, LoadStoreFailedCallback);
	}
	
	void LoadDataText()
	{
		
		DataList_Inapp.Clear();

		TextAsset data = (TextAsset)Resources.Load("inappkey");
		string[] items = data.text.Split('\n');
		
		for(int i = 0;i<items.Length;i++)
		{
			// Each line has '#'-separated fields: product key, head, integer value, "one" or
			// "many", and price text. Any other type text keeps the default one.
			string[] item = items[i].Split('#');
			
			string keyInApp = item[0];string strHead = item[1];int value = System.Convert.ToInt32(item[2]);InappType InaT = InappType.one;
			if(item[3]=="one"){InaT=InappType.one;}if(item[3]=="many"){InaT=InappType.many;}
			string strPrice = item[4];

			inappdatalist _IADL=new inappdatalist();
			_IADL._keyInapp = keyInApp;
			_IADL._strHead = strHead;
			_IADL._value = value;
			_IADL._strPrice = strPrice;
			_IADL._InappType = InaT;
			DataList_Inapp.Add(_IADL);
		}
	
	}

	void CreSelectorBae(int count)
	{
		// Rows come from the first count entries in list order, with the grid repositioned after
		// each one.
		for (int i = 0; i < count; i++) 
		{
		GameObject GG = Instantiate(_ShopselectorPerFabs, grid.transform.position, Quaternion.identity) as GameObject;
		GG.transform.parent = grid.transform;
		GG.transform.localScale = Vector3.one;
		GG.transform.localPosition = Vector3.zero;
	
		GG.GetComponent<ShopSelector>().init(DataList_Inapp[i]._keyInapp,DataList_Inapp[i]._strHead,DataList_Inapp[i]._value,DataList_Inapp[i]._InappType,DataList_Inapp[i]._strTitle,DataList_Inapp[i]._strData,DataList_Inapp[i]._strPrice,this);

		grid.Reposition();

		}
	}

	public void restore()
	{

	}
	
	public void Close()
	{
		OpenPage_.op.OpenPage(PageType.StartPage);
	}


	public ShopSelector getCallbackShop()
	{
	return shopSelect_product;
	}
	
	public void CallInApp(ShopSelector shopSelect)
	{grid.gameObject.SetActive(false);OpenPage_.op.NotClickAll(true);
		shopSelect_product=shopSelect;
		// With testCallbackNow set, a Purchased response is built locally and passed to
		// FinishReturn, so the unlock runs without contacting the store.
		if(testCallbackNow)
		{
			IOSStoreKitResponse rs = new IOSStoreKitResponse();
			rs.state = InAppPurchaseState.Purchased;
			rs.productIdentifier = shopSelect._key;
			FinishReturn(true,rs);
		}
		else
		{
			InAppPurchaseAndroidManager.instance.BuyProduct(shopSelect_product._key, TransactionSuccessCallback_android, TransactionFailedCallback_android);
		}
		
	}

	void TransactionSuccessCallback_ios(IOSStoreKitResponse response) {
		FinishReturn(true,response);
	}
	
	void TransactionFailedCallback_ios(IOSStoreKitResponse response) {
		FinishReturn(false,response);
	}
	
	void TransactionSuccessCallback_android(GooglePurchaseTemplate response) {
		FinishReturn_Android(true,response);
	}
	void TransactionFailedCallback_android(GooglePurchaseTemplate response) {
		FinishReturn_Android(false,response);
	}

	public void FinishReturn_Android(bool isCanbuy,GooglePurchaseTemplate response)
	{
	// The grid and clicks come back whatever the outcome; only a PURCHASED state unlocks the
	// selected product's head.
	grid.gameObject.SetActive(true);OpenPage_.op.NotClickAll(false);
		if(isCanbuy)
		{
			 if(response.state==GooglePurchaseState.PURCHASED)
			 {
				saveUnlock(shopSelect_product._strHead);
			 }
		}
		else
		{
			Debug.Log("Not Buy");
		}

		if(shopSelect_product!=null)
		{
		shopSelect_product.refeshBtm();
		}

	// The selection is cleared after every result.
	shopSelect_product=null;

	}

	public void FinishReturn(bool isCanbuy,IOSStoreKitResponse response)
	{
		grid.gameObject.SetActive(true);OpenPage_.op.NotClickAll(false);
		if(isCanbuy)
		{
			 if(response.state==InAppPurchaseState.Purchased)
			 {
				saveUnlock(shopSelect_product._strHead);
			 }


			// A restore unlocks every entry whose key equals the response's productIdentifier,
			// independent of the current selection.
			if(response.state==InAppPurchaseState.Restored)
			{
				for(int i=0;i<DataList_Inapp.Count;i++)
				{
					if(response.productIdentifier==DataList_Inapp[i]._keyInapp)
					{
						saveUnlock(GetstrHeadkey(DataList_Inapp[i]._keyInapp));
					}
				}
			}
		}
		else
		{
			Debug.Log("Not Buy");
		}

		if(shopSelect_product!=null)
		{
		shopSelect_product.refeshBtm();
		}

	shopSelect_product=null;

	}

	/// <summary>
	/// Maps a head string to its unlock. "removeads" and the bundle call ShowAdmod(false); "coin"
	/// runs _GetCoin. The bundle also sets the removeads and allchar flags, and an unknown head
	/// does nothing.
	/// </summary>
	public void saveUnlock(string strHead)
	{
		if(strHead=="removeads")
		{
			PlayerPrefs.SetInt("removeads",1);
			_AsdFuntion.ads.ShowAdmod(false);

		}

		if(strHead=="coin")
		{
			_GetCoin.Execute();
		}

		if(strHead=="allchar")
		{
			PlayerPrefs.SetInt("allchar",1);
		}

		if(strHead=="removeadsANDallchar")
		{
			PlayerPrefs.SetInt("removeadsANDallchar",1);
			PlayerPrefs.SetInt("removeads",1);
			PlayerPrefs.SetInt("allchar",1);
			_AsdFuntion.ads.ShowAdmod(false);
		}
	}

	void LoadStoreSuccessCallback () {

	OpenPage_.op.NotClickAll(false);

	int qr=0;
		foreach(var product in SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.products) {

		// Each SKU the store returns must exist in DataList_Inapp; qr counts products so exactly
		// that many rows are built.
		int inde = GetindexHeadkey(product.SKU);
		DataList_Inapp[inde]._strTitle=product.title;
		DataList_Inapp[inde]._strData=product.description;

		// Only one-time products are checked for ownership, and owned ones are unlocked again at
		// every store load.
		if(GetstrTypeInappkey(product.SKU)==InappType.one)
		{
			    if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(product.SKU)) 
				{
					string strhead=GetstrHeadkey(product.SKU);
					saveUnlock(strhead);
				}
		}

			qr++;

		}
	
	CreSelectorBae(qr);

	}
	
	void LoadStoreFailedCallback () {

	// On failure clicks are unblocked but no rows are built.
	OpenPage_.op.NotClickAll(false);
	}
	
}
