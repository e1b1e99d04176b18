/*
 * Shows one tower's upgrade row. init binds the tower data and the owning _UpgradePage. refeshBtm
 * reads the tower level and the token balance from _data_editor and sets the cost text, the
 * description lines, the level pips and the button's state and texture. Clicking the button hands
 * this row back to the page's Upgrade_Main.
 */
using UnityEngine;

public class UpgradeObj : MonoBehaviour {

	TowerFunction.TowerData _TD;
	_UpgradePage _Up;
	
	public towertype my_towertype;
	public UITexture image_icon;
	public UITexture ui_bg;
	public UIButton utm_up;
	public UITexture[] ui_imageLv;
	public UILabel text_name;
	public UILabel text_coin;
	public UILabel text_DesData;
	public UILabel text_DesNow;
	public UILabel text_DesNext;
	
	public int lv;
	public int cost;
	
	public UITexture ui_zoom;
	
	public Texture[] image_zoom;
	
	bool iszoom ;
	public void _Onzoom()
	{
		// Each click flips between the two zoom textures, and the scale tween runs only in the
		// zoomed state.
		iszoom = !iszoom;
		
		if(iszoom)
		{
			ui_zoom.mainTexture = image_zoom[1];
			ui_zoom.gameObject.GetComponent<TweenScale>().enabled = true;
		}else{
			ui_zoom.mainTexture = image_zoom[0];
			ui_zoom.gameObject.GetComponent<TweenScale>().enabled = false;
		}
		
	}
	
	public void Upgrade()
	{
		_Up.Upgrade_Main(this);
	}
	
	public void init(TowerFunction.TowerData TD,_UpgradePage up,bool flag)
	{	
		_Up = up;
		
		_TD = TD;
		refeshBtm();
		my_towertype = TD._towertype;
		text_name.text = _TD._Name;
		image_icon.mainTexture = Resources.Load("Upgrade/" + TD._towertype.ToString()) as Texture;
		
		if(flag)
		{
			// When flag is set, the background uses the page's second bar image.
			ui_bg.mainTexture = _Up.imageBar[1];
		}
			
	}
	
	
	public btmTypeCons refeshBtm()
	{
		
		lv = _data_editor.lv_tower[((int)_TD._towertype)];
		
		
		Debug.Log(_TD._towertype + " : " + lv);
		
		
		// The cost is the token price of the next level, indexed by the current level: at level 2
		// it reads entry 2 of TowerUpgradeDataList.
		if(lv < _data_editor.MaxLvTower)
		{
			cost = _TD.TowerUpgradeDataList[lv]._Token ;
			text_coin.text = cost + " Tokens";
		}else{
			cost = 0;
			text_coin.text = "Maximum Level";
		}
		
		
		
		// Later checks override earlier ones, which sets the priority: full beats cannot, cannot
		// beats have (level 0), and have beats can.
		btmTypeCons setcondition = btmTypeCons.can;
		if(_data_editor.lv_tower[((int)_TD._towertype)] == 0 )
		{
				setcondition = btmTypeCons.have;
		}
				
		if(_data_editor.token < cost)
		{
			setcondition = btmTypeCons.cannot;
		}
		

		
		if(lv >= _data_editor.MaxLvTower)
		{
			setcondition = btmTypeCons.full;
		}
		

		
		
		// The description is split on commas. Part 0 is fixed text, and part 1 is a template where
		// @C and @T become the count and time of a level.
		string[] s = _TD._Description.Split(',');
		text_DesData.text = s[0];
		
		
		
		// The current line uses the entry for the level already bought, lv-1, so it is hidden at
		// level 0.
		if(lv-1 >= 0)
		{
			text_DesNow.gameObject.SetActive(true);
			string a = s[1].Replace("@C",_TD.TowerUpgradeDataList[lv-1]._Count.ToString());
		    a = a.Replace("@T",_TD.TowerUpgradeDataList[lv-1]._Time.ToString());
			text_DesNow.text = a;
		}else{
			text_DesNow.gameObject.SetActive(false);
		}
		
		
		if(lv < _data_editor.MaxLvTower)
		{
			text_DesNext.gameObject.SetActive(true);
			string b = s[1].Replace("@C",_TD.TowerUpgradeDataList[lv]._Count.ToString());
		    b = b.Replace("@T",_TD.TowerUpgradeDataList[lv]._Time.ToString());
			text_DesNext.text = "Next Level:" + b;
		}else{
			text_DesNext.gameObject.SetActive(false);
		}
		
		
		
		// All MaxLvTower pips are cleared, then the first lv are lit; at level 3, pips 0 to 2
		// show.
		for(int i =0;i<_data_editor.MaxLvTower;i++)
		{
			ui_imageLv[i].enabled = false;		
		}
		
		for(int i =0;i<lv;i++)
		{
			ui_imageLv[i].enabled = true;		
		}
		
		// The button texture is picked by the condition's enum value used as an index into
		// imageBtm.
		utm_up.gameObject.GetComponent<UITexture>().mainTexture = _Up.imageBtm[((int)setcondition)];
		
		
		
		// Only can and have leave the button clickable; cannot and full disable it.
		if(setcondition == btmTypeCons.can || setcondition == btmTypeCons.have)
		{
			utm_up.isEnabled = true;
		}else{
			utm_up.isEnabled = false;
		}
		

		
		return setcondition;
		
	}
	
}
