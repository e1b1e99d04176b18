/*
 * Confirm dialog: each button runs its delegate when one is set, then destroys the dialog.
 */
using UnityEngine;

public class _Confirm : MonoBehaviour {

	public UILabel _uitext;
	public  UIButton _uibtmacc;
	public  UIButton _uibtmcancle;
	
	public EventDelegate EV;
	public EventDelegate EV_des;
	
	
	public void onAcc()
	{
		if(EV != null)
		{
			EV.Execute();
		}
		
		Destroy(this.gameObject);
	}
	
	public void onDes()
	{
		if(EV_des != null)
		{	
			EV_des.Execute();		
		}
		
		Destroy(this.gameObject);			
	}

}
