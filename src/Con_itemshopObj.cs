using UnityEngine;

public class Con_itemshopObj : MonoBehaviour {
	public bool isUseToken;
	public UITexture ImageBG;
	public UITexture Select;
	public UITexture Image;
	public UITexture Quick;
	public UILabel _name;
	public UILabel Cost;
	public UIButton Btm;
	public TowerFunction.ShopData MyShopData;
	Con_tower ct;
	public void reinitStart(){
		initStart(MyShopData);
	}
	public void initStart(TowerFunction.ShopData _MyShopData){
		// Appends the weapon type to the button name once; reinitStart passes the same data.
		if(MyShopData!=_MyShopData)Btm.gameObject.name=Btm.gameObject.name+_MyShopData._weapontype.ToString();
		MyShopData=_MyShopData;

		// Marks this item only when it matches the first quick-slot item.
		if(_manager.mg.ui.QuickitemList.Count!=0){
			if(_manager.mg.ui.QuickitemList[0]._weapontype==MyShopData._weapontype){
				Quick.enabled=true;
			}else{
				Quick.enabled=false;
			}
		}

		// Null weapon type, or cost above the player's coins or tokens, disables and greys the
		// button; it is enabled again first, for a balance that has risen since.
		Btm.isEnabled=true;
		Image.color=Color.white;
		Cost.color=Color.white;
		if(_MyShopData._weapontype!=weapontype.Null){
			if(!isUseToken){
				_name.text=MyShopData._Namge;
				Cost.text=MyShopData._Cost.ToString("#,##0")+" Coins";
				Image.mainTexture=_manager.loadimage(MyShopData._weapontype.ToString());
				if(_manager.Coin<MyShopData._Cost){
					Esc();
				}
			}else{
				Image.mainTexture=_manager.mg.ui._imageItemExChange;
				// Token entries show the current token balance instead of a price.
				Cost.text="Now:"+_data_editor.token.ToString("#,##0");
				if(_data_editor.token<MyShopData._Cost){
					Esc();
				}
			}
		}else{
			Esc();
		}
	}
	void Esc(){
		Btm.isEnabled=false;
		Image.color=Color.grey;
		Cost.color=Color.red;
	}
	public void select(){
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_click);
		Select.enabled=true;
		_manager.mg.tower.SelectShop=this;
		btm_click.bc.Btm_onResume();
	}
	public void unselect(){
		Select.enabled=false;
		_manager.mg.tower.SelectShop=null;
	}

}
