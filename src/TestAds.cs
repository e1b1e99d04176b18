/*
 * A test screen that subscribes to the static ad and Facebook events and writes each result into a
 * TextMesh, with one on-screen button per service call. Start also schedules the local
 * notification series, sets up push messages and loads the Android store. OnDestroy removes the
 * same handlers plus the RateUs handlers that the RateUs button attaches. The store and
 * transaction callbacks only display or log their results, and the transaction callbacks take
 * GooglePurchaseTemplate from the Android store.
 */
using UnityEngine;

public class TestAds : MonoBehaviour {
	public TextMesh textMesh;
	// Use this for initialization
	void Start () {
		Advertising.Instance();
		Advertising.didComplete 						+= didComplete;
		Advertising.didFailToLoad 						+= didFailToLoad;
		Advertising.didClose 							+= didClose;
		
		FacebookManager.didLogin 						+= didLogin;
		FacebookManager.didFailToLogin 					+= didFailToLogin;
		
		FacebookManager.didShare 						+= didShare;
		FacebookManager.didFailToShare 					+= didFailToShare;
		
		NotificationManager.AutoScheduleLocalNotification();
		NotificationManager.SetupPushNotification();		
		
		// Only the load callbacks are passed here; the transaction callbacks below are not
		// attached anywhere in this file.
		InAppPurchaseAndroidManager.instance.LoadStore (LoadStoreSuccessCallback, LoadStoreFailedCallback);
	}
	
	// Update is called once per frame
	void Update () {
	}

	// The events are static, so a destroyed screen must leave them.
	void OnDestroy () {
		Advertising.didComplete 						-= didComplete;
		Advertising.didFailToLoad 						-= didFailToLoad;
		Advertising.didClose 							-= didClose;
		FacebookManager.didLogin 						-= didLogin;
		FacebookManager.didFailToLogin 					-= didFailToLogin;
		FacebookManager.didShare 						-= didShare;
		FacebookManager.didFailToShare 					-= didFailToShare;
		RateUs.didRate									-= didRate;
		RateUs.didCancel								-= didCancel;
	}
	
	void OnGUI()
	{
		// Scaling the GUI matrix by 5 enlarges every button fivefold.
		GUI.matrix = Matrix4x4.Scale(new Vector3(5, 5, 5));
		if (GUILayout.Button("Show Chartboost")) {
			Advertising.ShowChartboost();
		}
		
		if (GUILayout.Button("Show Chartboost My App")) {
			Advertising.ShowMyApp();
		}
		
		if (GUILayout.Button("Show Vungle")) {
			Advertising.ShowVungle();
		}
		
		if (GUILayout.Button("Show Vungle Or Chartboost")) {
			Advertising.ShowVungleOrChartBoost();
		}
		
		if (GUILayout.Button("Show Admob")) {
			Advertising.ShowAdmob(AdOrientation.Portrait, AdmobPosition.Bottom);
		}
		
		if(GUILayout.Button("Facebook Login")) {
			// An empty permission string is set before logging in.
			FacebookManager.permission = string.Empty;
			FacebookManager.Login();
		}
		
		if(GUILayout.Button("Facebook Share")) {
			FacebookManager.linkCaption = "My Score " ;
			FacebookManager.picture = "http://www.news.example/wp-content/uploads/2012/02/dogdiri-Logo.jpg";
			FacebookManager.linkName = "Checkout my Friend Dogdiri!";
			// The link carries the user id when logged in and the word guest otherwise.
			FacebookManager.link = "http://apps.facebook.com/"+FB.AppId+"/?challenge_brag="+(FB.IsLoggedIn? FB.UserId : "guest");
			FacebookManager.Share();
		}
		
		if(GUILayout.Button("Tweet")) {
			TwitterManager.Tweet("Test Message");
		}

		
		if(GUILayout.Button("RateUs")) {
			// The handlers are attached once, however often it is pressed, so OnDestroy leaves them.
			RateUs.didRate															-= didRate;
			RateUs.didCancel														-= didCancel;
			RateUs.didRate															+= didRate;
			RateUs.didCancel														+= didCancel;
			RateUs.Show();
		}
		
		if(GUILayout.Button("LocalNotification")) {
			// Schedules a single notification 30 seconds ahead, separate from the series set up in
			// Start.
			NotificationManager.ScheduleLocalNotification("Tewst Title", "Message Notification", 30);
		}
	}
	
	private void didComplete (AdvertisingType type) {
		textMesh.text = "didComplete : " + type;
	}
	
	
	private void didFailToLoad (AdvertisingType type) {
		textMesh.text = "didFailToLoad : " + type;
	}
	
	private void didClose (AdvertisingType type) {
		textMesh.text = "didClose : " + type;
	}
	
	
	
	private void didLogin () {
		textMesh.text = "didLogin";
	}
	
	private void didFailToLogin () {
		textMesh.text = "didFailToLogin";
	}
	
	
	
	private void didShare () {
		textMesh.text = "didShare";
	}
	
	private void didFailToShare () {
		textMesh.text = "didFailToShare";
	}
	
	private void didRate () {
		textMesh.text = "didRate";
	}
	
	private void didCancel () {
		textMesh.text = "didCancel";
	}
	
	private void LoadStoreSuccessCallback () {
		textMesh.text = "LoadStoreSuccessCallback";

		// Logs each product title from the iOS manager's product list.
		foreach(IOSProductTemplate tpl in IOSInAppPurchaseManager.instance.products) {
			Debug.Log("Product Title : " + tpl.title);
		}
	}
	
	private void LoadStoreFailedCallback () {
		textMesh.text = "LoadStoreFailedCallback";
	}
	
	private void TransactionSuccessCallback (GooglePurchaseTemplate purchase) {
		
	}
	
	
	private void TransactionFailedCallback (GooglePurchaseTemplate purchase) {
		
	}
	

}
