/*
 * Shows the review prompt, filling its labels from stored PlayerPrefs text only when _readTextData
 * is set, and forwards accept or decline to btm_click.
 */
using UnityEngine;

public class _ReviewPage : MonoBehaviour {

	public UILabel _uiLabelHead,_uiLabelData;
	public UIButton _uibtm_acceptReview,_uibtm_desReview;

	public void init()
	{
		if(OpenPage_.op._readTextData)
		{
			_uiLabelHead.text=PlayerPrefs.GetString("Review_Head");
			_uiLabelData.text=PlayerPrefs.GetString("Review_Data");
		}
	}

	public void _OnAcceptReview()
	{
		btm_click.bc.Btm_onAcc_Review();
	}

	public void _OnDesReview()
	{
		btm_click.bc.Btm_onDes_Review();
	}

}
