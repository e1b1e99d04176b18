/*
 * Fills one booster row from Booster.GetData for the given type; init hides the new marker, and
 * New shows it and starts the text colour tween.
 */
using UnityEngine;

public class BoosterObj : MonoBehaviour {

	public BoosterType	myBooster;
	public UILabel			_Name;
	public UILabel			_InsData;
	public UITexture			_image;
	public UITexture			_Bg;
	public UITexture			_new;

	public void init(BoosterType bts){
		myBooster = bts;
		BoosterData bd = Booster.GetData(myBooster);
		_Name.text = bd._Name;
		_InsData.text = bd._Data;
		_image.mainTexture = bd._Image;
		_new.enabled = false;
	}
	
	public void New(){
		_new.enabled = true;
		_InsData.GetComponent<TweenColor>().enabled = true;
	}




}
