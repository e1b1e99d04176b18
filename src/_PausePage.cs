/*
 * Forwards pause-menu buttons to Con_tower and btm_click handlers. Going home first asks for
 * confirmation, then starts a 1 second pass transition whose finish callback calls gotoHome.
 */
using UnityEngine;

public class _PausePage : MonoBehaviour {

	public UIButton _uibtm_resume,_uibtm_home;
	public Con_tower ct;
		
	public void init()
	{

	}

	public void Init_Tower()
	{
	ct._onTapTower();
	}
	public void Init_Item()
	{
	ct._onTapItem();
	}

	public void Init_Mission()
	{
	ct._onTapMission();
	}
	
	public void _OnResume()
	{
		btm_click.bc.Btm_onResume();
	}

	public void _OnHome()
	{
	OpenPage_.op.ConfirmAlert("Exit game\nAre you sure?",new EventDelegate(_autopass),null);
	}

	public void _autopass()
	{
	OpenPage_.op._PassOpen(1f,new EventDelegate(gotoHome));
	}

	public void gotoHome()
	{
		btm_click.bc.Btm_onHome();
	}
}
