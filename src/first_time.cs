/*
 * Shows a popup for the given firsttype with time stopped until Close, and passes the type to
 * _data_editor.Set_FirstTimePopup.
 */
using UnityEngine;

public class first_time : MonoBehaviour {

	public UI2DSprite _Uispr;
	public UILabel _Uilable;
	public Sprite[] _Image;
	public string[] _Text;
	public void Initz(firsttype ft){
		Time.timeScale=0;
		_Uispr.sprite2D=_Image[(int)ft];
		_Uilable.text=_Text[(int)ft];
		_data_editor.Set_FirstTimePopup(ft);
		_Uispr.GetComponent<Ngui_spriteCrop>().Set();
	}
	public void Close(){
		Destroy(gameObject);
		Time.timeScale=1;
	}
}
