// Stand-in for Android Native's local notifications and Google Cloud Messaging, IOS Native's notification
// controller and device token, and the UnionAssets.FLE event type they use. Requests are kept and printed;
// push registration succeeds on the next frame with a local token made from the sender id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data { get; private set; }

		public CEvent(object data)
		{
			this.data = data;
		}
	}
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	// What is scheduled now, in the order it was asked.
	public readonly List<(string title, string message, int seconds)> scheduled = new List<(string, string, int)>();

	public void ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled.Add((title, message, seconds));
		Debug.Log("Local notification in " + seconds + "s: " + title + " - " + message);
	}

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
		Debug.Log("Local notifications cancelled");
	}
}

public class GP_GCM_RegistrationResult
{
	public bool isSuccess { get; private set; }
	public string RegistrationDeviceId { get; private set; }

	public GP_GCM_RegistrationResult(bool success, string deviceId)
	{
		isSuccess = success;
		RegistrationDeviceId = deviceId;
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public static event Action<string> ActionCouldMessageLoaded;
	public static event Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult;

	public void RgisterDevice(string senderId)
	{
		Debug.Log("GCM: register device for sender " + senderId);
		GP_GCM_RegistrationResult result = new GP_GCM_RegistrationResult(true, "local-token-" + senderId);
		Engine.Later(() => {
			if (ActionCMDRegistrationResult != null) {
				ActionCMDRegistrationResult(result);
			}
		});
	}
}

public class IOSNotificationDeviceToken
{
	public string tokenString { get; private set; }

	public IOSNotificationDeviceToken(string token)
	{
		tokenString = token;
	}
}

public class IOSNotificationController : ISN_Singleton<IOSNotificationController>
{
	// Nothing registers listeners in this stand-in, so there is never one to remove.
	public void removeEventListener(string eventName, Action<UnionAssets.FLE.CEvent> listener)
	{
		Debug.Log("iOS notifications: stop listening to " + eventName);
	}
}
