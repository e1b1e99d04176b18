/*
 * Plays rounds with the wave generator stopped, so the only birds on screen are the ones a test
 * places. Round boots with a config of 20000 coins and tower HP 8, optionally unlocks every tower
 * to a level, starts play and calls StopGen. Still spawns one bird and zeroes its speeds, so taps,
 * guns and towers meet it where it was placed. Buy opens the shop tab of the pause page and
 * presses a button, and the tests then check coins, lives, weapon, tower state, mission counters
 * and page text.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Inside a round: the pause page, towers, guns and items, missions and the first-time tips.
/// </summary>
public class TowerTests
{
	/// <summary>
	/// Only the wave row, ending at the separator, so a test can put its own mission rows between
	/// this and Config.
	/// </summary>
	const string Wave = "20\t0\t1\t20\t0\t0\t10\t1\t1\t0\t0\t0\t0\t0\t8|";
	const string Config = "|StartCoin:20000,LifePointTower:8";
	const string Remote = Wave + "killTotal\t1000\teasy\tKill 1000 birds\t1" + Config;

	/// <summary>
	/// A round with its waves stopped, every tower unlocked up to level towers.
	/// </summary>
	static Play Round(string remote = Remote, int towers = 0)
	{
		Play p = Play.Boot(remote);
		// SaveData stores an unlocked level per UpgradeType for the first CountTower values. When
		// towers is 0 the loop does not run, so every tower stays locked.
		for (int i = 0; i < _data_editor.CountTower && towers > 0; i++) _data_editor.SaveData((UpgradeType)i, towers);
		p.Do("press StartPage(Clone) _OnPlay", "wait 1");
		// Called after one second of play so that no wave birds get in the way of the test's own.
		_manager.mg.gen.StopGen();
		return p;
	}

	static _chicken Still(Play p, float x, float y, GameObject prefab = null)
	{
		_chicken c = _manager.mg.gen._genchick(prefab ?? _manager.mg.gen.prefabs_Chicken, new Vector3(x, y, 0)).GetComponent<_chicken>();
		// The short wait lets the new bird run its first frames before its drop and horizontal
		// speeds are zeroed, so it hovers at (x, y).
		p.Do("wait 0.05");
		c.Drop_speed = c.Horizontal_speed = 0;
		return c;
	}

	static void Buy(Play p, string button)
	{
		p.Do("press pause", "press shopTab", "press " + button);
	}

	[Fact]
	public void PauseStopsTimeResumeBuysTheChosenItemAndHomeAsksThenFades()
	{
		// Pause sets timeScale to 0, and a shop purchase closes the page and sets it back to 1.
		// The Shotgun costs 1000, taking 20000 coins to 19000.
		Play p = Round();
		p.Do("press pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("[PausePage(Clone)] header: TURRET | notower: No tower unlocked yet", p.Show());
		p.Do("press shopTab");
		Assert.Contains("header: SHOP | name: M16 | price: 1,500 Coins | name: Shotgun", p.Show());
		p.Do("press buyShotgun");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PausePage", p.Show());
		Assert.Equal(weapontype.Shotgun, _manager.mg.shoot.wanponnow);
		Assert.Equal(19000, _manager.Coin);
		// Exit asks first, and no keeps the round playing. Yes returns to the StartPage after the
		// 1.5 s fade, with time running again.
		p.Do("press pause", "press exit", "press no");
		Assert.True(_manager.playing);
		p.Do("press exit");
		Assert.Contains("[Confirm(Clone)] _uitext: Exit game Are you sure?", p.Show());
		p.Do("press yes", "wait 1.5");
		Assert.Contains("[StartPage(Clone)]", p.Show());
		Assert.False(_manager.playing);
		Assert.Equal(1, Time.timeScale);
		p.NoErrors();
	}

	[Fact]
	public void TowersAreBuiltAndUpgradedOnTheTurretTabUpToTheUnlockedLevel()
	{
		// With towers unlocked to level 2, building the cannon costs 500 and the next level 800. A
		// third press is refused, leaving 20000 - 500 - 800 = 18700 coins and a cannon that fires
		// every 2.8 s.
		Play p = Round(Remote, 2);
		p.Do("press pause");
		Assert.Contains("name: Cannon | price: 500 Coins", p.Show());
		p.Do("press up_cannon");
		initzTower cannon = _manager.mg.tower._isCannon.initz;
		Assert.Equal(3, cannon._Time);
		Assert.Contains("name: Cannon | price: 800 Coins | about: Fires a shell at a bird in range | now: Fires every 3 s", p.Show());
		p.Do("press up_cannon", "press up_cannon");
		Assert.Contains("up_cannon is disabled", p.Log.ToString());
		Assert.Equal(2.8f, cannon._Time);
		Assert.Equal(2, _manager.mg.tower.TowerLvPlaying[0]);
		Assert.Equal(18700, _manager.Coin);
		Assert.Equal(2, mission_.KeepCounts[(int)MISSION_Keeper.consTowerMax_canon]);
		// Buying a gun and playing three more seconds does not reset the built cannon.
		p.Do("press shopTab", "press buyShotgun", "wait 3");
		Assert.Equal(weapontype.Shotgun, _manager.mg.shoot.wanponnow);
		Assert.True(cannon.init);
		p.NoErrors();
	}

	[Fact]
	public void LockedTowersAreNotListedAndShortCoinsDisableTheButton()
	{
		// Only the laser is unlocked, so the cannon is not listed. Its 600 price is more than the
		// 500 coins, so its button is disabled and the level stays 0.
		Play p = Round();
		_data_editor.SaveData(UpgradeType.laser, 1);
		_manager.Coin = 500;
		p.Do("press pause");
		Assert.DoesNotContain("Cannon", p.Show());
		Assert.Contains("name: Laser | price: 600 Coins", p.Show());
		p.Do("press up_laser");
		Assert.Contains("up_laser is disabled", p.Log.ToString());
		Assert.Equal(0, _manager.mg.tower.TowerLvPlaying[1]);
	}

	[Theory]
	[InlineData(towertype.cannon, -4, 0)]
	[InlineData(towertype.laser, 3, 0)]
	[InlineData(towertype.minigun, -1.5f, -0.7f)]
	[InlineData(towertype.missile, 4, -1.8f)]
	[InlineData(towertype.lighting, -2, 1)]
	[InlineData(towertype.trap, 2.8f, -3.3f)]
	[InlineData(towertype.burn, -0.6f, -2.2f)]
	[InlineData(towertype.lasertrap, 2, -0.2f)]
	public void EachTowerTypeFiresOnABirdInItsReach(towertype type, float x, float y)
	{
		// The tower is built straight into play and a still bird is placed within its reach.
		// Within 10 s exactly one kill must be counted.
		Play p = Round(Remote, 1);
		_manager.mg.tower.InitConstractTower(type);
		Still(p, x, y);
		p.Do("wait 10");
		Assert.Equal(1, _manager.KillAll_Count);
		p.NoErrors();
	}

	[Fact]
	public void ABombBreaksATowerWithATipAndTheRepairCostsThirtyPercentOfItsSpend()
	{
		// The cannon is built to level 2 for 500 + 800 = 1300 coins, then set to 1 HP before a
		// bomb drops 2 units above it. The repair is 30% of 1300, which is 390, leaving 18700 -
		// 390 = 18310, and HP goes back to the configured 8.
		Play p = Round(Remote, 2);
		p.Do("press pause", "press up_cannon", "press up_cannon", "press resume", "wait 3");
		initzTower cannon = _manager.mg.tower._isCannon.initz;
		cannon.Hp_Tower.HP = 1;
		Object.Instantiate(_manager.mg.objlist.prefabs_BoomObsDrop, cannon.transform.position + Vector3.up * 2, Quaternion.identity);
		p.Do("wait 1");
		Assert.True(cannon.isBoken);
		Assert.False(_manager.mg.tower._isCannon.enabled);
		Assert.Contains("[FirstTime(Clone)] _Uilable: A broken tower needs a repair.", p.Show());
		p.Do("press close", "press pause");
		Assert.Contains("name: Cannon | price: Repair 390 Coins", p.Show());
		p.Do("press up_cannon");
		Assert.False(cannon.isBoken);
		Assert.Equal(8, cannon.Hp_Tower.HP);
		Assert.Equal(18310, _manager.Coin);
		// Leaving the round clears init on the cannon.
		p.Do("press exit", "press yes", "wait 1.5");
		Assert.False(cannon.init);
		p.NoErrors();
	}

	[Theory]
	[InlineData("buyM16", MISSION_Keeper.killbyM16)]
	[InlineData("buyShotgun", MISSION_Keeper.killbyShotgun)]
	[InlineData("buyDagger", MISSION_Keeper.killbyDegger)]
	[InlineData("buyRPG", MISSION_Keeper.killbyRPG)]
	[InlineData("buyLightGun", MISSION_Keeper.killbySparkgun)]
	public void EachGunBoughtInTheShopKillsWithItsOwnShot(string button, MISSION_Keeper kill)
	{
		Play p = Round();
		// Each purchase swaps the gun. Holding on the still bird at (0, 2) for 0.3 s must count
		// one kill under that gun's own mission counter.
		Buy(p, button);
		Still(p, 0, 2);
		p.Do("hold 0 2 0.3");
		Assert.Equal(1, mission_.KeepCounts[(int)kill]);
		p.NoErrors();
	}

	[Fact]
	public void ItemsFreezeClearAndPayLivesCoinsAndTokens()
	{
		Play p = Round();
		_chicken bird = Still(p, -2, 3);
		// StopTime tints the bird blue and BoomClear then kills it.
		Buy(p, "buyStopTime");
		p.Do("wait 0.1");
		Assert.Equal(Color.blue, bird.spr[0].color);
		Buy(p, "buyBoomClear");
		p.Do("wait 0.1");
		Assert.Equal(1, _manager.KillAll_Count);
		int lives = _manager.Live;
		// Life adds 10 lives, Coin costs 4000 and pays 5000, and Token raises the saved tokens to
		// 13. With 0 coins, exchangeCount trades one token for 10000 coins.
		Buy(p, "buyLife");
		Assert.Equal(lives + 10, _manager.Live);
		int coins = _manager.Coin;
		Buy(p, "buyCoin");
		Assert.Equal(coins - 4000 + 5000, _manager.Coin);
		Buy(p, "buyToken");
		Assert.Equal(13, _data_editor.token);
		_manager.Coin = 0;
		Buy(p, "exchangeCount");
		Assert.Equal(12, _data_editor.token);
		Assert.Equal(10000, _manager.Coin);
		p.NoErrors();
	}

	[Fact]
	public void EachCoinPurchaseRaisesThePriceByItsStepAndTheQuickBarBuysItAgain()
	{
		// The first Shotgun costs 1000 and raises the shop price to 1500. The quick bar buys again
		// at that price, taking 19000 to 17500, and with only 100 coins it takes nothing and shows
		// the Oops message.
		Play p = Round();
		Buy(p, "buyShotgun");
		p.Do("press pause", "press shopTab");
		Assert.Contains("name: Shotgun | price: 1,500 Coins", p.Show());
		p.Do("press resume", "press quick");
		Assert.Equal(17500, _manager.Coin);
		_manager.Coin = 100;
		p.Do("press quick");
		Assert.Equal(100, _manager.Coin);
		Assert.Contains("[Message(Clone)] _Head: Oops!", p.Show());
	}

	[Fact]
	public void ATimedGunRunsOutBackToTheMagnum()
	{
		Play p = Round();
		Buy(p, "buyM16");
		// The M16 switches input to Click. It is still held at 9.5 s, but by 10.5 s the Magnum is
		// back with ClickDown input and the item bar is hidden.
		Assert.Equal(Input_Monitor_Type.Click, _manager.mg.ray.InputMonitor_Type_);
		p.Do("wait 9.5");
		Assert.Equal(weapontype.M16, _manager.mg.shoot.wanponnow);
		p.Do("wait 1");
		Assert.Equal(weapontype.Magnum, _manager.mg.shoot.wanponnow);
		Assert.Equal(Input_Monitor_Type.ClickDown, _manager.mg.ray.InputMonitor_Type_);
		Assert.False(_manager.mg.ui._itembar.activeSelf);
	}

	[Fact]
	public void AFinishedMissionIsShownCountedAndFollowedByTheNext()
	{
		// A mission needing one kill: the tap finishes it and its message shows after 0.5 s. The
		// active slot already holds a fresh, unfinished mission, and the tab counts one finish.
		Play p = Round(Wave + "killTotal\t1\teasy\tKill a bird\t1" + Config);
		Still(p, 0, 2);
		p.Do("tap 0 2");
		Assert.Equal(1, _manager.MissionFinishCount);
		p.Do("wait 0.5");
		Assert.Contains("[Message(Clone)] data: Kill a bird | _Head: Mission complete!", p.Show());
		Assert.False(mission_.MissionActiveList[0]._finish);
		p.Do("press pause", "press missionTab");
		Assert.Contains("header: MISSION | mission: \"Kill a bird\" | count: 0 / 1 | finished: x1", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void EveryThirdFinishedMissionRaisesTheRate()
	{
		// Both missions need one event, so each Event_Keeper call on the active key finishes one.
		// The rate stays 1 after two finishes and becomes 2 on the third.
		Round(Wave + "killTotal\t1\teasy\tKill a bird\t1\ngetIce\t1\tnormal\tUse a freeze\t2" + Config);
		for (int i = 0; i < 2; i++) mission_.Event_Keeper(mission_.MissionActiveList[0].mk);
		Assert.Equal(1, mission_.mission.mission_rate);
		mission_.Event_Keeper(mission_.MissionActiveList[0].mk);
		Assert.Equal(2, mission_.mission.mission_rate);
		Assert.Equal(3, _manager.MissionFinishCount);
	}

	[Fact]
	public void ANewBirdTypeShowsItsTipOnceAndPausesTheRoundMeanwhile()
	{
		Play p = Round();
		// The first tap on an owl shows its tip and sets timeScale to 0. After close, a second tap
		// shows no tip and time keeps running.
		Still(p, 0, 2, _manager.mg.gen.prefabs_Owl);
		p.Do("tap 0 2");
		Assert.Contains("[FirstTime(Clone)] _Uilable: Owls shrug off your shots: use towers.", p.Show());
		Assert.Equal(0, Time.timeScale);
		p.Do("press close", "tap 0 2");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("FirstTime", p.Show());
		p.NoErrors();
	}
}
