// The game's enums. Orders that callers cast to or from int are kept: towertype/UpgradeType index the tower
// arrays (0..7), the 18 boosters fill 0..17, MISSION_Keeper stays in 0..30 and firsttype indexes FirstTime[].
public enum towertype { cannon, laser, minigun, missile, lighting, trap, burn, lasertrap, _NULL }
/// <summary>
/// It has the same names and order as towertype, without _NULL, so one converts to the other by
/// int: missile is 3 in both.
/// </summary>
public enum UpgradeType { cannon, laser, minigun, missile, lighting, trap, burn, lasertrap }
/// <summary>
/// The 18 boosters take 0 to 17, so Null is 18.
/// </summary>
public enum BoosterType {
	booster_shotgun, booster_m16, booster_lasergun, booster_rpg, booster_degger, booster_cannon, booster_minigun,
	booster_missile, booster_lighting, booster_laser, booster_burn, booster_x2coin, booster_x2poin, booster_auto,
	booster_boxtime, booster_homelive, booster_combomax, booster_startcoin, Null
}
/// <summary>
/// Null is 0, so Magnum, the gun Scenes.Game starts with, is 1; Count closes the list at 12.
/// </summary>
public enum weapontype { Null, Magnum, M16, LightGun, Shotgun, Dagger, RPG, StopTime, BoomClear, Life, Coin, Token, Count }
public enum ItemGod { Null, x2coin, x2point, autobot }
/// <summary>
/// There are 29 values, 0 to 28. The consTowerMax values run in towertype order from 21, so 21 plus
/// a towertype's int gives its value: missile, 3, gives 24.
/// </summary>
public enum MISSION_Keeper {
	killChicken, killSeagull, killOwl, killHen, killHenBaby, killCrow, killTurkey, killTurkeyBaby, killBoss,
	killDefChicken, killBoomChicken, killTotal, killOnground, killbyDegger, killbyM16, killbyRPG, killbyShotgun,
	killbySparkgun, getIce, getBoom, consTowerAll, consTowerMax_canon, consTowerMax_laser, consTowerMax_minigun,
	consTowerMax_missile, consTowerMax_lighting, consTowerMax_trap, consTowerMax_burn, consTowerMax_lasertrap
}
/// <summary>
/// The order matches the six texts in Scenes.FirstTime.
/// </summary>
public enum firsttype { Seagull, Owl, Hen, Crow, Tur, Tower }
public enum btmTypeCons { can, cannot, have, full, nothave, repair }
public enum ChickenType { DefNullChicken, BossChicken, Seagull, Owl, Hen, Hen_mini, Crow, Tur, Tur_mini, Null }
/// <summary>
/// The order differs from towertype from index 4 on: burn is 4 here, where towertype has lighting.
/// </summary>
public enum bullettype { cannon, laser, minigun, missile, burn, lighting, trap, Dagger, LightingGun }
public enum missiontype { easy, normal, hard }
public enum InappType { one, many }
public enum PageType {
	StartPage, DeadPage, PausePage, RebornPage, RebornPage_Finish, ReviewPage, TechPage, ShopPage, MenuPage, Credit,
	Setting, Invite, BoosterPage
}
public enum getBonusType { NextHours, ChangePer }
/// <summary>
/// Pages.StartPage uses Left_Right.
/// </summary>
public enum FocusDirSwipe { All, Left_Right, Up_Down }
public enum directionSwipe { up, down, left, right }
public enum Input_Monitor_Type { Click, ClickDown }
