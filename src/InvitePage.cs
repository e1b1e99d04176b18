/*
 * Builds the invite reward page: _InvitePage reads rows from the "invite" text resource and spawns
 * one prefab row per keyed entry under the grid. Each _InviteObj compares its PlayerPrefs flag
 * with the current invite count. A row whose threshold is reached for the first time is marked
 * claimed, plays its mark tween and then grants its tokens. intz reads the data before filling the
 * counter, because a "max" entry sets InviteMax.
 */
using UnityEngine;
using System.Collections;

public class _InviteObj:MonoBehaviour
{
	public UILabel _data;
	public UITexture _mark;
	public TweenScale _tw;
	_InvitePage _IP;

	public void initObj(string key,int count,int getcost,_InvitePage ip)
	{
		_IP=ip;;
		// An unset key reads as 0, so a reward never claimed shows no mark.
		int isgeted=PlayerPrefs.GetInt(key);
		if(isgeted==0)
		{
		_mark.enabled=false;
		}
		else
		{
		_mark.enabled=true;
		}

		if(isgeted==0)
		{
		 if(Invite.GetInvite_Count()>=count)
		 	{
			 isgeted=1;
			 // The flag is saved before the coroutine starts, so a later visit shows the mark and
			 // grants nothing again.
			 PlayerPrefs.SetInt(key,isgeted);
			StartCoroutine(IE_gettoken(getcost));
			}

		}
		
		_data.text=count+" Invite"+'\n'+"get "+getcost+" tokens";

	}

	IEnumerator IE_gettoken(int cost)
	{
	// Closing is blocked for the 0.8 second tween and re-enabled just before the bonus starts.
	_IP._closebtm.isEnabled=false;
	this._mark.gameObject.transform.localScale=Vector3.zero;
	this._mark.enabled=true;
	this._tw.enabled=true;
	yield return new WaitForSeconds(0.8f);
	_IP._closebtm.isEnabled=true;
	_manager.mg.ui.StartBonusToken(cost,0.2f,null);
	}
}

public class _InvitePage : MonoBehaviour {

	public UIButton _closebtm;
	public UILabel _count;
	public UITexture _loadbar;
	public UIGrid _grid;
	public GameObject prefabbar;

	void ReadData()
	{

		TextAsset data = (TextAsset)Resources.Load("invite");
		string[] items = data.text.Split('\n');

		for(int i = 0;i<items.Length;i++)
		{
			string[] item = items[i].Split(',');
			string keylock = string.Empty;int count = 0;int getcost = 0;
		
			for(int n = 0;n<item.Length;n++)
			{
				
				string[] pair = item[n].Split(':');
				if(pair[0]=="key")
				{
				keylock = pair[1];
				}
				if(pair[0]=="count")
				{
				count = System.Convert.ToInt32(pair[1]);
				}
				if(pair[0]=="get")
				{
				getcost = System.Convert.ToInt32(pair[1]);
				}
				if(pair[0]=="max")
				{
				_data_editor.InviteMax=System.Convert.ToInt32(pair[1]);
				}
				
			}
			
			// Rows without a "key" pair, such as one holding only "max", update data but spawn no
			// bar.
			if(keylock.Length>0)
			{
				genBar(keylock,count,getcost);
			}
			
		}
	}

	void genBar(string key,int count,int getcost)
	{
		GameObject GG = Instantiate(prefabbar)as GameObject;;
		GG.transform.parent=_grid.transform;
		GG.transform.localPosition=Vector3.zero;
		GG.transform.localScale=Vector3.one;
		GG.GetComponent<_InviteObj>().initObj(key,count,getcost,this);

		_grid.repositionNow=true;
	}

	public void intz()
	{
		ReadData();

		_count.text=Invite.GetInvite_Count()+"/"+_data_editor.InviteMax;
		// The float cast keeps the fraction, e.g. 3 of 10 invites fills 0.3.
		_loadbar.fillAmount=(float)Invite.GetInvite_Count()/_data_editor.InviteMax;

	}


	public void Close()
	{
		OpenPage_.op.OpenPage(PageType.StartPage);
	}
}
