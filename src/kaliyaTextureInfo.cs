using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class kaliyaTextureInfo
{
	/// <summary>
	/// One shared array, built when the type is first used.
	/// </summary>
	public static SPRSpriteInfo[] textureInfo = SPRSpriteInfo.Blank(1, 128, 128);
}
