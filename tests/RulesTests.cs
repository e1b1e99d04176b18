/*
 * Checks the static rules under the data and menus without playing a round. Most tests start from
 * Play.Blank and call the static helpers of Booster, TowerFunction, Invite and _data_editor
 * directly, using either the shipped data files or a config string set on
 * ReadDropBoxData_.DataConfig. Only the mission test boots fully, because selectMission runs
 * through _manager.mg.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the data and the menus rest on: boosters, the shipped tower and
/// shop files, invites, remote config and missions.
/// </summary>
public class RulesTests
{
	[Fact]
	public void BoosterExperienceLevelsPointsAndCaps()
	{
		Play.Blank();
		_data_editor.First_setBooster();
		// addExp returns true only once experience reaches maxExptoup_bosster. One short stays
		// false, and 3 more crosses the step, giving level 2 with experience back at 0, so the
		// surplus is not carried over.
		Assert.False(Booster.addExp(Booster.maxExptoup_bosster - 1));
		Assert.True(Booster.addExp(3));
		Assert.Equal(2, Booster.Lv());
		Assert.Equal(0, Booster.Exp());
		// Levelling up grants one up point, so the first useUpPoint succeeds and the second fails.
		Assert.True(Booster.useUpPoint());
		Assert.False(Booster.useUpPoint());
		Assert.Equal(0, Booster.UpPoint());

		// The loop presses once more than the cap, yet the level stays at maxlv_bosster. The
		// start-coin value is 500 per level, and only that booster is listed as owned.
		for (int i = 0; i <= Booster.maxlv_bosster; i++) Booster.Up_booster(BoosterType.booster_startcoin);
		Assert.Equal(Booster.maxlv_bosster, Booster.get_lvbooster(BoosterType.booster_startcoin));
		Assert.Equal(500f * Booster.maxlv_bosster, Booster.get_ValueBooster(BoosterType.booster_startcoin, true));
		Assert.Equal(new[] { BoosterType.booster_startcoin }, Booster.get_BoosterList());
		// With all 18 booster prefs at the cap, RandomSelectBooster has nothing left to pick and
		// returns Null.
		for (int i = 0; i < 18; i++) PlayerPrefs.SetInt(((BoosterType)i).ToString(), Booster.maxlv_bosster);
		Assert.Equal(BoosterType.Null, Booster.RandomSelectBooster());
	}

	[Fact]
	public void ShippedTowerAndShopFilesParse()
	{
		Play.Blank();
		TowerFunction.loadingAllTower();
		TowerFunction.readshop();
		// The shipped tower file gives eight towers in towertype order. Each has MaxLvTower
		// upgrade rows with positive coins, tokens and time.
		Assert.Equal(8, TowerFunction.TowerDataList.Count);
		for (int i = 0; i < _data_editor.CountTower; i++)
		{
			TowerFunction.TowerData t = TowerFunction.TowerDataList[i];
			Assert.Equal((towertype)i, t._towertype);
			Assert.Equal(_data_editor.MaxLvTower, t.TowerUpgradeDataList.Count);
			Assert.Contains(",", t._Description);
			Assert.All(t.TowerUpgradeDataList, l => Assert.True(l._Coin > 0 && l._Token > 0 && l._Time > 0));
		}
		TowerFunction.TowerUpgradeData cannon1 = TowerFunction.getTowerData(towertype.cannon).TowerUpgradeDataList[0];
		// The first cannon row is 500 coins, 2 tokens and 3 s. The turret tab later shows the same
		// figures.
		Assert.Equal((500, 2, 3f), (cannon1._Coin, cannon1._Token, cannon1._Time));

		Assert.Equal(10, TowerFunction.ShopDataList.Count);
		Assert.DoesNotContain(TowerFunction.ShopDataList, s => s._weapontype == weapontype.Null);
		TowerFunction.ShopData m16 = TowerFunction.ShopDataList[0];
		Assert.Equal(("M16", weapontype.M16, 1500, 500), (m16._Namge, m16._weapontype, m16._Cost, m16._CostPlus));
		// The shop has ten rows and none maps to Null, while an unknown name such as Bazooka maps
		// to weapontype.Null.
		Assert.Equal(weapontype.Null, _manager.Get_WanponType("Bazooka"));
	}

	[Fact]
	public void InvitesCountEachNewNameOnce()
	{
		Play.Blank();
		// Names are split on commas and each is counted once: the repeated b and the
		// {cancelled:true} entry add nothing. That leaves three, stored with a trailing comma.
		Invite.AddInvite_Listname("a,b");
		Invite.AddInvite_Listname("b,c,{cancelled:true}");
		Assert.Equal(3, Invite.GetInvite_Count());
		Assert.Equal("a,b,c,", Invite.GetInvite_str());
	}

	[Fact]
	public void RemoteConfigKeysReachTheirFields()
	{
		Play.Blank();
		// Both newlines and commas separate entries, and empty and Unknown entries are skipped. An
		// a-b value fills two fields, keys land in fields with other names (LifePointTower goes to
		// LivePointTower), and text values keep their spaces.
		ReadDropBoxData_.DataConfig = "LifePointTower:9,EndGamegetTokenbyAds:4,MyHpStart:7,,\nBoxChangeToAdsCoin:3-5,MaxLvBooster:6,Unknown:1,NotificationManager_Message:Come back,\n";
		_data_editor.ChangeConfix();
		Assert.Equal(9, _data_editor.LivePointTower);
		Assert.Equal(4, _data_editor.Token_bonusLookEndVdo);
		Assert.Equal(7, _data_editor.StartMaxLife_);
		Assert.Equal((3, 5), (_data_editor.BoxChangeToAdsCoin_A, _data_editor.BoxChangeToAdsCoin_B));
		Assert.Equal(6, Booster.maxlv_bosster);
		Assert.Equal("Come back", FenroRoSettings.instance.LocalNotificationMessage);
	}

	/// <summary>
	/// On a device whose language writes 2,5 for two and a half, the data still reads 2.5.
	/// </summary>
	[Fact]
	public void ConfigAndTowerNumbersAreReadWithADotWhateverTheDevicesLanguage()
	{
		Play.Blank();
		System.Globalization.CultureInfo device = System.Globalization.CultureInfo.CurrentCulture;
		// A copy of the invariant culture with its separators swapped becomes the current culture.
		// The finally block restores the device's culture even if parsing throws.
		System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		try
		{
			ReadDropBoxData_.DataConfig = "TimeItem_max:2.5";
			_data_editor.ChangeConfix();
			TowerFunction.loadingAllTower();
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = device; }
		Assert.Equal(2.5f, _data_editor.TimeItem_max);
		// The second cannon row holds 2.8, which a comma-decimal parse would misread.
		Assert.Equal(2.8f, TowerFunction.getTowerData(towertype.cannon).TowerUpgradeDataList[1]._Time);
	}

	[Fact]
	public void MissionsLoadAndSelectionSkipsLockedTowersAndHigherRates()
	{
		Play p = Play.Boot();
		Assert.Equal(30, mission_.MissionDataList.Count);
		// Across forty random picks from the thirty missions, none may have a rate above 1 or a
		// consTowerMax key, since no tower is unlocked on a fresh boot.
		for (int i = 0; i < 40; i++)
		{
			_manager.mg.mission.selectMission();
			MissionData m = mission_.MissionActiveList[0];
			Assert.True(m._rate <= 1);
			Assert.DoesNotContain("consTowerMax", m._key);
		}
		p.NoErrors();
	}
}
