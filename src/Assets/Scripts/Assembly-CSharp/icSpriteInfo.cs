/*
 * Builds a fixed twenty-nine-entry SPRSpriteInfo table in a static field initializer, with no
 * methods or instance state around it. Entries are reached only by array index, so inserting,
 * removing or reordering rows shifts the record that every later index returns. Many rows share a
 * size and differ only in their vectors, such as the ten at 265 by 95.
 */
using UnityEngine;

/// <summary>
/// Has no constructor or instance members, so an instance would carry nothing; only the static
/// array below holds data, and its initializer creates it before first use.
/// </summary>
public class icSpriteInfo
{
	/// <summary>
	/// Each row passes 0, 0 first, and in the rows checked its two vectors differ by exactly its
	/// two integers divided by 1024. In the first row, 0.3779297 - 0 = 0.3779297 and times 1024
	/// that gives 387, while 0.3623047 - 0.3027344 = 0.0595703 and times 1024 that gives 61. The
	/// last vector sits close to half of those integers, so 387 and 61 pair with 193 and 30, though
	/// not always exactly, since 593 pairs with 292. Changing one size therefore means changing the
	/// other values in that row to match.
	/// </summary>
	public static SPRSpriteInfo[] spriteInfo = new SPRSpriteInfo[]
	{
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.3623047f), new Vector2(0.3779297f, 0.3027344f), 387, 61, new Vector2(193f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2617188f, 0.4863281f), new Vector2(0.6552734f, 0.4267578f), 403, 61, new Vector2(201f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.8974609f), new Vector2(0.5791016f, 0.8378906f), 593, 61, new Vector2(292f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.7744141f), new Vector2(0.2587891f, 0.6816406f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2617188f, 0.7734375f), new Vector2(0.5205078f, 0.6806641f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.5234375f, 0.7734375f), new Vector2(0.7822266f, 0.6806641f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.6787109f), new Vector2(0.2587891f, 0.5859375f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2617188f, 0.6777344f), new Vector2(0.5205078f, 0.5849609f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.8945313f, 0.9355469f), new Vector2(0.9648438f, 0.8652344f), 72, 72, new Vector2(36f, 35f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.7636719f, 0.9355469f), new Vector2(0.8916016f, 0.8603516f), 131, 77, new Vector2(65f, 38f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.00390625f, 0.3007813f), new Vector2(0.2666016f, 0.2255859f), 269, 77, new Vector2(124f, 38f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.5976563f, 0.2988281f), new Vector2(0.8583984f, 0.2392578f), 267, 61, new Vector2(133f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.001953125f, 0.9980469f), new Vector2(0.3798828f, 0.8994141f), 387, 101, new Vector2(193f, 50f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.00390625f, 0.8359375f), new Vector2(0.4833984f, 0.7763672f), 491, 61, new Vector2(245f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.7636719f, 0.9980469f), new Vector2(0.9853516f, 0.9384766f), 227, 61, new Vector2(113f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.3808594f, 0.3613281f), new Vector2(0.7587891f, 0.3017578f), 387, 61, new Vector2(193f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2617188f, 0.4238281f), new Vector2(0.6552734f, 0.3642578f), 403, 61, new Vector2(201f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2695313f, 0.2988281f), new Vector2(0.5957031f, 0.2392578f), 334, 61, new Vector2(165f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.5234375f, 0.6777344f), new Vector2(0.7822266f, 0.5849609f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.5830078f), new Vector2(0.2587891f, 0.4902344f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2617188f, 0.5820313f), new Vector2(0.5205078f, 0.4892578f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.5234375f, 0.5820313f), new Vector2(0.7822266f, 0.4892578f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0f, 0.4873047f), new Vector2(0.2587891f, 0.3945313f), 265, 95, new Vector2(132f, 47f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.9160156f, 0.7734375f), new Vector2(0.9863281f, 0.703125f), 72, 72, new Vector2(36f, 35f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.7851563f, 0.7734375f), new Vector2(0.9130859f, 0.6982422f), 131, 77, new Vector2(65f, 38f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.6582031f, 0.4863281f), new Vector2(0.9697266f, 0.4111328f), 319, 77, new Vector2(160f, 38f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.2695313f, 0.2363281f), new Vector2(0.5302734f, 0.1767578f), 267, 61, new Vector2(133f, 30f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.3828125f, 0.9980469f), new Vector2(0.7607422f, 0.8994141f), 387, 101, new Vector2(193f, 50f)),
		new SPRSpriteInfo(0, 0, new Vector2(0.4863281f, 0.8359375f), new Vector2(0.9658203f, 0.7763672f), 491, 61, new Vector2(245f, 30f))
	};
}
