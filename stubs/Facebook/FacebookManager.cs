// Stand-in for the studio's FacebookManager wrapper (login with a permission list, feed share) over the
// Facebook SDK stand-in: Login and Share end in didLogin / didShare, or didFailToLogin / didFailToShare.
using System;

public static class FacebookManager
{
	public static string permission = "";
	public static string link = "";
	public static string linkName = "";
	public static string linkCaption = "";
	public static string linkDescription = "";
	public static string picture = "";

	public static event Action didLogin;
	public static event Action didFailToLogin;
	public static event Action didShare;
	public static event Action didFailToShare;

	// Asks for the right to post scores and stories, as the game's posts need it.
	public static void setGamePermission()
	{
		permission = "public_profile,user_friends,publish_actions";
	}

	public static void Login()
	{
		FB.Login(permission, result => Raise(result.Error == null && FB.IsLoggedIn ? didLogin : didFailToLogin));
	}

	public static void Share()
	{
		FB.Feed(link, linkName, linkCaption, linkDescription, picture, result => Raise(result.Error == null ? didShare : didFailToShare));
	}

	static void Raise(Action e)
	{
		if (e != null) {
			e();
		}
	}
}
