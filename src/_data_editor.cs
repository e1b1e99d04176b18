/*
 * Holds game tuning values and first-run setup for saved progress, all as statics. ChangeConfix
 * overrides several tunables from a remote key:value string, along with two Booster limits and a
 * notification message. On a fresh install LoadData seeds PlayerPrefs through First, which calls
 * LoadData again so that the second pass reads the stored tower levels into lv_tower. LoadData
 * then runs any unfinished first-run setters, refreshes the FirstTime popup flags and asks the
 * tower manager to update which towers show. SaveData and the popup setters write PlayerPrefs,
 * then reload or refresh these statics.
 */
using UnityEngine;

public class _data_editor : MonoBehaviour 
{
	public const int CountTower = 8;
	/// <summary>
	/// Indexed by firsttype; true means that popup is still unseen, that is, its stored flag is 0.
	/// </summary>
	public static bool[] FirstTime = new bool[10];
	/// <summary>
	/// Tower levels indexed by towertype, which LoadData reads from keys named after each tower.
	/// </summary>
	public static int[] lv_tower = new int[CountTower];
	public static int[] CostUse_tower = new int[CountTower];
	public const int Token_bonusStartLogin = 10;
	public static int Token_bonusLookEndVdo = 10;
	public static int InviteMax = 200;
	public static int StartCoin_ = 1000;
	public static int StartMaxLife_ = 20;
	public static int LivePointTower = 6;
	public static int token;
	public static float TimeItem_max = 10;
	public static int Combo_max = 100;
	public static float WeaponItem_max = 10;
	public static int BoxChangeToAds = 20;
	public static int StartCoinByBoxAds = 3000;
	public static int CoinByBox = 5000;
	public static float perSummaryCoinByBoxAds = 0.3f;
	public static int EndGameChangeTogetAds = 35;
	public static int BoxChangeToAdsCoin_A = 0;
	public static int BoxChangeToAdsCoin_B = 2;
	public static int ShopExchangeTokentoCoin = 10000;
	public static float NotificationManager_Day = 2;
	public const int MaxLvTower = 10;
    
    /// <summary>
    /// Some keys differ from the fields they set: StartCoin sets StartCoin_, LifePointTower sets
    /// LivePointTower, EndGamegetTokenbyAds sets Token_bonusLookEndVdo and MyHpStart sets
    /// StartMaxLife_.
    /// </summary>
    public static void ChangeConfix()
    {
        // Remote config is comma-separated key:value pairs. Newlines are removed first so line
        // breaks between entries don't end up inside keys. Empty entries and unknown keys are
        // ignored; numbers are read with a dot, whatever the device's language.
        string _datain = ReadDropBoxData_.DataConfig.Replace("\n",string.Empty);
        string[] splits =_datain.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);
        foreach(string str in splits)
        {
            // Only the text between the first and second colon is taken as the value, so a value
            // cannot contain a colon or a comma. An entry with no colon makes vals[1] throw, and
            // the entries after it are not applied.
            string[] vals = str.Split(':');
            Debug.Log("str:"+str);
            Debug.Log("value0:"+vals[0]);
            Debug.Log("value1:"+vals[1]);
            if(vals[0] == "BoxChangeToAds"){
                BoxChangeToAds = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "StartCoin"){
                StartCoin_ = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "CoinByBox"){
                CoinByBox = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "StartCoinByBoxAds"){
                StartCoinByBoxAds = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "perSummaryCoinByBoxAds"){
                perSummaryCoinByBoxAds = System.Convert.ToSingle(vals[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            if(vals[0] == "LifePointTower"){
                LivePointTower = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "EndGameChangeTogetAds"){
                EndGameChangeTogetAds = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "EndGamegetTokenbyAds"){
                Token_bonusLookEndVdo = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "BoxChangeToAdsCoin"){
                // The value is two integers joined by a dash, so 0-2 sets A to 0 and B to 2.
                string[] vals2 = vals[1].Split('-');
                BoxChangeToAdsCoin_A = System.Convert.ToInt32(vals2[0]);
                BoxChangeToAdsCoin_B = System.Convert.ToInt32(vals2[1]);
            }

            if(vals[0] == "MaxLvBooster"){
                // The field is static and read on each call, so the new cap applies from the next
                // RandomSelectBooster or Up_booster call.
                Booster.maxlv_bosster = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "MaxExpToUpBooster"){
                Booster.maxExptoup_bosster = System.Convert.ToInt32(vals[1]);
            }

            if(vals[0] == "MyHpStart"){
                StartMaxLife_ = System.Convert.ToInt32(vals[1]);
            }

            if(vals[0] == "TimeItem_max"){
                TimeItem_max = System.Convert.ToSingle(vals[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            if(vals[0] == "WeaponItem_max"){
                WeaponItem_max = System.Convert.ToSingle(vals[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            if(vals[0] == "Combo_max"){
                Combo_max = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "ShopExchangeTokentoCoin"){
                Debug.Log("ShopExchangeTokentoCoin!!!!");
                ShopExchangeTokentoCoin = System.Convert.ToInt32(vals[1]);
            }
            if(vals[0] == "NotificationManager_Day"){
                NotificationManager_Day = System.Convert.ToSingle(vals[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            if(vals[0] == "NotificationManager_Message"){
                // Writes to FenroRoSettings.instance, so that instance must exist when the config
                // is applied.
                FenroRoSettings.instance.LocalNotificationMessage = vals[1];
            }
            Debug.Log("ShopExchangeTokentoCoin:"+ShopExchangeTokentoCoin.ToString());
        }
    }

	/// <summary>
	/// A First value of 0 means a fresh install. First then writes the defaults and calls back
	/// here. The nested call finds First set, reads the levels and also runs the rest of this
	/// method, so on a fresh install Set_FirstTimePopup and CheckShowTower run twice.
	/// </summary>
	public static void LoadData()
	{
        if (PlayerPrefs.GetInt("First") == 0)
		{
			First();
		}
		else
		{
			token = PlayerPrefs.GetInt("token");
			lv_tower[(int)towertype.cannon] = PlayerPrefs.GetInt("cannon");
			lv_tower[(int)towertype.laser] = PlayerPrefs.GetInt("laser");
			lv_tower[(int)towertype.minigun] = PlayerPrefs.GetInt("minigun");
			lv_tower[(int)towertype.missile] = PlayerPrefs.GetInt("missile");
			lv_tower[(int)towertype.lighting] = PlayerPrefs.GetInt("lighting");
			lv_tower[(int)towertype.trap] = PlayerPrefs.GetInt("trap");
			lv_tower[(int)towertype.burn] = PlayerPrefs.GetInt("burn");
			lv_tower[(int)towertype.lasertrap] = PlayerPrefs.GetInt("lasertrap");
		}



        // Each setter stores its own flag as 1, so each runs once per install. FirstTimePopup also
        // calls LoadData, which now finds that flag set and does not loop.
        if(PlayerPrefs.GetInt("First_setTower") == 0){First_setTower();}
        if(PlayerPrefs.GetInt("First_setBooster") == 0){First_setBooster();}
        if(PlayerPrefs.GetInt("FirstTimePopup") == 0){FirstTimePopup();}

        // Runs on every load so that FirstTime matches the stored flags.
        Set_FirstTimePopup();

		_manager.mg.tower.CheckShowTower();
	}

	public static void SaveData(UpgradeType up,int addValue)
	{
		// The key is the UpgradeType name. LoadData re-reads only the eight tower keys, so
		// lv_tower reflects the change only when that name is one of them.
		int lv = PlayerPrefs.GetInt(up.ToString()) + addValue;
		PlayerPrefs.SetInt(up.ToString(), lv);
		LoadData();
	}

	/// <summary>
	/// Fresh-install defaults: 12 tokens and every tower at level 0.
	/// </summary>
	public static void First()
	{
		PlayerPrefs.SetInt("First", 1);
		PlayerPrefs.SetInt("token", 12);
		PlayerPrefs.SetInt("cannon", 0);
		PlayerPrefs.SetInt("laser", 0);
		PlayerPrefs.SetInt("minigun", 0);
		PlayerPrefs.SetInt("missile", 0);
		PlayerPrefs.SetInt("lighting", 0);
		PlayerPrefs.SetInt("trap", 0);
		PlayerPrefs.SetInt("burn", 0);
		PlayerPrefs.SetInt("lasertrap", 0);
		LoadData();
	}

    /// <summary>
    /// Seeds each tower's post key with its own default post name.
    /// </summary>
    public static void First_setTower()
    {
        Debug.Log("XXXXXXXX");
        PlayerPrefs.SetInt("First_setTower", 1);
        PlayerPrefs.SetString("post_cannon","#postA");
        PlayerPrefs.SetString("post_laser","#postB");
        PlayerPrefs.SetString("post_minigun","#postC");
        PlayerPrefs.SetString("post_missile","#postD");
        PlayerPrefs.SetString("post_lighting","#postE");
        PlayerPrefs.SetString("post_trap","#postF");
        PlayerPrefs.SetString("post_burn","#postG");
        PlayerPrefs.SetString("post_lasertrap","#postH");
    }

    /// <summary>
    /// Sets the overall booster level to 1 and zeroes exp, points and every per-type level. The
    /// per-type keys are the BoosterType names that Booster.get_lvbooster reads.
    /// </summary>
    public static void First_setBooster()
    {
        Debug.Log("XXXXXXXX");
        PlayerPrefs.SetInt("First_setBooster", 1);

        PlayerPrefs.SetInt("booster_lv", 1);
        PlayerPrefs.SetInt("booster_lvup_firstTime",0);
        PlayerPrefs.SetInt("booster_exp",0);
        PlayerPrefs.SetInt("booster_uppoint",0);

        PlayerPrefs.SetInt("booster_cannon",0);
        PlayerPrefs.SetInt("booster_laser",0);
        PlayerPrefs.SetInt("booster_minigun",0);
        PlayerPrefs.SetInt("booster_missile",0);
        PlayerPrefs.SetInt("booster_lighting",0);
        PlayerPrefs.SetInt("booster_burn",0);

        PlayerPrefs.SetInt("booster_shotgun",0);
        PlayerPrefs.SetInt("booster_rpg",0);
        PlayerPrefs.SetInt("booster_lasergun",0);
        PlayerPrefs.SetInt("booster_m16",0);
        PlayerPrefs.SetInt("booster_degger",0);

        PlayerPrefs.SetInt("booster_boxtime",0);
        PlayerPrefs.SetInt("booster_homelive",0);
        PlayerPrefs.SetInt("booster_combomax",0);
        PlayerPrefs.SetInt("booster_startcoin",0);
        PlayerPrefs.SetInt("booster_x2coin",0);
        PlayerPrefs.SetInt("booster_x2poin",0);
        PlayerPrefs.SetInt("booster_auto",0);
    }

	/// <summary>
	/// Clears the invite list and the invite count that Invite reads, then reloads.
	/// </summary>
	public static void FirstInvite()
	{
		PlayerPrefs.SetInt("FirstInvite", 1);
		PlayerPrefs.SetInt("invite_count",0);
		PlayerPrefs.SetString("invite_listname",string.Empty);
		LoadData();
	}

	public static void FirstTimePopup()
	{
		PlayerPrefs.SetInt("FirstTimePopup", 1);
		PlayerPrefs.SetInt("FirstTimePopup_Seagull",0);
		PlayerPrefs.SetInt("FirstTimePopup_Owl",0);
		PlayerPrefs.SetInt("FirstTimePopup_Hen",0);
		PlayerPrefs.SetInt("FirstTimePopup_Crow",0);
		PlayerPrefs.SetInt("FirstTimePopup_Tur",0);
        PlayerPrefs.SetInt("FirstTimePopup_Tower",0);
		LoadData();
	}

	/// <summary>
	/// Rebuilds FirstTime from the six stored flags: 0 gives true, any other value gives false.
	/// </summary>
	public static void Set_FirstTimePopup()
	{
		if( PlayerPrefs.GetInt("FirstTimePopup_Seagull") == 0){
			FirstTime[(int)firsttype.Seagull] = (true);
		}else{
			FirstTime[(int)firsttype.Seagull] = (false);
		}
		if( PlayerPrefs.GetInt("FirstTimePopup_Owl") == 0){
			FirstTime[(int)firsttype.Owl] = (true);
		}else{
			FirstTime[(int)firsttype.Owl] = (false);
		}
		if( PlayerPrefs.GetInt("FirstTimePopup_Hen") == 0){
			FirstTime[(int)firsttype.Hen] = (true);
		}else{
			FirstTime[(int)firsttype.Hen] = (false);
		}
		if( PlayerPrefs.GetInt("FirstTimePopup_Crow") == 0){
			FirstTime[(int)firsttype.Crow] = (true);
		}else{
			FirstTime[(int)firsttype.Crow] = (false);
		}
		if( PlayerPrefs.GetInt("FirstTimePopup_Tur") == 0){
			FirstTime[(int)firsttype.Tur] = (true);
		}else{
			FirstTime[(int)firsttype.Tur] = (false);
		}

        if( PlayerPrefs.GetInt("FirstTimePopup_Tower") == 0){
            FirstTime[(int)firsttype.Tower] = (true);
        }else{
            FirstTime[(int)firsttype.Tower] = (false);
        }
	}

	/// <summary>
	/// Marks one popup as seen by storing 1 under its key, then refreshes FirstTime so the change
	/// shows at once.
	/// </summary>
	public static void Set_FirstTimePopup(firsttype ft)
	{
		if( ft == firsttype.Seagull ){PlayerPrefs.SetInt("FirstTimePopup_Seagull",1);}
		if( ft == firsttype.Owl ){PlayerPrefs.SetInt("FirstTimePopup_Owl",1);}
		if( ft == firsttype.Hen ){PlayerPrefs.SetInt("FirstTimePopup_Hen",1);}
		if( ft == firsttype.Crow ){PlayerPrefs.SetInt("FirstTimePopup_Crow",1);}
		if( ft == firsttype.Tur ){PlayerPrefs.SetInt("FirstTimePopup_Tur",1);}
        if( ft == firsttype.Tower ){PlayerPrefs.SetInt("FirstTimePopup_Tower",1);}
		Set_FirstTimePopup();
	}
}
