using UnityEngine;
using static Build;

/// <summary>
/// Inside a round: the towers at their posts and the pause page with its tabs.
/// </summary>
public static class Round
{
	public static void Build(GameObject root, OpenPage_ op, _manager mg)
	{
	}
}
