/*
 * Builds the tower and shop panel. Init reparents the page and creates one shop entry per
 * ShopDataList item plus one exchange entry. It then adds one row for each tower type with a
 * nonzero saved level and fills in the mission summary. The tab handlers switch which sub-page is
 * active. Rows call Construction_Tower, which spends coins to build or repair a tower, adds the
 * amount to that tower's spend record, and refreshes every row and shop entry so their enabled
 * states follow the new balance.
 */
using UnityEngine;

public class Con_tower : MonoBehaviour {
	public GameObject prefabs_bar;
	public GameObject prefabs_barShop;
	public GameObject prefabs_barShopEx;
	public UILabel uilable_Header;
	public UITable Table;
	public UIGrid GridShop;
	public Texture[] imageBtm;
	public Texture[] imageBtmMenu;
	public Texture[] imageBtmBuy;
	public Texture[] imageBar;
	public UITexture Mission_Mark;
	public UI2DSprite Mission_uiSprite;
	public UILabel Mission_uiText;
	public UILabel Mission_uiTextMissionCountFinish;
	public UILabel Mission_uiTextCount;
	public UITexture btm_uiTapTower;
	public UITexture btm_uiTapItem;
	public UITexture btm_uiSwip;
	public UITexture btm_BuyAndPlay;
	public GameObject NoTowerUi;
	
	public GameObject _page;
	public GameObject _PageMission;
	public GameObject _PageItem;
	public GameObject _PageConsTower;

	bool Flag=false;
	public void Init(){
		// Deactivating before the reparent and reactivating after it makes the page's components
		// disable and enable again under the new parent.
		_page.SetActive(false);
		_page.transform.parent=gameObject.transform;
		_page.SetActive(true);
		for(int i=0;i<TowerFunction.ShopDataList.Count;i++){
			genShop(TowerFunction.ShopDataList[i],prefabs_barShop);
		}
		// The extra entry uses the exchange prefab with weapontype.Count and a cost of 1, so its
		// button stays enabled only while the balance it checks is at least 1.
		TowerFunction.ShopData _temp=new TowerFunction.ShopData();
		_temp._weapontype=weapontype.Count;
		_temp._Cost=1;
		genShop(_temp,prefabs_barShopEx);

		for(int i=0;i<_data_editor.CountTower;i++){
			if(_data_editor.lv_tower[(int)TowerFunction.TowerDataList[i]._towertype]!=0){
				gen(TowerFunction.TowerDataList[i]);
			}
		}
		checkmission();
	}
	public void _onTapTower(){
		uilable_Header.text="TURRET";
		_PageConsTower.SetActive(true);
		_PageItem.SetActive(false);
		_PageMission.SetActive(false);
	}
	public void _onTapItem(){
		uilable_Header.text="SHOP";
		_PageConsTower.SetActive(false);
		_PageItem.SetActive(true);
		_PageMission.SetActive(false);
	}
	public void _onTapMission(){
		uilable_Header.text="MISSION";
		_PageConsTower.SetActive(false);
		_PageItem.SetActive(false);
		_PageMission.SetActive(true);
	}
	void checkmission(){
		mission_.mission.CheckEvent();
		// Only the first active mission is shown. Its count reads KeepCounts for that mission's
		// kind against its target value, for example "3 / 10".
		Mission_Mark.enabled=mission_.MissionActiveList[0]._finish;
		Mission_uiText.text="\""+mission_.MissionActiveList[0]._description+"\"";
		Mission_uiTextCount.text=mission_.KeepCounts[(int)mission_.MissionActiveList[0].mk]+" / "+mission_.MissionActiveList[0]._value;
		Mission_uiTextMissionCountFinish.text="x"+_manager.MissionFinishCount;
		Mission_uiSprite.sprite2D=mission_.mission.mission_image[(int)mission_.MissionActiveList[0].mk];
		Mission_uiSprite.GetComponent<Ngui_spriteCrop>().Set();

	}
	GameObject gen(TowerFunction.TowerData TD){
		if(NoTowerUi!=null){
			Destroy(NoTowerUi);
		}
		GameObject temp=Instantiate(prefabs_bar)as GameObject;
		temp.transform.parent=Table.transform;
		temp.transform.position=Vector3.zero;
		temp.transform.localScale=Vector3.one;
		
		// Flag flips after each created row, so every second row gets the alternate background
		// imageBar[1].
		temp.GetComponent<Con_towerObj>().init(TD,this,Flag);
		Flag=!Flag;
		Table.repositionNow=true;
		return temp;
	}
	GameObject genShop(TowerFunction.ShopData SD,GameObject bartemp){
		GameObject temp=Instantiate(bartemp)as GameObject;
		temp.transform.parent=GridShop.transform;
		temp.transform.position=Vector3.zero;
		temp.transform.localScale=Vector3.one;
		
		temp.GetComponent<Con_itemshopObj>().initStart(SD);
		GridShop.repositionNow=true;
		return temp;
	}
	void reInitShop(){
		for(int i=0;i<GridShop.transform.childCount;i++){
			 GridShop.transform.GetChild(i).GetComponent<Con_itemshopObj>().reinitStart();
		}
	}
	public void Construction_Tower(Con_towerObj ct){
		// With too few coins nothing is spent, but the row's button is still refreshed below.
		if(_manager.Coin>=ct.cost){
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_buyitem);
			_manager.mg.ui.changeCoin(-ct.cost);
			if(!_manager.mg.tower._checkTowerBoken(ct.my_towertype)){
				_manager.mg.tower.InitConstractTower(ct.my_towertype);
			}else{
				_manager.mg.tower._repairTowerready(ct.my_towertype);
			}
			// This running total of coins spent on the tower is the base for its repair price in
			// Con_towerObj.refeshBtm.
			_data_editor.CostUse_tower[(int)ct.my_towertype]+=ct.cost;
			refeshAll();
		}
		ct.refeshBtm();
	}
	void refeshAll(){
		 for(int i=0;i<Table.transform.childCount;i++){
			 Con_towerObj oct=Table.transform.GetChild(i).gameObject.GetComponent<Con_towerObj>();
			 oct.refeshBtm();
		 }
		reInitShop();
	}
}
