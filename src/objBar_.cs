/*
 * One friends-board row: it shows the name and grouped score, sets the background texture and
 * downloads the profile image with WWW, which replaces the row's texture once loaded.
 */
using UnityEngine;
using System.Collections;

public class objBar_ : MonoBehaviour {

	public UILabel _uiName;
	public UILabel _uiPoint;
	public UITexture _uiImage;
	public UITexture _bgbar;

	public void Init(string _id,string _name,int _point,string _url,Texture image)
	{
		_uiPoint.text=_point.ToString("#,##0");
		_uiName.text=_name;
		StartCoroutine(loadimage(_url));

		_bgbar.mainTexture=image;
	}
	
	
	IEnumerator loadimage(string url)
	{
		   WWW www = new WWW(url);
		    yield return www;
		   _uiImage.mainTexture=www.texture;
	}

}
