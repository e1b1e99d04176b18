/*
 * Reads the Game_Editor text resource line by line and stores each key#value pair in PlayerPrefs
 * as a string; lines without a '#' are skipped.
 */
using UnityEngine;


public class gameset : MonoBehaviour
{

    public static void load_gameset()
    {

        TextAsset asset = (TextAsset)Resources.Load("Game_Editor");
        string[] str = asset.text.Split('\n');
        Debug.Log(asset.text);
        for (int i = 0; i < str.Length; i++)
        {
            string[] split_str = str[i].Split('#');
            if (split_str.Length < 2)
                continue;
            string key = split_str[0];
            string strdata = split_str[1];
            PlayerPrefs.SetString(key, strdata);
        }
    }

}
