// Stand-in for the native dialogs and settings of Android Native / IOS Native: popups are printed, and the
// rate-us dialog answers on the next frame with the result the host chose in AndroidRateUsPopUp.HostResult, or RATED.
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }
public enum IOSDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
	// The button the player presses in the next rate-us dialog (set by the host); then RATED again.
	public static AndroidDialogResult HostResult = AndroidDialogResult.RATED;

	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("Rate-us dialog: " + title + " - " + message + " (" + url + ")");
		AndroidRateUsPopUp popup = new AndroidRateUsPopUp();
		AndroidDialogResult result = HostResult;
		HostResult = AndroidDialogResult.RATED;
		Engine.Later(() => {
			Debug.Log("Rate-us dialog answered " + result);
			if (popup.OnComplete != null) {
				popup.OnComplete(result);
			}
		});
		return popup;
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Application.OpenURL(url);
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Debug.Log("Popup: " + title + " - " + message);
	}
}

public class IOSNativeSettings
{
	public static readonly IOSNativeSettings Instance = new IOSNativeSettings();

	public string AppleId = "";
}
