/*
 * Upgrade page that spawns one row per tower from TowerFunction.TowerDataList, passing each row an
 * alternating flag. Upgrade_Main charges only when the tower is below MaxLvTower and the token
 * balance covers the cost. It then saves one level, deducts the cost and refreshes every row in
 * the table.
 */
using UnityEngine;

public class _UpgradePage : MonoBehaviour {

	public GameObject prefabs_bar;
	public UITable Table;
	public Texture[] imageBtm;
	public Texture[] imageBar;
	bool flag;
	
	public void initz()
	{

		for(int i = 0;i<_data_editor.CountTower;i++)
		{
			gen(TowerFunction.TowerDataList[i]);
		}


	}
	
	GameObject gen(TowerFunction.TowerData TD)
	{
		GameObject GG = Instantiate(prefabs_bar) as GameObject;
		GG.transform.parent=Table.transform;
		GG.transform.position=Vector3.zero;
		GG.transform.localScale=Vector3.one;
		GG.GetComponent<UpgradeObj>().init(TD,this,flag);
		flag=!flag;
		
		Table.repositionNow=true;
	return GG;
	}
	
	public void Upgrade_Main(UpgradeObj Up)
	{

		if(Up.lv<_data_editor.MaxLvTower)
		{

			if(_data_editor.token>=Up.cost)
			{
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_buyitem);
			// my_towertype is cast directly, so its numeric values must match UpgradeType's.
			UpgradeType C = (UpgradeType)Up.my_towertype;
			_data_editor.SaveData(C,1);
			_manager.mg.ui.changeToken(-(Up.cost));
			Debug.Log("LVUP:"+_data_editor.lv_tower[(int)C]+"Tower:"+Up.my_towertype+"Token:"+_data_editor.token);
			refeshAll();
			}

		}

		// The clicked row is refreshed even when nothing was bought.
		Up.refeshBtm();
	}

	void refeshAll()
	{
		int count = Table.transform.childCount;

		for(int i = 0;i<count;i++)
		{
			UpgradeObj UO = Table.transform.GetChild(i).gameObject.GetComponent<UpgradeObj>();
			UO.refeshBtm();
		}

	}
		
	public void InitChangePost()
	{
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_click);
		_manager.mg.changePost.InitChangePost();
	}
		
	public void close()
	{
		OpenPage_.op.ClosePage();
		
		OpenPage_.op.OpenPage(PageType.StartPage);

	}
}
