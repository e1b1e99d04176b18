/*
 * Stores invited names in PlayerPrefs as one comma-separated string, each name followed by a
 * comma, and keeps their count in a separate key that AddInvite_Listname refreshes after each
 * merge.
 */
using UnityEngine;
using System.Collections.Generic;
public class Invite : MonoBehaviour {

	public static int GetInvite_Count()
	{
		return PlayerPrefs.GetInt("invite_count");
	}

	public static string[] GetInvite_strList()
	{
		return PlayerPrefs.GetString("invite_listname").Split(',');
	}

	public static string GetInvite_str()
	{
		return PlayerPrefs.GetString("invite_listname");
	}

	/// <summary>
	/// Appends incoming names not already stored and skips the {cancelled:true} marker.
	/// </summary>
	public static void AddInvite_Listname(string strlistname)
	{
		List<string> libraryList = new List<string>();
		string strLibaryString = GetInvite_str();
		string[] strlib = strLibaryString.Split(',');
		foreach(string str in strlib)
		{
			libraryList.Add(str);
		}

		string[] strname =strlistname.Split(',');
		string appenString = string.Empty;
        foreach(string str in strname)
        {
        	if (! libraryList.Contains(str) && str != "{cancelled:true}")
        	{
        		appenString += str+",";
        	}
        }

        strLibaryString += appenString;
		PlayerPrefs.SetString("invite_listname",strLibaryString);

		Debug.Log("ListNameLibrary : "+strLibaryString );

		// The trailing comma leaves an empty last piece, hence the minus one: a,b, splits into
		// three pieces, giving a count of 2.
		int count = strLibaryString.Split(',').Length;
		if ( count > 0 ) count-=1;
		PlayerPrefs.SetInt("invite_count",count);
	}

}
