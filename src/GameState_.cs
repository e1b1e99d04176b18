using UnityEngine;

/// <summary>
/// The round's points and the record kept in PlayerPrefs "TOPPOINT".
/// </summary>
public class GameState_ {
	public static bool gamestart;
	public static int Point;

	/// <summary>
	/// Saves Point as the new record when it beats the old one and tells whether it did.
	/// </summary>
	public static bool CheckToppoint()
	{
		if(Point > getToppoint())
		{
			PlayerPrefs.SetInt("TOPPOINT", Point);
			return true;
		}
		return false;
	}

	public static int getToppoint()
	{
		return PlayerPrefs.GetInt("TOPPOINT");
	}

	/// <summary>
	/// True in about percent of 100 calls.
	/// </summary>
	public static bool _random(int percent)
	{
		return Random.Range(0, 100) < percent;
	}
}
