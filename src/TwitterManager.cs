/*
 * Opens the Twitter tweet intent URL with the given text escaped and prefilled.
 */
using UnityEngine;

public class TwitterManager {
		public static void Tweet (string text) {
				Application.OpenURL("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(text));
		}

}
