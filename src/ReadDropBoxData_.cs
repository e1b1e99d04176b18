/*
 * Downloads a text from Path once, splits it on '|' into wave, mission and config sections, and
 * publishes them through static fields. On failure it falls back to the last text cached in
 * PlayerPrefs. init starts the download only when _isUse is set, and only the first time. Both
 * outcomes set _isInitzDataDropBox and show _loadfinish.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class ReadDropBoxData_ : MonoBehaviour
{
	public string Path;
	public static string Data = null;
	public static string DataWave;
	public static string DataConfig;
	public static string DataMission;
	public bool _isUse;
	public GameObject _loadfinish;
	public static bool _isInitzDataDropBox;
	public static bool _isDataDropBoxFinish;
	private bool _isInitz;
	private bool finish_isFix;

	private void loadfinish( string data)
    {
		_isInitzDataDropBox = true;
		_isDataDropBoxFinish = true;
		_loadfinish.SetActive(true);
		Data = data;
		// Needs at least three '|'-separated parts; both callers check Length > 2 first, and any
		// parts past the third are ignored.
		string[] arr = data.Split(new char[]{ '|'});
		DataWave = arr[0];
		DataMission = arr[1];
		DataConfig = arr[2];
		Debug.Log("loadfinish");

		// A successful load is cached here so loadfail can reuse it later.
		PlayerPrefs.SetString("DataDate", System.DateTime.Now.ToString());
		PlayerPrefs.SetString("DataGameLoadingFinish", data);
	}

	private void loadfail()
    {
		_isInitzDataDropBox = true;
		_isDataDropBoxFinish = false;
		_loadfinish.SetActive(true);
		Data = string.Empty;
		DataWave = string.Empty;
		DataConfig = string.Empty;
		DataMission = string.Empty;
		Debug.Log("loadfail");
		// Falls back to the last cached text. With no cache, or one without the three sections,
		// everything stays empty and _isDataDropBoxFinish stays false.
		if(PlayerPrefs.GetString("DataGameLoadingFinish").Split('|').Length > 2)
        {
			loadfinish(PlayerPrefs.GetString( "DataGameLoadingFinish"));
		}
	}

	public void init()
    {
		if(_isUse && !_isInitz)
        {
			_isInitz = true;
			loadFix();
		}
	}

	private void loadFix()
    {
		Data = string.Empty;
		StartCoroutine( loadfix( Path));
	}

	private IEnumerator loadfix( string url)
	{
		WWW www = new WWW(url);
		yield return www;
		string TextData = www.text;
		Debug.Log(TextData);
		_isInitzDataDropBox = true;

		// An error, or a response without the three sections, counts as a failure.
		if (www.error == null && TextData.Split('|').Length > 2)
        {
			loadfinish(TextData);
		}
        else
        {
			loadfail();
		}
	}
}
