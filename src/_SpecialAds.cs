/*
 * Shows the special-ads offer in two states. init shows accept and decline with the offer text;
 * _changefinishpage swaps in the finish text and shows only the get-finish button. Labels are read
 * from PlayerPrefs only when _readTextData is set, otherwise they keep their current text. Button
 * presses forward to btm_click handlers, and setImage replaces the displayed texture.
 */
using UnityEngine;

public class _SpecialAds : MonoBehaviour {

	public UITexture _image;
	public UILabel _uiLabelHead,_uiLabelData;
	public UIButton _uibtm_acceptSpecialAds,_uibtm_desSpecialAds,_uibtm_getfinishSpecialAds;

	public void init()
	{

		if(OpenPage_.op._readTextData)
		{
			_uiLabelHead.text=PlayerPrefs.GetString("SpecialAds_Head");
			_uiLabelData.text=PlayerPrefs.GetString("SpecialAds_Data");
		}

		_uibtm_acceptSpecialAds.gameObject.SetActive(true);
		_uibtm_desSpecialAds.gameObject.SetActive(true);
		_uibtm_getfinishSpecialAds.gameObject.SetActive(false);
	}

	public void setImage(Texture image)
	{
	_image.mainTexture = image;
	}

	public void _changefinishpage()
	{
		if(OpenPage_.op._readTextData)
		{
		_uiLabelHead.text=PlayerPrefs.GetString("SpecialAdsFinish_Head");
		_uiLabelData.text=PlayerPrefs.GetString("SpecialAdsFinish_Data");
		}
		_uibtm_acceptSpecialAds.gameObject.SetActive(false);
		_uibtm_desSpecialAds.gameObject.SetActive(false);
		_uibtm_getfinishSpecialAds.gameObject.SetActive(true);
	}

	public void _OnAccept()
	{
		btm_click.bc.Btm_onAcc_Special();
	}

	public void _OnDes()
	{
		btm_click.bc.Btm_onDes_Special();
	}

	public void _OnGetFinish()
	{
		btm_click.bc.Btm_onGetFinishConfirm_Special();
	}
	
}
