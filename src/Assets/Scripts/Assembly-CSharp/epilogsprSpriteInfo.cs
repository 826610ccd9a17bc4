/*
 * Builds a fixed six-entry SPRSpriteInfo table in a static field initializer; entries are told
 * apart only by array index, so reordering them shifts which record an index returns.
 */
using UnityEngine;

public class epilogsprSpriteInfo
{
	/// <summary>
	/// Each row's two vectors differ by exactly its two integers divided by 1024, as in the first
	/// row: 0.9921875 - 0.8876953 = 0.1044922, and times 1024 that gives 107.
	/// </summary>
	public static SPRSpriteInfo[] spriteInfo = new SPRSpriteInfo[]
	{
		new SPRSpriteInfo(0, 0, new Vector2(0.0078125f, 0.9921875f), new Vector2(0.9912109f, 0.8876953f), 1007, 107, new Vector2(503f, 53f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.015625f, 0.7734375f), new Vector2(0.6796875f, 0.71875f), 680, 56, new Vector2(339f, 27f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.015625f, 0.640625f), new Vector2(0.6904297f, 0.6123047f), 691, 29, new Vector2(345f, 14f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.015625f, 0.875f), new Vector2(0.7636719f, 0.7851563f), 766, 92, new Vector2(382f, 45f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.015625f, 0.7109375f), new Vector2(0.5341797f, 0.6494141f), 531, 63, new Vector2(265f, 33f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.015625f, 0.6015625f), new Vector2(0.5410156f, 0.5703125f), 538, 32, new Vector2(268f, 15f))
	};
}
