/*
 * Activates, looks up, checks and repairs the eight towers of a level, and sells shop items for
 * coins or tokens. Each tower is a scene component whose initz field does the tower work.
 * InitConstractTower builds a tower during play, counts it in TowerLvPlaying and reports a mission
 * event. CheckShowTower instead shows the towers already owned, according to
 * _data_editor.lv_tower. The towertype lasertrap is served by the _isBalloon component throughout.
 * A purchase hands the weapon to _manager.mg.shoot.initWeaponByShop, which starts its timed use.
 */
using UnityEngine;

public class _towermanager : MonoBehaviour
{

	/// <summary>
	/// The methods below dereference these components without null checks, so each must be assigned
	/// in the scene.
	/// </summary>
	public cannon _isCannon;
	public laser _isLaser;
	public minigun _isMinigun;
	public missile _isMissile;
	public lighting _isLighting;
	public trap _isTrap;
	public burn _isBurn;
	public balloon _isBalloon;

	/// <summary>
	/// Shop item awaiting purchase; BuyItem clears it only after a successful buy.
	/// </summary>
	public Con_itemshopObj SelectShop;


	public Color BokenTower_Color;

	/// <summary>
	/// Per-type build count, indexed by (int)towertype and sized to _data_editor.CountTower.
	/// </summary>
	public int[] TowerLvPlaying = new int[_data_editor.CountTower];



	public void InitConstractTower(towertype tower)
	{


		// Towers with life start with LivePointTower plus their booster, truncated by the int
		// cast, so a booster of 2.7 adds 2. Trap and lasertrap are initialised with 0.
		switch (tower) {
		case towertype.cannon:
			_isCannon.gameObject.SetActive (true);
            _isCannon.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_cannon));
            _isCannon.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Cannon_get;
            break;
		case towertype.laser:
			_isLaser.gameObject.SetActive (true);
            _isLaser.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_laser));
            _isLaser.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Laser_get;
            break;
		case towertype.minigun:
			_isMinigun.gameObject.SetActive (true);
            _isMinigun.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_minigun));
            _isMinigun.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Minigun_get;
            break;
		case towertype.missile:
			_isMissile.gameObject.SetActive (true);
            _isMissile.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_missile));
            _isMissile.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Missile_get;
            break;
		case towertype.lighting:
			_isLighting.gameObject.SetActive (true);
            _isLighting.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_lighting));
            _isLighting.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Lighting_get;
            break;
		case towertype.trap:
			_isTrap.gameObject.SetActive (true);
			_isTrap.initz.InitTower(0);
            _isTrap.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Trapboom_get;
            break;
        case towertype.burn:
			_isBurn.gameObject.SetActive (true);
            _isBurn.initz.InitTower(_data_editor.LivePointTower + (int)Booster.get_ValueBooster(BoosterType.booster_burn));
            _isBurn.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Burn_get;
            break;
		case towertype.lasertrap:
			_isBalloon.gameObject.SetActive (true);
			_isBalloon.initz.InitTower(0);
            _isBalloon.initz.tw_sounds = Sound_.sound._list._sound_Sfx_Balloon_get;
            break;
		default:
			break;
		}


		// Incremented on every call, including for a type the switch does not handle, so
		// (int)tower must be below CountTower.
		TowerLvPlaying [(int)tower]++;


        // Each tower type reports its own consTowerMax mission event.
        if (tower == towertype.cannon)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_canon);
        }
        if (tower == towertype.minigun)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_minigun);
        }
        if (tower == towertype.missile)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_missile);
        }
        if (tower == towertype.laser)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_laser);
        }
        if (tower == towertype.lasertrap)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_lasertrap);
        }
        if (tower == towertype.burn)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_burn);
        }
        if (tower == towertype.lighting)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_lighting);
        }
        if (tower == towertype.trap)
        {
            mission_.Event_Keeper(MISSION_Keeper.consTowerMax_trap);
        }


    }



    /// <summary>
    /// Buys the selected shop item with tokens or coins, as the item is priced, and then clears the
    /// selection. Only coin purchases raise the price for next time and add the item to the quick
    /// bar.
    /// </summary>
    public void BuyItem()
    {
        Debug.Log("BuyItem");
        // Requires SelectShop to be set. The balance compared is tokens or coins, depending on
        // isUseToken. If the balance falls short, nothing happens and SelectShop stays selected.
        if ((SelectShop.isUseToken ? _data_editor.token : _manager.Coin) >= SelectShop.MyShopData._Cost)
        {
            // The weapon starts before the cost is taken.
            _manager.mg.shoot.initWeaponByShop(SelectShop.MyShopData._weapontype);
            if (SelectShop.isUseToken)
            {
                _manager.mg.ui.changeToken(-SelectShop.MyShopData._Cost);
            }
            else
            {
                _manager.mg.ui.changeCoin(-SelectShop.MyShopData._Cost);
                // Example: an item at 100 with _CostPlus 50 costs 150 next time. The change is
                // made on the ShopData object itself, so every holder of that object sees the new
                // price.
                SelectShop.MyShopData._Cost += SelectShop.MyShopData._CostPlus;
                _manager.mg.ui.AddQuickitem(SelectShop.MyShopData);
            }
            SelectShop = null;
        }
    }

    /// <summary>
    /// Coin-only purchase for the quick bar. On success it raises the price the same way BuyItem
    /// does; otherwise it shows missing-coin feedback through _CoinMiss.
    /// </summary>
    public void BuyItemQuick(TowerFunction.ShopData shop)
    {
        if (_manager.Coin >= shop._Cost) {
			_manager.mg.shoot.initWeaponByShop(shop._weapontype);
			_manager.mg.ui.changeCoin(-shop._Cost);
			shop._Cost += shop._CostPlus;

		} else {
			_manager.mg.ui._CoinMiss ();
		}
    }

    /// <summary>
    /// Shows each tower whose saved level is non-zero and calls setPost on it. Trap and lasertrap
    /// are not covered here, and nothing is hidden for a level of 0.
    /// </summary>
    public void CheckShowTower()
    {
        if (_data_editor.lv_tower[(int)towertype.cannon] != 0)
        {
            _isCannon.gameObject.SetActive(true);
            _isCannon.initz.setPost();
        }
        if (_data_editor.lv_tower[(int)towertype.laser] != 0)
        {
            _isLaser.gameObject.SetActive(true);
            _isLaser.initz.setPost();
        }
        if (_data_editor.lv_tower[(int)towertype.lighting] != 0)
        {
            _isLighting.gameObject.SetActive(true);
            _isLighting.initz.setPost();
        }
        if (_data_editor.lv_tower[(int)towertype.minigun] != 0)
        {
            _isMinigun.gameObject.SetActive(true);
            _isMinigun.initz.setPost();
        }
        if (_data_editor.lv_tower[(int)towertype.missile] != 0)
        {
            _isMissile.gameObject.SetActive(true);
            _isMissile.initz.setPost();
        }
        if (_data_editor.lv_tower[(int)towertype.burn] != 0)
        {
            _isBurn.gameObject.SetActive(true);
            _isBurn.initz.setPost();
        }
    }

	/// <summary>
	/// Returns the initz of the matching tower, or null for any type without a component, such as
	/// _NULL.
	/// </summary>
	public initzTower GetTower(towertype tw)
	{
		initzTower itz = null;
		if (tw == towertype.cannon) {itz = _isCannon.initz;}
		if (tw == towertype.laser) {itz = _isLaser.initz;}
		if (tw == towertype.lighting) {itz = _isLighting.initz;}
		if (tw == towertype.minigun) {itz = _isMinigun.initz;}
		if (tw == towertype.missile) {itz = _isMissile.initz;}
		if (tw == towertype.burn) {itz = _isBurn.initz;}
		if (tw == towertype.lasertrap) {itz = _isBalloon.initz;}
		if (tw == towertype.trap) {itz = _isTrap.initz;}
		return itz;
	}


	public bool _checkTowerBoken (towertype tower)
	{
		// Starts as true, so a type not listed counts as broken.
		bool willbroken = true;

		switch (tower) {
		case towertype.cannon:
			willbroken = _isCannon.initz.isBoken;
			break;
		case towertype.laser:
			willbroken = _isLaser.initz.isBoken;
			break;
		case towertype.minigun:
			willbroken = _isMinigun.initz.isBoken;
			break;
		case towertype.missile:
			willbroken = _isMissile.initz.isBoken;
			break;
		case towertype.lighting:
			willbroken = _isLighting.initz.isBoken;
			break;
		case towertype.trap:
			willbroken = _isTrap.initz.isBoken;
			break;
		case towertype.burn:
			willbroken = _isBurn.initz.isBoken;
			break;
		case towertype.lasertrap:
			willbroken = _isBalloon.initz.isBoken;
			break;
		default:
			break;
		}

		return willbroken;
	}

	/// <summary>
	/// Types not listed do nothing.
	/// </summary>
	public void _repairTowerready (towertype tower)
	{
		switch (tower) {
		case towertype.cannon:
			_isCannon.initz._onRepair();
			break;
		case towertype.laser:
			_isLaser.initz._onRepair();
			break;
		case towertype.minigun:
			_isMinigun.initz._onRepair();
			break;
		case towertype.missile:
			_isMissile.initz._onRepair();
			break;
		case towertype.lighting:
			_isLighting.initz._onRepair();
			break;
		case towertype.trap:
			_isTrap.initz._onRepair();
			break;
		case towertype.burn:
			_isBurn.initz._onRepair();
			break;
		case towertype.lasertrap:
			_isBalloon.initz._onRepair();
			break;
		default:
			break;
		}
	}

}
