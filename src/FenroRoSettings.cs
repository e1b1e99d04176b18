using UnityEngine;

/// <summary>
/// The studio's per-game settings: store ids, push sender id, rate-us and Facebook share texts and the
/// local reminder text. Created on first access; remote config may overwrite fields at run time.
/// </summary>
public class FenroRoSettings
{
	static FenroRoSettings _instance = null;

	public static FenroRoSettings instance {
		get {
			if (_instance == null) {
				_instance = new FenroRoSettings ();
			}
			return _instance;
		}
	}

	public string AppID = "";
	public string BundleID = "";
	public string Name = "Farm Defence";
	public string SenderId = "";

	public string RateUsText = "Enjoying the game? Please rate it!";
	public string RateUsUrl = "";

	public string UrlFacebookPage = "";
	public string ImageUrlPostFacebook = "";

	public string LocalNotificationTitle = "Farm Defence";
	public string LocalNotificationMessage = "The birds are back! Defend your farm!";
}
