/*
 * Holds only data: 32 placed objects in rising progression from 0.02 to 0.92, closed by an entry
 * with itemId -1 at the origin and progression 2, past any 0..1 value. Every object stands on y =
 * 0 with scale one and turns only about the vertical axis, by -16.6 to 16 degrees. Items 0 to 9
 * recur in shuffled cycles, two or three times each.
 */
using UnityEngine;

// Level 3's objects along its path (the native path of id 3): itemId as level3script knows them, 0 with the progression
// or the ground zone that wakes them, where they stand, and the progression (0..1) that wakes them.
public class level3StaticAndDynamicObjectInfo
{
	/// <summary>
	/// Item 10 is the only one with a non-zero second field: three entries with 1 at progressions
	/// 0.3 to 0.34, and two with 2 at 0.62 and 0.64. The order follows progression, not position:
	/// the 0.62 entry stands at z 29844.2, short of the 0.59 entry at 30426.3. Most neighbours are
	/// 0.02 to 0.04 apart. Because the closing entry's progression of 2 lies beyond the 0..1 range,
	/// no point of the path reaches it.
	/// </summary>
	public static TaggedObjectInfo[] taggedObjectInfo = new TaggedObjectInfo[]
	{
		new TaggedObjectInfo(0, 0, new Vector3(1798.4f, 0f, 2475.1f), Quaternion.Euler(0f, 11.1f, 0f), Vector3.one, 0.02f),
		new TaggedObjectInfo(3, 0, new Vector3(-571f, 0f, 4426.7f), Quaternion.Euler(0f, 10.9f, 0f), Vector3.one, 0.05f),
		new TaggedObjectInfo(8, 0, new Vector3(1179.4f, 0f, 5086.6f), Quaternion.Euler(0f, 10.1f, 0f), Vector3.one, 0.07f),
		new TaggedObjectInfo(1, 0, new Vector3(-143.6f, 0f, 6278f), Quaternion.Euler(0f, 8.6f, 0f), Vector3.one, 0.09f),
		new TaggedObjectInfo(5, 0, new Vector3(1765.7f, 0f, 6997.5f), Quaternion.Euler(0f, 6.2f, 0f), Vector3.one, 0.11f),
		new TaggedObjectInfo(7, 0, new Vector3(965.9f, 0f, 8519.9f), Quaternion.Euler(0f, 1.2f, 0f), Vector3.one, 0.14f),
		new TaggedObjectInfo(2, 0, new Vector3(2613.9f, 0f, 10085.2f), Quaternion.Euler(0f, -4.9f, 0f), Vector3.one, 0.17f),
		new TaggedObjectInfo(6, 0, new Vector3(529f, 0f, 11312.5f), Quaternion.Euler(0f, -10.6f, 0f), Vector3.one, 0.2f),
		new TaggedObjectInfo(4, 0, new Vector3(1954.6f, 0f, 13154.6f), Quaternion.Euler(0f, -14.7f, 0f), Vector3.one, 0.23f),
		new TaggedObjectInfo(9, 0, new Vector3(682.7f, 0f, 14343.9f), Quaternion.Euler(0f, -16.5f, 0f), Vector3.one, 0.26f),
		new TaggedObjectInfo(10, 1, new Vector3(447.5f, 0f, 14433.1f), Quaternion.Euler(0f, -16.6f, 0f), Vector3.one, 0.3f),
		new TaggedObjectInfo(10, 1, new Vector3(-71f, 0f, 15297.2f), Quaternion.Euler(0f, -16.4f, 0f), Vector3.one, 0.32f),
		new TaggedObjectInfo(10, 1, new Vector3(-147.4f, 0f, 16291.4f), Quaternion.Euler(0f, -15.4f, 0f), Vector3.one, 0.34f),
		new TaggedObjectInfo(0, 0, new Vector3(-2158.9f, 0f, 19287.1f), Quaternion.Euler(0f, -8f, 0f), Vector3.one, 0.37f),
		new TaggedObjectInfo(8, 0, new Vector3(-1280.1f, 0f, 20902.9f), Quaternion.Euler(0f, -4.6f, 0f), Vector3.one, 0.4f),
		new TaggedObjectInfo(3, 0, new Vector3(284.6f, 0f, 22434.5f), Quaternion.Euler(0f, -2.1f, 0f), Vector3.one, 0.43f),
		new TaggedObjectInfo(5, 0, new Vector3(-1642.2f, 0f, 23846f), Quaternion.Euler(0f, -0.2f, 0f), Vector3.one, 0.46f),
		new TaggedObjectInfo(1, 0, new Vector3(191.6f, 0f, 25745.7f), Quaternion.Euler(0f, 2.3f, 0f), Vector3.one, 0.5f),
		new TaggedObjectInfo(7, 0, new Vector3(-616.8f, 0f, 27224.5f), Quaternion.Euler(0f, 5f, 0f), Vector3.one, 0.53f),
		new TaggedObjectInfo(6, 0, new Vector3(-251.6f, 0f, 28625.2f), Quaternion.Euler(0f, 8.5f, 0f), Vector3.one, 0.56f),
		new TaggedObjectInfo(2, 0, new Vector3(-1854.3f, 0f, 30426.3f), Quaternion.Euler(0f, 12.1f, 0f), Vector3.one, 0.59f),
		new TaggedObjectInfo(10, 2, new Vector3(-749.1f, 0f, 29844.2f), Quaternion.Euler(0f, 11.3f, 0f), Vector3.one, 0.62f),
		new TaggedObjectInfo(10, 2, new Vector3(-294.5f, 0f, 30741.9f), Quaternion.Euler(0f, 13.6f, 0f), Vector3.one, 0.64f),
		new TaggedObjectInfo(9, 0, new Vector3(295.5f, 0f, 34468f), Quaternion.Euler(0f, 16f, 0f), Vector3.one, 0.68f),
		new TaggedObjectInfo(4, 0, new Vector3(-212.8f, 0f, 36072.7f), Quaternion.Euler(0f, 13.1f, 0f), Vector3.one, 0.71f),
		new TaggedObjectInfo(0, 0, new Vector3(2516f, 0f, 37054.7f), Quaternion.Euler(0f, 8.1f, 0f), Vector3.one, 0.74f),
		new TaggedObjectInfo(7, 0, new Vector3(960.7f, 0f, 38710.1f), Quaternion.Euler(0f, 2.1f, 0f), Vector3.one, 0.77f),
		new TaggedObjectInfo(8, 0, new Vector3(1587.6f, 0f, 40174.8f), Quaternion.Euler(0f, -3.7f, 0f), Vector3.one, 0.8f),
		new TaggedObjectInfo(5, 0, new Vector3(1681.3f, 0f, 41683.4f), Quaternion.Euler(0f, -7.9f, 0f), Vector3.one, 0.83f),
		new TaggedObjectInfo(3, 0, new Vector3(-427.2f, 0f, 42808f), Quaternion.Euler(0f, -10.3f, 0f), Vector3.one, 0.86f),
		new TaggedObjectInfo(6, 0, new Vector3(86.7f, 0f, 44381.2f), Quaternion.Euler(0f, -11.1f, 0f), Vector3.one, 0.89f),
		new TaggedObjectInfo(1, 0, new Vector3(1670.3f, 0f, 46180.9f), Quaternion.Euler(0f, -11f, 0f), Vector3.one, 0.92f),
		new TaggedObjectInfo(-1, -1, Vector3.zero, Quaternion.identity, Vector3.one, 2f)
	};
}
