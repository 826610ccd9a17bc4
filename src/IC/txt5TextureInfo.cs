using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class txt5TextureInfo
{
	/// <summary>
	/// 1280 by 800 matches the area treated as the whole screen.
	/// </summary>
	public static SPRSpriteInfo[] textureInfo = SPRSpriteInfo.Blank(1, 1280, 800);
}
