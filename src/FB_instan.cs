using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class FB_data
{
	public string id,name,image_profile;
	public int score;
}

/// <summary>
/// Facebook login for the start page and the friends' score board. The static FB is set while this
/// component lives; it hides the SDK's FB class, so the SDK is reached through global::FB here.
/// </summary>
public class FB_instan : MonoBehaviour {

	public static FB_instan FB = null;
	public static bool _Logined;
	public static List<FB_data> _fbDatalist = new List<FB_data>();

	// Run after the player's score was posted.
	public EventDelegate isUpdateFill;

	Transform _loginButton;

	void Awake()
	{
		FB = this;
	}

	/// <summary>
	/// A player who signed in ("fblogin", cleared by _AsdFuntion.FB_Logout) is signed in again.
	/// </summary>
	void Start()
	{
		if(PlayerPrefs.GetInt("fblogin") == 1 && !global::FB.IsLoggedIn)
		{
			clickLoginGetFriend();
		}
	}

	void OnDestroy()
	{
		if(FB == this)
		{
			FB = null;
		}
	}

	/// <summary>
	/// The login button shows only while logged out; when logged in the board is filled again.
	/// </summary>
	public void init(Transform loginButton)
	{
		_loginButton = loginButton;
		_loginButton.gameObject.SetActive(!_Logined);
		if(_Logined)
		{
			GetFriendScores();
		}
	}

	public void clickLoginGetFriend()
	{
		FacebookManager.didLogin += didLogin;
		FacebookManager.didFailToLogin += didFailToLogin;
		FacebookManager.Login();
	}

	void didLogin()
	{
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		_Logined = true;
		PlayerPrefs.SetInt("fblogin", 1);
		if(_loginButton != null)
		{
			_loginButton.gameObject.SetActive(false);
		}
		GetFriendScores();
	}

	void didFailToLogin()
	{
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		Debug.Log("Facebook login failed");
	}

	void GetFriendScores()
	{
		global::FB.API("/" + global::FB.AppId + "/scores", HttpMethod.GET, OnFriendScores);
	}

	/// <summary>
	/// Reads {"data":[{"user":{"id":..,"name":..},"score":..},..]} into _fbDatalist and shows the board
	/// when the start page is open.
	/// </summary>
	void OnFriendScores(FBResult result)
	{
		if(result.Error != null)
		{
			Debug.Log(result.Error);
			return;
		}

		_fbDatalist.Clear();
		Dictionary<string,object> dic = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string,object>;
		foreach(Dictionary<string,object> entry in (List<object>)dic["data"])
		{
			Dictionary<string,object> user = (Dictionary<string,object>)entry["user"];
			FB_data data = new FB_data();
			data.id = (string)user["id"];
			data.name = (string)user["name"];
			data.score = System.Convert.ToInt32(entry["score"]);
			data.image_profile = "https://graph.facebook.com/" + data.id + "/picture";
			_fbDatalist.Add(data);
		}

		if(OpenPage_.op != null && OpenPage_.op.page != null)
		{
			_StartPage startPage = OpenPage_.op.page.GetComponent<_StartPage>();
			if(startPage != null)
			{
				startPage._initBoard();
			}
		}
	}

	public void UpdateScore(int score)
	{
		if(!global::FB.IsLoggedIn)
		{
			return;
		}
		global::FB.API("/me/scores?score=" + score, HttpMethod.POST, OnScorePosted);
	}

	void OnScorePosted(FBResult result)
	{
		if(result.Error != null)
		{
			Debug.Log(result.Error);
			return;
		}
		if(isUpdateFill != null)
		{
			isUpdateFill.Execute();
		}
	}
}
