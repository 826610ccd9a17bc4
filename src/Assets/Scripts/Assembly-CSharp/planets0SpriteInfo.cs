using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class planets0SpriteInfo
{
	public static SPRSpriteInfo[] spriteInfo = SPRSpriteInfo.Blank(4, 512, 512);
}
