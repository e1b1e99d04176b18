/*
 * Lets the player move towers between posts, storing each tower's post as a PlayerPrefs string
 * under "post_" plus the tower type name. InitChangePost spawns the prefab, points the shared
 * raycaster at the "changepost" layer and routes its hits to hitchange. The first hit picks the
 * tower on the touched post and highlights the slots. The second hit moves that tower to the
 * touched post, swaps it with the tower already there, and clears the highlights.
 */
using UnityEngine;
public class ChangePostTower : MonoBehaviour {

	public GameObject _prefabs;
	string _changeto;
	towertype _mychangeTW;
	bool isSelected = false;

	public BasePosition[] _basepostList;
	/// <summary>
	/// Checks every tower type in order and returns the last one whose stored post equals the given
	/// name, or _NULL when none matches.
	/// </summary>
	public towertype Get_TowerStayInPost(string check_thispost){
		towertype _temp=towertype._NULL;
		for(int i=0;i<_data_editor.CountTower;i++){
			string _tw=((towertype)i).ToString();
			string _Posttower=PlayerPrefs.GetString("post_"+_tw);
			if(check_thispost==_Posttower){
				_temp=(towertype)i;
			}
		}
		return _temp;
	}
	public void ChangeTower(towertype tw,string changeto){
		if(Get_TowerStayInPost(changeto)==tw){
			PlayerPrefs.SetString("post_"+tw.ToString(),changeto);
		}else{
			// The tower on the target post receives tw's previous post, which is read before the
			// next line overwrites it.
			towertype _tw=Get_TowerStayInPost(changeto);
			string _tw_curr=PlayerPrefs.GetString("post_"+tw.ToString());
			PlayerPrefs.SetString("post_"+tw.ToString(),changeto);
			PlayerPrefs.SetString("post_"+_tw.ToString(),_tw_curr);
		}
	}
	void initSlot(string selectSlot){
		foreach(BasePosition bp in _basepostList){
			if(selectSlot!=bp.gameObject.name){
				bp.OpenYellow();
				bp.OpenClick();
				bp.OpenAr();
			}else{
					bp.OpenYellow();
					bp.OpenClick();
					bp.CloseAr();
					initzTower itz=_manager.mg.tower.GetTower(_mychangeTW);
					itz._ChangeColor(Color.green);
			}
		}
	}
	void closeSlot(){
		foreach(BasePosition bp in _basepostList){
			bp.CloseYellow();
			bp.OpenClick();
			bp.CloseAr();
		}
	}
	public void InitChangePost(){
		_manager.mg.tower.CheckShowTower();
		var temp = Instantiate(_prefabs) as GameObject;
		temp.transform.parent = btm_click.bc.gameObject.transform;
		temp.transform.localPosition = Vector3.zero;
		temp.transform.localScale = Vector3.one;
		isSelected=false;
		_manager.mg.ray.LayerMask_="changepost";
		_manager.mg.ray.Hit_Enter=new EventDelegate(hitchange);
		_manager.mg.ray.enabled=true;
		closeSlot();
		_manager.mg.onFadeOut(false);
		OpenPage_.op.gameObject.SetActive(false);
	}
	public void CloseChangePost(){
		btm_click.bc.Btm_onHome();
	}
	public void hitchange(){
		// A post name is "#post" plus the name of the hit object, the same form that
		// Get_TowerStayInPost compares against.
		string temp="#post"+Raycast2D_MonitorClick_._ObjRaycasyHit.name;
		if(!isSelected){
			_mychangeTW=Get_TowerStayInPost(temp);

			initzTower itz=_manager.mg.tower.GetTower(_mychangeTW);
			// Only an active tower can be selected. A hit on a post whose tower is hidden leaves
			// isSelected false, so the next hit tries selection again.
			if(itz.gameObject.activeSelf){
				Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_shot);
				isSelected=true;
				initSlot(temp);
			}

		}else{
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Degger_shot);
			isSelected=false;
			ChangeTower(_mychangeTW,temp);
			closeSlot();
			_manager.mg.tower.CheckShowTower();
			initzTower _itz= _manager.mg.tower.GetTower(_mychangeTW);
			_itz._ChangeColor(Color.white);
		}
	}
}
