using UnityEngine;

// Blank placeholder: the art of this sheet is missing.
public class titleSpriteInfo
{
	public static SPRSpriteInfo[] spriteInfo = SPRSpriteInfo.Blank(17, 256, 64);
}
