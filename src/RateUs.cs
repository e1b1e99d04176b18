/*
 * Shows a rate prompt, skipped by Show once the IS_RATE_US key is saved in PlayerPrefs but always
 * shown by ForceShow. The popup result maps RATED to Rated and both REMIND and DECLINED to
 * NotRate. These raise the static didRate and didCancel actions, and Rated also opens the store
 * page and saves the key.
 */
using UnityEngine;
using System;

public class RateUs : MonoBehaviour {
	static RateUs _instance = null;
	
	
	public static Action didRate = delegate {
	};
	

	public static Action didCancel = delegate {
	};
	

	/// <summary>
	/// The first read creates the component on a new GameObject and copies the configured AppID
	/// into the iOS settings.
	/// </summary>
	public static RateUs instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject();
				_instance = go.AddComponent<RateUs>();
				IOSNativeSettings.Instance.AppleId = FenroRoSettings.instance.AppID;
			}
			
			return _instance;
		}
	}

	public static void Show () {
		if(!PlayerPrefs.HasKey("IS_RATE_US")) {
			 instance.StartShow();
		}
	}

	public static void ForceShow () {
		instance.StartShow();
	}

	void StartShow () {
		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Rate Us", FenroRoSettings.instance.RateUsText, FenroRoSettings.instance.RateUsUrl);
		popup.OnComplete += onRatePopUpClose;
	}
		
	
	void onRatePopUpClose (AndroidDialogResult result) {
		switch (result) {
			
		case AndroidDialogResult.RATED:
			Rated();	
			break;
			
		case AndroidDialogResult.REMIND:			
			NotRate();
			break;
			
		case AndroidDialogResult.DECLINED:
			NotRate();
			break;
		}
	}

	void onRatePopUpClose (IOSDialogResult result) {
		switch (result) {
			
		case IOSDialogResult.RATED:
			Rated();	
			break;
			
		case IOSDialogResult.REMIND:			
			NotRate();
			break;
			
		case IOSDialogResult.DECLINED:
			NotRate();
			break;
		}
	}	
	

	void Rated () {
		Debug.Log("Rate button pressed");		
		// The market: scheme plus BundleID opens the app's own listing in the Android store.
		string appUrl = "market://details?id=" + FenroRoSettings.instance.BundleID;			
		AndroidNativeUtility.OpenAppRatingPage(appUrl);		
		// Saving this key stops later Show calls, but not ForceShow.
		PlayerPrefs.SetInt("IS_RATE_US", 1);
		if(didRate != null) {
			didRate();
		}
	}
	
	void NotRate () {
		if(didCancel != null) {
			didCancel();
		}
	}

}
