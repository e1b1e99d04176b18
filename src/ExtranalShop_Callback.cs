/*
 * Passes the shop page callback item's value on to changeToken.
 */
using UnityEngine;

public class ExtranalShop_Callback : MonoBehaviour {

	public _ShopPage shoppage = null;
	
	public void getcoin()
	{
		_manager.mg.ui.changeToken(shoppage.getCallbackShop()._Value);
	}
	
	public void getCharAll()
	{
		
	}
}
