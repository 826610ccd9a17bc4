using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class statSpriteInfo
{
	public static SPRSpriteInfo[] spriteInfo = SPRSpriteInfo.Blank(83, 256, 64);
}
