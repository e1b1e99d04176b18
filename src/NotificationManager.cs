/*
 * Schedules local notifications and sets up push messages through the Android plugins, using a
 * lazily created component singleton to hold the push handlers. AutoScheduleLocalNotification
 * cancels everything pending and then schedules a fresh series. SetupPushNotification subscribes
 * to the cloud message events and registers the device with the configured sender id. A successful
 * registration sends its id through RequestTokenAPIRequest, and each loaded message is raised
 * again through PushNotificationMessageLoaded.
 */
using UnityEngine;
using System;



public class NotificationManager : MonoBehaviour
{
	static NotificationManager _instance = null;

	/// <summary>
	/// Starting with an empty delegate means raising the event with no subscribers still has a
	/// target.
	/// </summary>
	public static event Action<string> PushNotificationMessageLoaded = delegate {
	};
	
	public static NotificationManager instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject();
				_instance = go.AddComponent<NotificationManager>();
				_instance.init();
			}
			
			return _instance;
		}
	}
	
	
	
	private void init () {

	}
	
	
	public static void AutoScheduleLocalNotification () {
		NotificationManager.CancelAllLocalNotifications();
		for(int i = 0; i < 30; i++) {
			// The delay grows by 259200 seconds, which is three days, per step: i = 0 fires after
			// 3 days and i = 29 after 90 days.
			NotificationManager.ScheduleLocalNotification(FenroRoSettings.instance.LocalNotificationTitle, FenroRoSettings.instance.LocalNotificationMessage, 259200 * (i + 1));
		}
	}
	
	
	public static void ScheduleLocalNotification (string title, string message, int seconds) {
		AndroidNotificationManager.instance.ScheduleLocalNotification(title, message, seconds);
	}
	
	public static void CancelAllLocalNotifications () {
		AndroidNotificationManager.instance.CancelAllLocalNotifications();
	}
	
	
	public static void SetupPushNotification () {
		// Goes through instance so the handlers are attached to the component singleton, creating
		// it on first use.
		NotificationManager.instance.InitPushNotification();
	}

	
	private void InitPushNotification () {

		
		
		GoogleCloudMessageService.ActionCouldMessageLoaded  += ActionCouldMessageLoaded;
		GoogleCloudMessageService.ActionCMDRegistrationResult  += ActionCMDRegistrationResult;		
		
		GoogleCloudMessageService.instance.RgisterDevice(FenroRoSettings.instance.SenderId);
	
	}

	private void ActionCouldMessageLoaded (string message) {
		if(PushNotificationMessageLoaded != null) {
			PushNotificationMessageLoaded(message);
		}
	}
	
	

	private void ActionCMDRegistrationResult (GP_GCM_RegistrationResult result) {
		// Only a successful registration sends the device id; a failed result does nothing.
		if(result.isSuccess) {
			
			RequestTokenAPIRequest request = new RequestTokenAPIRequest();
			request.token = result.RegistrationDeviceId;
			request.Request(RequestTokenAPIResponse);			
			
			
		}
	}

	
	void OnTokenReceived (UnionAssets.FLE.CEvent e) {
		IOSNotificationDeviceToken token = e.data as IOSNotificationDeviceToken;
		Debug.Log ("OnTokenReceived");
		Debug.Log (token.tokenString);
		
		
		RequestTokenAPIRequest request = new RequestTokenAPIRequest();
		request.token = token.tokenString;
		request.Request(RequestTokenAPIResponse);
		
		
		// The listener removes itself after sending one token, so later token events are ignored.
		ISN_Singleton<IOSNotificationController>.instance.removeEventListener ("device_token_received", OnTokenReceived);
	}
	
	private void RequestTokenAPIResponse (APIResponse response) {
		
	}
	
}
