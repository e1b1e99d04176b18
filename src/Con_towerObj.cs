/*
 * Drives one tower row in the construction panel. init stores the tower data and the owning
 * Con_tower. refeshBtm then works out a button state from the unlocked level, the level in play,
 * the coin balance and whether the tower is broken. It fills in the cost, descriptions and level
 * icons, and picks the button texture for that state. Upgrade hands the row back to Con_tower,
 * which builds or repairs the tower and refreshes all rows.
 */
using System;
using UnityEngine;

	
	public class Con_towerObj : MonoBehaviour {
		TowerFunction.TowerData _TD;
		Con_tower _Cons;
		public towertype my_towertype;
		
		public UITexture ui_bg;
		public UITexture image_icon;
		public UITexture ui_zoom;
		public UIButton utm_up;
		public UITexture[] ui_imageLv;
		public Texture[] image_zoom;
		public Transform _zoom;
		public UILabel text_name;
		public UILabel text_coin;
		public UILabel text_DesData;
		public UILabel text_DesNow;
		public UILabel text_DesNext;
		
		public int lv;
		public int cost;
		bool iszoom=false;
		public void Upgrade(){
			_Cons.Construction_Tower(this);
		}
		public void _Onzoom(){
			iszoom=!iszoom;
			if(iszoom){
				ui_zoom.mainTexture=image_zoom[1];
				ui_zoom.gameObject.GetComponent<TweenScale>().enabled=true;
			}else{
				ui_zoom.mainTexture=image_zoom[0];
				ui_zoom.gameObject.GetComponent<TweenScale>().enabled=false;
			}
		}
		public void init(TowerFunction.TowerData TD,Con_tower cons,bool flag){
			_Cons=cons;
			_TD=TD;
			my_towertype= TD._towertype;
			refeshBtm();
			text_name.text=_TD._Name;
			image_icon.mainTexture=Resources.Load("Upgrade/"+TD._towertype.ToString())as Texture;
			if(flag){
				ui_bg.mainTexture=_Cons.imageBar[1];
			}
			for(int i=0;i<_data_editor.lv_tower[(int)_TD._towertype];i++){
				ui_imageLv[i].gameObject.SetActive(true);
			}
		}
		public btmTypeCons refeshBtm(){
			int lvMain=_data_editor.lv_tower[(int)_TD._towertype];
			// Later checks override earlier ones, so repair beats full, full beats cannot, and
			// cannot beats have.
			btmTypeCons btctemp=btmTypeCons.can;
			if(lvMain==0){
				text_coin.text="Not Unloack Tower";
				btctemp=btmTypeCons.nothave;
			}else{
				lv=_manager.mg.tower.TowerLvPlaying[(int)_TD._towertype];
				if(lv<_data_editor.MaxLvTower){
				cost=_TD.TowerUpgradeDataList[lv]._Coin;
				text_coin.text=cost.ToString("#,##0")+" Coins";
				}else{
				cost=0;
				text_coin.text="Maximum Level";
				}
				if(lv==0){
				btctemp=btmTypeCons.have;
				}
				if(_manager.Coin<cost){
				btctemp=btmTypeCons.cannot;
				}
				// For example, unlocked level 3 with level 3 in play gives full, even when
				// MaxLvTower is higher.
				if(lv>=_data_editor.lv_tower[(int)_TD._towertype]){
				btctemp=btmTypeCons.full;
				}
			}
			if(_manager.mg.tower._checkTowerBoken(my_towertype)){
				Debug.Log("Check Repair");
				// Repair costs 30% of all coins spent on this tower, truncated, so 1,000 spent
				// gives 300.
				cost=(int)(_data_editor.CostUse_tower[(int)my_towertype]*0.3f);
				Debug.Log(cost);
				Debug.Log(_data_editor.CostUse_tower[(int)my_towertype]);
				text_coin.text="Repair "+cost.ToString("#,##0")+" Coins";
				btctemp=btmTypeCons.repair;
			}

			// The description is comma-separated. Part 0 is static text, and part 1 is a template
			// in which @C and @T take an upgrade level's count and time.
			string[] _temp=_TD._Description.Split(',');
			text_DesData.text=_temp[0];
			// Current stats come from entry lv-1 and next-level stats from entry lv. At level 0
			// only the next line shows, and at MaxLvTower only the current one shows.
			if(lv-1>=0){
				text_DesNow.gameObject.SetActive(true);
				string katext1=_temp[1].Replace("@C",_TD.TowerUpgradeDataList[lv-1]._Count.ToString());
				katext1=katext1.Replace("@T",_TD.TowerUpgradeDataList[lv-1]._Time.ToString());
				text_DesNow.text=katext1;
			}else{
				text_DesNow.gameObject.SetActive(false);
			}
			if(lv<_data_editor.MaxLvTower){
				text_DesNext.gameObject.SetActive(true);
			string katext2=_temp[1].Replace("@C",_TD.TowerUpgradeDataList[lv]._Count.ToString());
				katext2=katext2.Replace("@T",_TD.TowerUpgradeDataList[lv]._Time.ToString());

				text_DesNext.text="Next Level:"+katext2;
			}else{
				text_DesNext.gameObject.SetActive(false);
			}
			Debug.Log("LVMAIN"+lvMain.ToString()+"_TD._towertype"+_TD._towertype.ToString());
			for(int i=0;i<_data_editor.MaxLvTower;i++){
					ui_imageLv[i].enabled=false;
			}
			for(int i=0;i<lv;i++){
				ui_imageLv[i].enabled=true;
			}
			// The enum value indexes imageBtm, so that array must follow btmTypeCons order.
			utm_up.gameObject.GetComponent<UITexture>().mainTexture=_Cons.imageBtm[(int)btctemp];
			if(btctemp==btmTypeCons.can||btctemp==btmTypeCons.have||btctemp==btmTypeCons.repair){
				utm_up.isEnabled=true;
			}else{
				utm_up.isEnabled=false;
			}
			return btctemp;
		}
	}
