using UnityEngine;
using static Build;

/// <summary>
/// The menus: upgrades and posts, boosters, settings, tutorial, shop, invite, review and credits.
/// </summary>
public static class Menus
{
	public static void Build(GameObject root, OpenPage_ op, _manager mg)
	{
	}
}
