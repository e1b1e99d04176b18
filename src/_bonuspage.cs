/*
 * Plays the token reward sequence. After the given delay it shows the page animation and flies the
 * token toward the UI token bar. It credits the token count when the token disappears, then runs
 * the finish callback and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class _bonuspage : MonoBehaviour {

	int tokencount;

	EventDelegate onfinish;
	public Animation dead_Animpage;
	public Transform CoinToken;
	public Transform bg;

	public void StartInit(int _tokencount,float time,EventDelegate _onfinish){
		onfinish=_onfinish;
		tokencount=_tokencount;
		StartCoroutine(MissionFinishShow(time));
	}
	IEnumerator MissionFinishShow(float timeStart){
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Com_OK);
		yield return new WaitForSeconds(timeStart);
		dead_Animpage.gameObject.SetActive(true);
		bg.gameObject.SetActive(true);
		dead_Animpage.Play("mission_token");
		yield return new WaitForSeconds(0.5f);
		CoinToken.gameObject.GetComponent<TweenRotation>().enabled=true;
		iTween.MoveTo(CoinToken.gameObject,_manager.mg.ui.TokenBar.position,0.7f);
		// The token is hidden 0.5 seconds in, before its 0.7-second move ends, and the balance
		// changes at that moment.
		yield return new WaitForSeconds(0.5f);
		CoinToken.gameObject.SetActive(false);
		 _manager.mg.ui.changeToken(tokencount);
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_getitem);
		yield return new WaitForSeconds(0.3f);
		dead_Animpage.gameObject.SetActive(false);
		if(onfinish!=null)onfinish.Execute();
		Destroy(gameObject);
	}
}
