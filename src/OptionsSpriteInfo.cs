using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class OptionsSpriteInfo
{
	/// <summary>
	/// One shared array, built when the type is first used.
	/// </summary>
	public static SPRSpriteInfo[] spriteInfo = SPRSpriteInfo.Blank(110, 256, 64);
}
