// Stand-in for the studio backend's push-token request (an HTTP call sending the GCM/APNs token).
// It records the token in LastToken and calls back on the next frame.
using System;
using UnityEngine;

public class APIResponse
{
}

public class RequestTokenAPIRequest
{
	// The last token sent to the backend.
	public static string LastToken;

	public string token;

	public void Request(Action<APIResponse> callback)
	{
		LastToken = token;
		Debug.Log("Backend: push token " + token);
		Engine.Later(() => {
			if (callback != null) {
				callback(new APIResponse());
			}
		});
	}
}
