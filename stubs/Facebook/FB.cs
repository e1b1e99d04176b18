// Stand-in for the Facebook SDK for Unity (6.x: FB, FBResult, FacebookDelegate, Facebook.HttpMethod).
// Nobody is ever logged in: every request is printed and answers with a failure on the next frame.
using System.Collections.Generic;
using UnityEngine;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
	public static string AppId { get { return ""; } }
	public static string UserId { get { return ""; } }

	public static void Login(string scope, FacebookDelegate callback)
	{
		Refuse("Login scope=" + scope, callback);
	}

	public static void Logout()
	{
		Debug.Log("FB.Logout");
	}

	public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture, FacebookDelegate callback)
	{
		Refuse("Feed link=" + link + " name=" + linkName + " caption=" + linkCaption + " description=" + linkDescription + " picture=" + picture, callback);
	}

	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		string filter = filters == null ? "" : string.Join(",", filters);
		int excluded = excludeIds == null ? 0 : excludeIds.Length;
		Refuse("AppRequest title=" + title + " message=" + message + " filters=" + filter + " excluded=" + excluded + " max=" + maxRecipients, callback);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		Refuse("API " + method + " " + query, callback);
	}

	static void Refuse(string request, FacebookDelegate callback)
	{
		Debug.Log("FB." + request + " -> not logged in");
		if (callback != null) {
			Engine.Later(() => callback(new FBResult("", "not logged in")));
		}
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}
