/*
 * Keeps booster progression in PlayerPrefs: an overall booster level and exp that turns into
 * upgrade points, plus a level for each booster type stored under that type's enum name. addExp
 * feeds exp and calls LvUp when the threshold is met, which grants one upgrade point that
 * useUpPoint later spends; Up_booster raises one type's level, capped at maxlv_bosster.
 * get_ValueBooster turns each type's level into a bonus value through a per-type factor and caches
 * all eighteen values in datalist. GetData pairs a value with a title, unit label and texture for
 * display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Display bundle built by GetData: a title, a text such as +30 Hit, and an icon texture.
/// </summary>
public class BoosterData
{
    public string _Name;
    public string _Data;
    public Texture _Image;
}

public class Booster : MonoBehaviour {


    /// <summary>
    /// Exp needed for one overall booster level; ChangeConfix can override it through the
    /// MaxExpToUpBooster key.
    /// </summary>
    public static int maxExptoup_bosster = 5;
    /// <summary>
    /// Level cap for each booster type: RandomSelectBooster skips types already at it and
    /// Up_booster clamps to it. ChangeConfix can override it through MaxLvBooster.
    /// </summary>
    public static int maxlv_bosster = 10;


    /// <summary>
    /// Cache of per-type bonus values, indexed by the BoosterType cast to int. It is filled on the
    /// first get_ValueBooster call and refilled only when reload is true, so level changes stay
    /// unseen until then.
    /// </summary>
    public static List<float> datalist = new List<float>();
    /// <summary>
    /// Overall booster level; PlayerPrefs returns 0 for a key never written, and First_setBooster
    /// seeds it with 1.
    /// </summary>
    public static int Lv()
    {
        return PlayerPrefs.GetInt("booster_lv");
    }


    public static int Exp()
    {
        return PlayerPrefs.GetInt("booster_exp");
    }

    public static int UpPoint()
    {
        return PlayerPrefs.GetInt("booster_uppoint");
    }

    /// <summary>
    /// Spends one upgrade point if any are left and reports whether it did; with zero points
    /// nothing is written and false is returned.
    /// </summary>
    public static bool useUpPoint()
    {
        bool getuse = false;
        int UpPointCount = PlayerPrefs.GetInt("booster_uppoint");
        if(UpPointCount>0)
        {
            getuse = true;
            UpPointCount--;
            PlayerPrefs.SetInt("booster_uppoint",UpPointCount);
        }
        return getuse;
    }

    /// <summary>
    /// Adds exp and reports whether a level was gained. Overflow is dropped, not carried: with a
    /// threshold of 5, exp 4 plus 3 gives 7, the level rises once and exp becomes 0, not 2. At most
    /// one level is gained per call, however large valueAdd is.
    /// </summary>
    public static bool addExp(int valueAdd)
    {
        bool getup = false;
        int exp = Exp();
        exp += valueAdd;
        if (exp >= maxExptoup_bosster)
        {
            exp = 0;  
            LvUp();
            getup = true;
            Debug.LogWarning("UP" + UpPoint());
        }

        PlayerPrefs.SetInt("booster_exp", exp);

        return getup;
    }

    /// <summary>
    /// Raises the overall level by one and grants one upgrade point; it also zeroes exp, so a
    /// direct call discards any partial progress.
    /// </summary>
    public static void LvUp()
    {
        int lv = Lv();
        lv++;
        PlayerPrefs.SetInt("booster_lv",lv);

        int pointup = UpPoint();
        pointup++;
        PlayerPrefs.SetInt("booster_uppoint",pointup);

        //reset exp = 0
        PlayerPrefs.SetInt("booster_exp",0);
    }

    
    /// <summary>
    /// Picks uniformly among the eighteen types still below maxlv_bosster; Random.Range with int
    /// bounds excludes the upper bound, so each index of listBoo can be drawn. When every type is
    /// at the cap the result is BoosterType.Null.
    /// </summary>
    public static BoosterType RandomSelectBooster()
    {
        BoosterType BT = BoosterType.Null;
        List<BoosterType> listBoo = new List<BoosterType>();
        for(int i=0;i<18;i++)
        {
            if(get_lvbooster((BoosterType)i)<maxlv_bosster)
            {
                listBoo.Add((BoosterType)i);
            }
        }
        if(listBoo.Count>0)
        {
            int indexRand = Random.Range(0,listBoo.Count);
            BT = listBoo[indexRand];
        }
        return BT;
    }

    /// <summary>
    /// Raises one type's level by one, clamped to maxlv_bosster, and stores it under the enum's
    /// name, so booster_rpg at 10 stays at 10. The datalist cache is not touched, so pass reload
    /// true to get_ValueBooster afterwards to see the new value.
    /// </summary>
    public static void Up_booster(BoosterType bt)
    {
        int lv = get_lvbooster(bt);
        lv++;
		if(lv>maxlv_bosster)
		{
				lv= maxlv_bosster;
		}
        Debug.LogWarning("bt:"+bt.ToString()+"      +Lv:"+lv);
        PlayerPrefs.SetInt(bt.ToString(),lv);
    }
    /// <summary>
    /// Reads a type's level from the key equal to its enum name, the same keys that
    /// First_setBooster seeds with 0.
    /// </summary>
    public static int get_lvbooster(BoosterType bt)
    {
        return PlayerPrefs.GetInt(bt.ToString());
    }

    /// <summary>
    /// Lists the types whose level is nonzero, in enum order.
    /// </summary>
    public static List<BoosterType> get_BoosterList()
    {
        List<BoosterType> bList = new List<BoosterType>();
        for(int i=0;i<18;i++)
        {
            BoosterType _boo = (BoosterType)i;
            if(get_lvbooster(_boo)!=0)
            {
                bList.Add(_boo);
            }
        }
        return bList;
    }

    public static float get_ValueBooster(BoosterType bt)
    {
        return get_ValueBooster(bt,false);
    }

    /// <summary>
    /// Rebuilds the cache when it is empty or reload is true, computing level times a per-type
    /// factor for all eighteen types, then returns bt's entry. For example, booster_combomax at
    /// level 3 gives 30, booster_startcoin at level 2 gives 1000 and booster_boxtime at level 3
    /// gives 1.5. A type with no case stays 0.
    /// </summary>
    public static float get_ValueBooster(BoosterType bt,bool reload)
    {
        if(datalist.Count == 0 || reload)
        {
            datalist.Clear();
            for(int i=0;i<18;i++)
            {
                BoosterType _boo = (BoosterType)i;
                float x = 0;
                switch(_boo)
                {
                    case BoosterType.booster_shotgun:
                        x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_m16:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_lasergun:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_rpg:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_degger:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_cannon:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_minigun:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_missile:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_lighting:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_laser:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_burn:
                         x = 1*get_lvbooster(_boo);
                    break;

                    case BoosterType.booster_x2coin:
                    x = 1.5f *get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_x2poin:
                    x = 1.5f *get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_auto:
                    x = 1.5f *get_lvbooster(_boo);
                    break;

                    case BoosterType.booster_boxtime:
                        x = 0.5f *get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_homelive:
                         x = 1*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_combomax:
                         x = 10*get_lvbooster(_boo);
                    break;
                    case BoosterType.booster_startcoin:
                        x = 500*get_lvbooster(_boo);
                    break;
                }
                datalist.Add(x);
            }
        }
        return datalist[(int)bt];
    }

    /// <summary>
    /// Builds the display entry for one type. Weapon types take their icon from _manager.loadimage
    /// by weapon name. Tower types take the tower's name from TowerFunction and a texture from
    /// Resources under Upgrade/. The rest use fixed titles. A type with no case returns an empty
    /// BoosterData whose fields are null.
    /// </summary>
    public static BoosterData GetData(BoosterType bts)
    {
        BoosterData data = new BoosterData();
        switch(bts)
        {
            case BoosterType.booster_shotgun:
            data = _Init_mode("Shotgun Booster","LifeTime",bts,_manager.loadimage(weapontype.Shotgun.ToString()));
            break;
            case BoosterType.booster_m16:
            data = _Init_mode("M16 Booster","LifeTime",bts,_manager.loadimage(weapontype.M16.ToString()));
            break;
            case BoosterType.booster_lasergun:
            data = _Init_mode("Sparking Booster","LifeTime",bts,_manager.loadimage(weapontype.LightGun.ToString()));
            break;
            case BoosterType.booster_rpg:
            data = _Init_mode("RPG Booster","LifeTime",bts,_manager.loadimage(weapontype.RPG.ToString()));
            break;
            case BoosterType.booster_degger:
            data = _Init_mode("Degger Booster","LifeTime",bts,_manager.loadimage(weapontype.Dagger.ToString()));
            break;

            case BoosterType.booster_cannon:
            data = _Init_mode(TowerFunction.getTowerData(towertype.cannon)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.cannon.ToString()));
            break;
            case BoosterType.booster_minigun:
            data = _Init_mode(TowerFunction.getTowerData(towertype.minigun)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.minigun.ToString()));
            break;
            case BoosterType.booster_missile:
            data = _Init_mode(TowerFunction.getTowerData(towertype.missile)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.missile.ToString()));
            break;
            case BoosterType.booster_lighting:
             data = _Init_mode(TowerFunction.getTowerData(towertype.lighting)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.lighting.ToString()));
            break;
            case BoosterType.booster_laser:
             data = _Init_mode(TowerFunction.getTowerData(towertype.laser)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.laser.ToString()));
            break;
            case BoosterType.booster_burn:
             data = _Init_mode(TowerFunction.getTowerData(towertype.burn)._Name,"LifePoint",bts,(Texture)Resources.Load("Upgrade/"+towertype.burn.ToString()));
            break;

            case BoosterType.booster_x2coin:
            data = _Init_mode("Double Coins","LifePoint",bts,_manager.loadimage(ItemGod.x2coin.ToString()));
            break;
            case BoosterType.booster_x2poin:
            data = _Init_mode("Double Points","LifePoint",bts,_manager.loadimage(ItemGod.x2point.ToString()));
            break;
            case BoosterType.booster_auto:
            data = _Init_mode("Auto Bot","LifePoint",bts,_manager.loadimage(ItemGod.autobot.ToString()));
            break;

            case BoosterType.booster_boxtime:
            data = _Init_mode("Box Booster","% Drop LifeTime",bts,_manager.loadimage("Box"));
            break;
            case BoosterType.booster_homelive:
            data = _Init_mode("Life Point Booster","LifePoint",bts,_manager.loadimage("Home"));
            break;
            case BoosterType.booster_combomax:
            data = _Init_mode("Combo Booster","Hit",bts,_manager.loadimage("Combo"));
            break;
            case BoosterType.booster_startcoin:
            data = _Init_mode("Coin Booster","Coins StartGame",bts,_manager.loadimage("Coin"));
            break;
        }
        return data;
    }

    /// <summary>
    /// Formats the bonus as a plus sign, the value and the unit, so value 30 with Hit gives +30
    /// Hit. The value comes from get_ValueBooster without reload, so it is the cached one.
    /// </summary>
    public static BoosterData _Init_mode(string name, string valuename, BoosterType bt,Texture image)
    {
        return new BoosterData{_Name=name,_Data="+"+get_ValueBooster(bt)+" "+valuename,_Image=image};
    }
}
