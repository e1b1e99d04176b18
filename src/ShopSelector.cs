/*
 * Holds one in-app item row in the shop. init fills its labels and image from Resources and stores
 * the owning _ShopPage. A buy click hands this row to the shop's CallInApp, but only when
 * refeshBtm reports the item as buyable.
 */
using UnityEngine;

public class ShopSelector : MonoBehaviour {

	public InappType _inapptype;
	public int _Value;
	public UILabel _uiCost;
	public UILabel _uidata;
	public UITexture _uiImage;
	public UIButton _uibtm;
	public string _key;
	public string _strHead;
	
	_ShopPage _shop;
	
	public void init(string key,string Head,int value,InappType inpt,string Title,string Data,string Cost,_ShopPage shop)
	{
		_key = key;
		_strHead = Head;
		_Value = value;
		_inapptype = inpt;
		
		
		_uidata.text = Data;
		_uiCost.text = Cost;
		
		
		_uiImage.mainTexture = Resources.Load("imageInapp/" + key) as Texture;
		
		_shop = shop;
		
		refeshBtm();
		
	}
	
	public bool refeshBtm()
	{
		bool isShop = true;
		
		// A stored 1 under the head key marks the item as owned and disables its buttons. Items of
		// type many stay buyable anyway.
		int s = PlayerPrefs.GetInt(_strHead);	
		if(s == 1)
		{
			_uibtm.isEnabled = false;
						
			if(_uiImage.GetComponent<UIButton>() != null)
				_uiImage.GetComponent<UIButton>().isEnabled = false;
			
			isShop = false;
		}
		
		if(_inapptype == InappType.many)
		{
			isShop = true;
		}
		
		return isShop;
	}
	
	public void _Onbuy()
	{
		if(refeshBtm())
		{
			_shop.CallInApp(this);
		}
		
	}
}
