/*
 * Connects the game to ads, local and push notifications, rate prompts, and Facebook and Twitter
 * sharing. The first Start in the application sets up advertising, notifications and the rate-us
 * handlers, guarded by the static InitApplication. Every Start publishes the instance as ads and
 * requests the banner. While enabled, the script unmutes background sound on each ad complete,
 * fail or close event and then runs the matching inspector-set delegate. Facebook invites and
 * permission checks run asynchronously and report back through callbacks that clear the
 * click-blocking overlay or run a passed delegate.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class _AsdFuntion : MonoBehaviour
{
	
	public bool onDesktop;
	
	public AdmobPosition AdmobPostion;	
	public AdOrientation AdOrientation_;

	public EventDelegate AdsComplete;
	public EventDelegate AdsFailToLoad;
	public EventDelegate AdsClose;
	

	public static bool InitApplication;
	
	public static _AsdFuntion ads = null;
	
	void Start()
	{
		ads = this;
		// The static flag stops the setup and the RateUs subscriptions from repeating when a later
		// instance of this script starts.
		if (!InitApplication) {
			InitApplication = true;
			Advertising.Instance ();
			
			if (isLocalNotification) {
				setNotiLocal ();				
			}
			if (isRemoteNotification) {
				NotificationManager.SetupPushNotification ();
			}
			
			RateUs.didRate += didRate;
			RateUs.didCancel += didCancel;
		}
		ads.ShowAdmod(true);

	}
	public int localNotifDay = 1;
	public bool isLocalNotification = true;
	public bool isRemoteNotification = true;
	private void setNotiLocal(){
		
		// Once the downloaded data has finished, the interval comes from its day count, otherwise
		// from localNotifDay; 0.5 days gives 43200 seconds.
		int timeSecondAdd = 0;
		if(ReadDropBoxData_._isDataDropBoxFinish)
		{
			timeSecondAdd = (int)(86400f * _data_editor.NotificationManager_Day);
		}
		else
		{
			timeSecondAdd = 86400 * localNotifDay;
		}
		
		// Existing notifications are cancelled first, so the 30 scheduled here replace them.
		// Notification i fires after (i+1) intervals, so with one day they land on days 1 to 30.
		NotificationManager.CancelAllLocalNotifications();
		for(int i=0; i<30; i++)
			NotificationManager.ScheduleLocalNotification (FenroRoSettings.instance.LocalNotificationTitle, FenroRoSettings.instance.LocalNotificationMessage, timeSecondAdd * (i+1));
		
	}
	

	public bool isContainRequirePermission;

	public bool isShowAdmob = true;

	public void ShowAdmod(bool _isshow)
	{
		if (_isshow) {
			// The banner shows only when removeads is unset or 0 and isShowAdmob is on.
			if(PlayerPrefs.GetInt("removeads") == 0)
			if(isShowAdmob)
			{				
				Advertising.ShowAdmob (AdOrientation_, AdmobPostion);	
			}
		}else{
			Advertising.HideAdmob ();
		}
	}

	void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled or destroyed
		// instance from receiving ad callbacks.
		Advertising.didComplete += didComplete;
		Advertising.didFailToLoad += didFailToLoad;
		Advertising.didClose += didClose;
	}
		
	void OnDisable()
	{
		Advertising.didComplete -= didComplete;
		Advertising.didFailToLoad -= didFailToLoad;
		Advertising.didClose -= didClose;
	}

	public static void _Fb()
	{
		FacebookManager.linkDescription = "I just scored \"" + PlayerPrefs.GetInt("TOPPOINT") + "\" ! Can you beat that?";	
		FacebookManager.linkCaption = "Welcome everyone to galneLor Studio. Here we have plenty of great games. Please visit our studio website";
		FacebookManager.picture = FenroRoSettings.instance.ImageUrlPostFacebook;
		FacebookManager.linkName = FenroRoSettings.instance.Name;
		FacebookManager.link = FenroRoSettings.instance.UrlFacebookPage;	
		FacebookManager.Share ();
	}
	
	
	public static void FB_Logout()
	{
		FB.Logout();
		// The stored Facebook flags are cleared and scene 0 is reloaded, so the game starts over
		// logged out.
		PlayerPrefs.SetInt("checkPublicAction", 0);
		PlayerPrefs.SetInt("fblogin", 0);	
		
		GameState_.gamestart = false;
		FB_instan._Logined = false;
		Application.LoadLevel(0);
	}
	public void FB_Invite()
	{
		OpenPage_.op.NotClickAll(true);

		var filters = new List<object>();
		// Only friends who do not use the app are offered, and the overlay blocks clicks until
		// CallBackInvite runs.
		filters.Add("app_non_users");

		FB.AppRequest(
		    "invite friends",
		    null,
		    filters,
		    Invite.GetInvite_strList(),
		    49,
		    "hello",
		    "Invite Friends Crazy Farm War",
		    CallBackInvite);
		

	}
	public void CallBackInvite(FBResult fb)
	{
		// The overlay is cleared on both success and error; only success stores the names and
		// opens the invite page.
		OpenPage_.op.NotClickAll(false);
		
		if(fb.Error == null) 
		{
			string str = cap(fb.Text);
			Invite.AddInvite_Listname(str);
			OpenPage_.op.OpenPage(PageType.Invite);
		}
		else
		{
			Debug.Log(fb.Error);
		}		
	}
	
	/// <summary>
	/// Takes the text after the first '[', strips double quotes and returns what comes before the
	/// next ']'. For {"to":["1","2"]} this gives 1,2. With no '[', IndexOf gives -1, so the whole
	/// text is scanned.
	/// </summary>
	string cap(string data)
	{
		int a = data.IndexOf('[');
		
		string c =  data.Substring(a+1);
		
		
		c = c.Replace("\"" , string.Empty);
		string[] s = c.Split(']');	
		Debug.Log(s[0]);
		return s[0];
	}
	
	public static void _Tw()
	{
		TwitterManager.Tweet ("My Score: " + PlayerPrefs.GetInt("TOPPOINT"));
	}
	


	/// <summary>
	/// Runs the complete delegate directly, without the background-sound unmute that didComplete
	/// does.
	/// </summary>
	public void DiractdidComplete()
	{
		Debug.Log("DiractdidComplete");
		AdsComplete.Execute ();
		
	}
	
	void didRate()
	{
		PlayerPrefs.SetInt("review",1);
	}

	void didCancel()
	{
	}

	void didComplete(AdvertisingType type)
	{
		
		
		Sound_.sound.UnmuteBGsound();
		
		
		Debug.Log("didComplete");
		
		AdsComplete.Execute ();
	}

	void didFailToLoad(AdvertisingType type)
	{

		Sound_.sound.UnmuteBGsound();



		Debug.Log("didFailToLoad");

		AdsFailToLoad.Execute ();
	}

	void didClose(AdvertisingType type)
	{


		Sound_.sound.UnmuteBGsound();
		
		Debug.Log("didClose");
		
		AdsClose.Execute ();
	}

	public void StartCheck_publish_actions(EventDelegate eventFinish)
	{
		if(FB.IsLoggedIn)
		{
			// Fetches the granted permissions. The flag is reset and then set if any entry names
			// publish_actions with a granted status. eventFinish runs only when the request had no
			// error; when not logged in, nothing is requested and eventFinish is not run.
			FB.API ("/me/permissions", HttpMethod.GET, (FBResult response) => {
				if (response.Error == null) {
					Dictionary<string,object> dic = Facebook.MiniJSON.Json.Deserialize (response.Text) as Dictionary<string,object>;
					List<object> list = (List<object>)dic["data"];
					
					isContainRequirePermission = false;
					
				
					foreach(Dictionary<string,object> dic2 in list)
					{
						
						string permision = (string)dic2["permission"];
						string status = (string)dic2["status"];
						
						if(permision.Contains("publish_actions"))
							if(status.Contains("granted"))
						{
							isContainRequirePermission  = true;
						}
						
					}
					
					eventFinish.Execute();
				}
			});
		}
	}

	
}
