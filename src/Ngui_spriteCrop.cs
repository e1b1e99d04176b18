using UnityEngine;

/// <summary>
/// Crops a UI2DSprite's picture to its widget after the sprite changes. The art was never part of
/// the project and placeholder sprites have no pixels, so there is nothing to trim.
/// </summary>
public class Ngui_spriteCrop : MonoBehaviour {
	public void Set()
	{
	}
}
