// Stand-in for the Facebook SDK for Unity (6.x: FB, FBResult, FacebookDelegate, Facebook.HttpMethod).
// A plain local Facebook with one account: Login signs it in with the permissions asked, the API keeps posted
// scores and answers the scores and the granted permissions, an app request goes to the friends that the host
// picked (Pick), Feed shares. Signed out, every call fails. Each call is printed and answered on the next frame.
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
	// The local account.
	const string AccountId = "10001", AccountName = "Farm Player";

	static bool loggedIn;
	static List<string> granted = new List<string>();
	static Dictionary<string, int> scores = new Dictionary<string, int>();
	static string[] picked = new string[0];
	static int requests;

	public static bool IsLoggedIn { get { return loggedIn; } }
	public static string AppId { get { return "farmdefence-local"; } }
	public static string UserId { get { return loggedIn ? AccountId : ""; } }

	/// <summary>
	/// The host's part: the friends that the player picks in the next app request dialog.
	/// </summary>
	public static void Pick(params string[] ids)
	{
		picked = ids;
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Engine.Later(() => {
			loggedIn = true;
			foreach (string p in scope.Split(',')) {
				if (p.Trim() != "" && !granted.Contains(p.Trim())) granted.Add(p.Trim());
			}
		});
		Call("Login scope=" + scope, () => "{\"user_id\":\"" + AccountId + "\"}", callback);
	}

	public static void Logout()
	{
		Debug.Log("FB.Logout");
		loggedIn = false;
		granted.Clear();
	}

	public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture, FacebookDelegate callback)
	{
		Call("Feed link=" + link + " name=" + linkName + " caption=" + linkCaption + " description=" + linkDescription + " picture=" + picture, () => "{\"id\":\"" + AccountId + "_" + ++requests + "\"}", callback);
	}

	/// <summary>
	/// The friend picker: the picked friends, less the excluded ones, at most maxRecipients; none is a cancel.
	/// </summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		string filter = filters == null ? "" : string.Join(",", filters);
		int excluded = excludeIds == null ? 0 : excludeIds.Length;
		List<string> friends = new List<string>();
		foreach (string id in picked) {
			if ((excludeIds == null || System.Array.IndexOf(excludeIds, id) < 0) && !friends.Contains(id) && (maxRecipients == null || friends.Count < maxRecipients)) friends.Add(id);
		}
		picked = new string[0];
		Call("AppRequest title=" + title + " message=" + message + " filters=" + filter + " excluded=" + excluded + " max=" + maxRecipients,
			() => friends.Count == 0 ? "{\"cancelled\":true}" : "{\"request\":\"" + ++requests + "\",\"to\":[\"" + string.Join("\",\"", friends) + "\"]}", callback);
	}

	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		Call("API " + method + " " + query, () => Graph(query, method), callback);
	}

	// The graph requests the game makes; null for any other.
	static string Graph(string query, Facebook.HttpMethod method)
	{
		if (method == Facebook.HttpMethod.POST && query.StartsWith("/me/scores?score=")) {
			scores[AccountId] = int.Parse(query.Substring("/me/scores?score=".Length));
			return "true";
		}
		if (method == Facebook.HttpMethod.GET && query == "/" + AppId + "/scores") {
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, int> s in scores) {
				list.Add("{\"user\":{\"id\":\"" + s.Key + "\",\"name\":\"" + AccountName + "\"},\"score\":" + s.Value + "}");
			}
			return "{\"data\":[" + string.Join(",", list) + "]}";
		}
		if (method == Facebook.HttpMethod.GET && query == "/me/permissions") {
			List<string> list = granted.ConvertAll(p => "{\"permission\":\"" + p + "\",\"status\":\"granted\"}");
			return "{\"data\":[" + string.Join(",", list) + "]}";
		}
		return null;
	}

	// On the next frame: signed in, what answer gives (null: an unknown request); signed out, an error.
	static void Call(string request, System.Func<string> answer, FacebookDelegate callback)
	{
		Engine.Later(() => {
			string text = loggedIn ? answer() : null;
			string error = text != null ? null : loggedIn ? "unknown request" : "not logged in";
			Debug.Log("FB." + request + " -> " + (error ?? text));
			if (callback != null) {
				callback(new FBResult(error == null ? text : "", error));
			}
		});
	}
}

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}
