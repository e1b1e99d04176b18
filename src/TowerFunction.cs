/*
 * Loads tower definitions and in-game shop entries from Resources text assets into two static
 * lists, and looks towers up by name or type. Each tower file is split into '#' sections of the
 * form key>value. Its lv section holds one upgrade level per line, written as comma-separated
 * Key:Value pairs. The shop file holds one entry per line in the same pair format. loadingAllTower
 * fills TowerDataList, which getTowerData searches; readshop rebuilds ShopDataList, whose prices
 * _towermanager raises on purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerFunction
{


    public static List<ShopData> ShopDataList = new List<ShopData>();

    public static List<TowerData> TowerDataList = new List<TowerData>();



    /// <summary>
    /// Compares the enum name of every index from 0 to CountTower - 1 with towerstr,
    /// case-sensitively. Returns _NULL when none matches. The loop does not stop at a match.
    /// </summary>
    public static towertype FindTowerType(string towerstr)
    {
        towertype returnTowerByStr = towertype._NULL;


        for (int i = 0; i < _data_editor.CountTower; i++)
        {


            towertype towercheck = (towertype)i;
            string strcheck = towercheck.ToString();

            if (strcheck == towerstr) { returnTowerByStr = towercheck; }


        }

        return returnTowerByStr;
    }

    /// <summary>
    /// TowerDataList is not cleared here, so each call appends one more entry per tower type.
    /// </summary>
    public static void loadingAllTower()
    {
        for (int i = 0; i < _data_editor.CountTower; i++)
        {

            towertype chektowei = (towertype)i;
            readdatatower(chektowei);
        }
    }

    /// <summary>
    /// Returns the last matching entry, so after repeated loads the newest copy wins. When nothing
    /// matches it returns a fresh TowerData with no name and an empty upgrade list, never null.
    /// </summary>
    public static TowerData getTowerData(towertype Tw)
    {
        TowerData _tower = new TowerData();
        for (int i = 0; i < TowerDataList.Count; i++)
        {	
            if (TowerDataList[i]._towertype == Tw) { _tower = TowerDataList[i]; }
        }
        return _tower;
    }


    public static void readdatatower(towertype tower)
    {

        // Resources.Load returns null when Tower/<name> is missing, and the .text access then
        // throws.
        TextAsset textAsset = (TextAsset)Resources.Load("Tower/" + tower.ToString()); ;
        string[] readtext = textAsset.text.Split('#');

        TowerData towerdata = new TowerData();


        for (int a = 0; a < readtext.Length; a++)
        {

            // Sections whose key is not recognised, such as any text before the first '#', are
            // skipped.
            string[] split2 = readtext[a].Split('>');

            if (split2[0] == "name")
            {
                // Newlines are stripped from name and key, but description keeps its line breaks.
                towerdata._Name = split2[1].Replace("\n", string.Empty);
            }
            if (split2[0] == "key")
            {
                towerdata._towertype = TowerFunction.FindTowerType(split2[1].Replace("\n", string.Empty));
            }

            if (split2[0] == "description")
            {
                towerdata._Description = split2[1];
            }

            if (split2[0] == "lv")
            {
                string[] split3 = split2[1].Split('\n');

                // The first piece is whatever follows lv> on its own line, and the last is the
                // text before the next '#', so both are skipped. Example:
                // "lv>\nCoin:100,Token:0,Count:1.5,Time:3\n" splits into three pieces, and only
                // index 1 becomes a level.
                for (int x = 1; x < split3.Length - 1; x++)
                {

                    TowerUpgradeData lvdata = new TowerUpgradeData();

                    string[] split4 = split3[x].Split(',');
                    for (int y = 0; y < split4.Length; y++)
                    {
                        string[] split5 = split4[y].Split(':');

                        if (split5[0] == "Coin") { lvdata._Coin = System.Convert.ToInt32(split5[1]); }
                        if (split5[0] == "Token") { lvdata._Token = System.Convert.ToInt32(split5[1]); }
                        // Count and Time are parsed with the invariant culture, so 1.5 reads the
                        // same on devices whose locale uses a decimal comma.
                        if (split5[0] == "Count") { lvdata._Count = System.Convert.ToSingle(split5[1], System.Globalization.CultureInfo.InvariantCulture); }
						if (split5[0] == "Time") { lvdata._Time = System.Convert.ToSingle(split5[1], System.Globalization.CultureInfo.InvariantCulture); }
					}

                    // Levels are appended in file order, so list index 0 is the first lv line.
                    towerdata.TowerUpgradeDataList.Add(lvdata);


                }

            }
        }


        TowerDataList.Add(towerdata);


    }

    public static void readshop()
    {

        ShopDataList.Clear();

        TextAsset textAsset = (TextAsset)Resources.Load("shopingame");
        string[] readtext = textAsset.text.Split('\n');


        for (int i = 0; i < readtext.Length; i++)
        {

            // Every line adds an entry, including a blank one, which becomes a ShopData with
            // default fields.
            ShopData shopdata = new ShopData();

            string[] split2 = readtext[i].Split(',');



            for (int a = 0; a < split2.Length; a++)
            {
                string[] split3 = split2[a].Split(':');


                if (split3[0] == "Name")
                {
                    shopdata._Namge = split3[1];
                }
                if (split3[0] == "Cost")
                {
                    shopdata._Cost = System.Convert.ToInt32(split3[1]);
                }
                if (split3[0] == "CostPlus")
                {
                    shopdata._CostPlus = System.Convert.ToInt32(split3[1]);
                }
                if (split3[0] == "Type")
                {
                    // A Type value other than one or many leaves itemtype at its default.
                    if (split3[1] == "one")
                    {
                        shopdata.itemtype = InappType.one;
                    }
                    if (split3[1] == "many")
                    {
                        shopdata.itemtype = InappType.many;
                    }

                }

                if (split3[0] == "Weapontype")
                {
                    shopdata._weapontype = _manager.Get_WanponType(split3[1]);
                }



            }

            ShopDataList.Add(shopdata);
        }
    }

    /// <summary>
    /// _Cost changes after loading: each coin purchase in _towermanager adds _CostPlus to it.
    /// </summary>
    public class ShopData
    {

        public weapontype _weapontype;
        public int _Cost;
        public int _CostPlus;
        public InappType itemtype;
        public string _Namge;
    }

    public class TowerUpgradeData
    {

        public int _Coin;
        public int _Token;
		public float _Time;
        public float _Count;
    }

    public class TowerData
    {

        public string _Name;
        public towertype _towertype;
        public string _Description;

        public List<TowerUpgradeData> TowerUpgradeDataList = new List<TowerUpgradeData>();
    }

}
