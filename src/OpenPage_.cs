/*
 * Builds and swaps UI screens as children of this object. Each request instantiates a prefab
 * chosen by page type, resets its local position and scale, and calls its _PageInitz initializer.
 * A single current page is tracked in page and destroyed before the next one opens, unless the
 * two-argument OpenPage asks to keep it; then the new screen stacks on top and page is left alone.
 * The gameplay screen is tracked separately in playpage, and confirm dialogs and transition masks
 * go under Parnal100Top rather than under this object.
 */
using UnityEngine;

public class OpenPage_ : MonoBehaviour {
	public static OpenPage_ op ;
	public bool _readTextData;
	
	public GameObject page ;
	public GameObject  GamePlay; 

	public GameObject  StartPage;
	public GameObject  DeadPage;
	public GameObject  PausePage;
	public GameObject  RebornPage;
	public GameObject  ReviewPage;
	public GameObject  TechPage;
	public GameObject  ShopPage;
	public GameObject  MenuPage;
	public GameObject  Credit;
	public GameObject  Setting;
	public GameObject  Invite;
	public GameObject  _BoosterPage;

	public GameObject  Mark;
	public GameObject  MarkNotClickAll;


	public GameObject  PassMark;
	public GameObject  Confirm;
	public Transform Parnal100Top;

	GameObject playpage;

	void Start()
	{ 
		// Publishes this instance as the shared OpenPage_.op handle that the other scripts call
		// through; it is assigned here in Start.
		op = this;
	}

	public void  OpenPlayPage()
	{
		// The previous gameplay screen is destroyed first, so a repeat call replaces it instead of
		// adding a second one.
		Destroy(playpage);
		playpage = Instantiate(GamePlay, transform.position, Quaternion.identity) as GameObject;
		playpage.transform.parent = gameObject.transform;
		playpage.transform.localPosition = Vector3.zero;
		playpage.transform.localScale = Vector3.one;	
		playpage.GetComponent<_PageInitz>()._InitzPage();	
	}

	public void ClosePlayPage()
	{
		Destroy(playpage);
	}

	/// <summary>
	/// One-shot flag: the two-argument overload sets it, the next OpenPage call reads it, and both
	/// return points of OpenPage reset it to true.
	/// </summary>
	bool isclosePrv = true;
	public GameObject OpenPage(PageType pt,bool _isclosePrv)
	{
		isclosePrv = _isclosePrv;
		return OpenPage(pt);
	}

	public GameObject  OpenPage(PageType pt)
	{
		
		Debug.Log("PageType:" + pt);

		// RebornPage_Finish opens no page of its own. It switches the current page's _SpecialAds
		// to its finish state. If page is null or has no _SpecialAds, it opens a RebornPage and
		// switches that one instead, then returns null.
		if(pt == PageType.RebornPage_Finish)
		{	
			bool isHaveChange = false;
			if(page != null)
			if(page.GetComponent<_SpecialAds>() != null)
			{
				    page.GetComponent<_SpecialAds>()._changefinishpage();
					isHaveChange = true;
			}

			if(!isHaveChange)
			{
				OpenPage(PageType.RebornPage).GetComponent<_SpecialAds>()._changefinishpage();	
			}
		
			isclosePrv = true;
			return null;

		}
		else
		{
			// With isclosePrv true the old page and the mark are removed before the new page is
			// built; with false the old page stays underneath.
			if(isclosePrv)
			{
				ClosePage();
			}
		}	
		

	

		GameObject openpt = null;
		if(pt == PageType.StartPage){
			openpt = StartPage;

		}
		if(pt == PageType.DeadPage){
			openpt = DeadPage;
		}
		if(pt == PageType.PausePage){
			openpt = PausePage;
		}
		if(pt == PageType.RebornPage){
			openpt = RebornPage;
		}
		if(pt == PageType.ReviewPage){
			openpt = ReviewPage;
		}
		if(pt == PageType.TechPage){
			openpt = TechPage;
		}
		if(pt == PageType.ShopPage)
		{
			openpt = ShopPage;
		}
		if(pt == PageType.MenuPage)
		{
			openpt = MenuPage;
		}
		if(pt == PageType.Credit)
		{
			openpt = Credit;
		}
		if(pt == PageType.Setting)
		{
			openpt = Setting;
		}
		if(pt == PageType.Invite)
		{
			openpt = Invite;
		}
		if(pt == PageType.BoosterPage)
		{
			openpt =  _BoosterPage;
		}		
		

		// The chosen prefab is replaced by its instance, which is reparented and reset to zero
		// local position and unit scale so it sits at this object's origin.
		openpt = Instantiate(openpt, transform.position, Quaternion.identity) as GameObject;
		openpt.transform.parent = gameObject.transform;
		openpt.transform.localPosition =  Vector3.zero;
		openpt.transform.localScale = Vector3.one;	
		// Only a page opened with closing on becomes the tracked page, so ClosePage never destroys
		// a stacked page.
		if(isclosePrv)
		{
			page =  openpt;
			page.GetComponent<_PageInitz>()._InitzPage();
		}
		else
		{
			openpt.GetComponent<_PageInitz>()._InitzPage();
		}
		
		// The background mark follows the newly opened page's OpenMark setting.
		Mark.SetActive(openpt.GetComponent<_PageInitz>().OpenMark);

		isclosePrv = true;
		return openpt;
	}
	
	public void  ClosePage()
	{
		if(page != null)
		{
			Destroy(page);		
		}

		// The mark is hidden even when there was no page to destroy.
		Mark.SetActive(false);
	}

	public void NotClickAll(bool set)
	{
		// In this code callers set this true before a Facebook request and false when its callback
		// runs, so clicks are blocked while they wait.
		MarkNotClickAll.SetActive(set);
	}
	
	/// <summary>
	/// The dialog gets the message plus the accept and decline delegates; _Confirm runs whichever
	/// is clicked and then destroys itself.
	/// </summary>
	public void ConfirmAlert(string str,EventDelegate _onAcc,EventDelegate _onDes)
	{
		GameObject Co = Instantiate(Confirm, Parnal100Top.gameObject.transform.position, Quaternion.identity) as GameObject;
		Co.transform.parent =  Parnal100Top;
		Co.transform.localPosition =  Vector3.zero;
		Co.transform.localScale = Vector3.one;	
		Co.GetComponent<_Confirm>()._uitext.text = str;
		Co.GetComponent<_Confirm>().EV =_onAcc;
		Co.GetComponent<_Confirm>().EV_des =_onDes;
	}


	/// <summary>
	/// Spawns a PassMark under Parnal100Top in opening mode for the given time, and hands onfinish
	/// to its _pass component.
	/// </summary>
	public void _PassOpen(float time,EventDelegate onfinish)
	{
		GameObject Co = Instantiate(PassMark, Parnal100Top.gameObject.transform.position, Quaternion.identity) as GameObject;
		Co.transform.parent =  Parnal100Top;
		Co.transform.localPosition =  Vector3.zero;
		Co.transform.localScale = Vector3.one;	
		Co.GetComponent<_pass>().SetOpen(time);
		Co.GetComponent<_pass>()._onFinish = onfinish;
	}

	/// <summary>
	/// Same as _PassOpen, except the mark starts in closing mode.
	/// </summary>
	public void _PassClose(float time,EventDelegate onfinish)
	{
		GameObject Co = Instantiate(PassMark, Parnal100Top.gameObject.transform.position, Quaternion.identity) as GameObject;
		Co.transform.parent =  Parnal100Top;
		Co.transform.localPosition =  Vector3.zero;
		Co.transform.localScale = Vector3.one;	
		Co.GetComponent<_pass>().SetClose(time);
		Co.GetComponent<_pass>()._onFinish = onfinish;
	}

	
}
