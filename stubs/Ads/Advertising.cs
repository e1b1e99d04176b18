// Stand-in for the studio's Advertising wrapper over AdMob (banner), Chartboost and Vungle (videos) and its enums.
// Everything asked is printed; a shown video ends on the next frame with didComplete.
using System;
using UnityEngine;

public enum AdvertisingType { Admob, Chartboost, Vungle, MyApp }
public enum AdmobPosition { Bottom, Top }
public enum AdOrientation { Portrait, Landscape }

public static class Advertising
{
	public static event Action<AdvertisingType> didComplete;
	public static event Action<AdvertisingType> didFailToLoad;
	public static event Action<AdvertisingType> didClose;

	static bool started;

	// Starts the ad networks once.
	public static void Instance()
	{
		if (!started) {
			started = true;
			Debug.Log("Advertising: AdMob, Chartboost and Vungle started");
		}
	}

	public static void ShowAdmob(AdOrientation orientation, AdmobPosition position)
	{
		Debug.Log("Advertising: AdMob banner shown (" + orientation + ", " + position + ")");
	}

	public static void HideAdmob()
	{
		Debug.Log("Advertising: AdMob banner hidden");
	}

	public static void ShowChartboost() { ShowVideo(AdvertisingType.Chartboost); }
	public static void ShowMyApp() { ShowVideo(AdvertisingType.MyApp); }
	public static void ShowVungle() { ShowVideo(AdvertisingType.Vungle); }

	// Vungle is always available here, so Chartboost is never needed.
	public static void ShowVungleOrChartBoost() { ShowVideo(AdvertisingType.Vungle); }

	static void ShowVideo(AdvertisingType type)
	{
		Debug.Log("Advertising: " + type + " video shown");
		Engine.Later(() => {
			if (didComplete != null) {
				didComplete(type);
			}
		});
	}
}
