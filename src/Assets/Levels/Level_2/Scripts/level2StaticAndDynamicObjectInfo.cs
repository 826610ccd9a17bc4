/*
 * Holds a fixed table of level 2's placed objects and has no code of its own. Each entry gives an
 * item id, a zone, a ground position with y at 0, a rotation about the vertical axis only, unit
 * scale and a progression value. Entries run in ascending progression, from 0.01 up to 0.86, and
 * close with one entry outside that range. The table is a public static array, so every reader
 * shares the same instance.
 */
using UnityEngine;

// Level 2's objects along its path (the native path of id 2): itemId as level2script knows them, 0 with the progression
// or the ground zone (1..3) that wakes them (its barrels), where they stand, and the progression (0..1) that wakes them.
public class level2StaticAndDynamicObjectInfo
{
	/// <summary>
	/// Thirteen item ids (3, 7, 0, 11, 4, 13, 8, 1, 12, 5, 9, 6, 10) repeat three times in that
	/// order, each 0.022 of progression after the one before (0.01, 0.032, … 0.846), and their z
	/// rises with it, from about 2159 to 39158. Among them sit six entries with item id 2 and zones
	/// 1, 1, 2, 2, 3, 3, at 0.28, 0.31, 0.63, 0.66, 0.84 and 0.86. The last entry (ids -1, -1, at
	/// the origin, progression 2) lies past the 0..1 range, so a new entry keeps the order only if
	/// placed by its progression before it.
	/// </summary>
	public static TaggedObjectInfo[] taggedObjectInfo = new TaggedObjectInfo[]
	{
		new TaggedObjectInfo(3, 0, new Vector3(1718.5f, 0f, 2159.4f), Quaternion.Euler(0f, 11.2f, 0f), Vector3.one, 0.01f),
		new TaggedObjectInfo(7, 0, new Vector3(487.9f, 0f, 3378.1f), Quaternion.Euler(0f, 6.3f, 0f), Vector3.one, 0.032f),
		new TaggedObjectInfo(0, 0, new Vector3(1253.8f, 0f, 4315.7f), Quaternion.Euler(0f, 1.4f, 0f), Vector3.one, 0.054f),
		new TaggedObjectInfo(11, 0, new Vector3(384.8f, 0f, 5287.2f), Quaternion.Euler(0f, -2.7f, 0f), Vector3.one, 0.076f),
		new TaggedObjectInfo(4, 0, new Vector3(1013.5f, 0f, 6312.4f), Quaternion.Euler(0f, -5.4f, 0f), Vector3.one, 0.098f),
		new TaggedObjectInfo(13, 0, new Vector3(-411.7f, 0f, 7133.6f), Quaternion.Euler(0f, -7.1f, 0f), Vector3.one, 0.12f),
		new TaggedObjectInfo(8, 0, new Vector3(927.6f, 0f, 8298.4f), Quaternion.Euler(0f, -8.1f, 0f), Vector3.one, 0.142f),
		new TaggedObjectInfo(1, 0, new Vector3(-67.8f, 0f, 9142.1f), Quaternion.Euler(0f, -9.1f, 0f), Vector3.one, 0.164f),
		new TaggedObjectInfo(12, 0, new Vector3(458f, 0f, 10228.6f), Quaternion.Euler(0f, -10.4f, 0f), Vector3.one, 0.186f),
		new TaggedObjectInfo(5, 0, new Vector3(-1031.2f, 0f, 10925.8f), Quaternion.Euler(0f, -11.9f, 0f), Vector3.one, 0.208f),
		new TaggedObjectInfo(9, 0, new Vector3(202.3f, 0f, 12200.4f), Quaternion.Euler(0f, -13.2f, 0f), Vector3.one, 0.23f),
		new TaggedObjectInfo(6, 0, new Vector3(-861.4f, 0f, 12959.2f), Quaternion.Euler(0f, -13.5f, 0f), Vector3.one, 0.252f),
		new TaggedObjectInfo(10, 0, new Vector3(-401f, 0f, 14077.4f), Quaternion.Euler(0f, -12.4f, 0f), Vector3.one, 0.274f),
		new TaggedObjectInfo(2, 1, new Vector3(-39.1f, 0f, 12374.2f), Quaternion.Euler(0f, -13.4f, 0f), Vector3.one, 0.28f),
		new TaggedObjectInfo(3, 0, new Vector3(-1896f, 0f, 14814.1f), Quaternion.Euler(0f, -9.4f, 0f), Vector3.one, 0.296f),
		new TaggedObjectInfo(2, 1, new Vector3(-730.7f, 0f, 13590.4f), Quaternion.Euler(0f, -13.1f, 0f), Vector3.one, 0.31f),
		new TaggedObjectInfo(7, 0, new Vector3(-553.1f, 0f, 15999.4f), Quaternion.Euler(0f, -4.6f, 0f), Vector3.one, 0.318f),
		new TaggedObjectInfo(0, 0, new Vector3(-1436.5f, 0f, 16963.6f), Quaternion.Euler(0f, 1.5f, 0f), Vector3.one, 0.34f),
		new TaggedObjectInfo(11, 0, new Vector3(-657.7f, 0f, 17901.5f), Quaternion.Euler(0f, 7.5f, 0f), Vector3.one, 0.362f),
		new TaggedObjectInfo(4, 0, new Vector3(-1024.3f, 0f, 18966.5f), Quaternion.Euler(0f, 12.2f, 0f), Vector3.one, 0.384f),
		new TaggedObjectInfo(13, 0, new Vector3(569f, 0f, 19575.3f), Quaternion.Euler(0f, 14.9f, 0f), Vector3.one, 0.406f),
		new TaggedObjectInfo(8, 0, new Vector3(-675f, 0f, 20931f), Quaternion.Euler(0f, 15.6f, 0f), Vector3.one, 0.428f),
		new TaggedObjectInfo(1, 0, new Vector3(261.1f, 0f, 21695.2f), Quaternion.Euler(0f, 14.6f, 0f), Vector3.one, 0.45f),
		new TaggedObjectInfo(12, 0, new Vector3(-40f, 0f, 22777.6f), Quaternion.Euler(0f, 12.3f, 0f), Vector3.one, 0.472f),
		new TaggedObjectInfo(5, 0, new Vector3(1527.8f, 0f, 23496.4f), Quaternion.Euler(0f, 9.5f, 0f), Vector3.one, 0.494f),
		new TaggedObjectInfo(9, 0, new Vector3(125.8f, 0f, 24707f), Quaternion.Euler(0f, 6.9f, 0f), Vector3.one, 0.516f),
		new TaggedObjectInfo(6, 0, new Vector3(922.4f, 0f, 25610.5f), Quaternion.Euler(0f, 4.7f, 0f), Vector3.one, 0.538f),
		new TaggedObjectInfo(10, 0, new Vector3(443.7f, 0f, 26627.9f), Quaternion.Euler(0f, 3f, 0f), Vector3.one, 0.56f),
		new TaggedObjectInfo(3, 0, new Vector3(1883.3f, 0f, 27572.5f), Quaternion.Euler(0f, 1.2f, 0f), Vector3.one, 0.582f),
		new TaggedObjectInfo(7, 0, new Vector3(324f, 0f, 28569f), Quaternion.Euler(0f, -1.2f, 0f), Vector3.one, 0.604f),
		new TaggedObjectInfo(0, 0, new Vector3(977.8f, 0f, 29579.5f), Quaternion.Euler(0f, -4.4f, 0f), Vector3.one, 0.626f),
		new TaggedObjectInfo(2, 2, new Vector3(988.3f, 0f, 27726.2f), Quaternion.Euler(0f, 0.9f, 0f), Vector3.one, 0.63f),
		new TaggedObjectInfo(11, 0, new Vector3(327f, 0f, 30493.8f), Quaternion.Euler(0f, -8.4f, 0f), Vector3.one, 0.648f),
		new TaggedObjectInfo(2, 2, new Vector3(580.3f, 0f, 29061.2f), Quaternion.Euler(0f, -2.7f, 0f), Vector3.one, 0.66f),
		new TaggedObjectInfo(4, 0, new Vector3(840.6f, 0f, 31590.2f), Quaternion.Euler(0f, -12.3f, 0f), Vector3.one, 0.67f),
		new TaggedObjectInfo(13, 0, new Vector3(-830f, 0f, 32172.6f), Quaternion.Euler(0f, -15.4f, 0f), Vector3.one, 0.692f),
		new TaggedObjectInfo(8, 0, new Vector3(170.8f, 0f, 33474.4f), Quaternion.Euler(0f, -16.9f, 0f), Vector3.one, 0.714f),
		new TaggedObjectInfo(1, 0, new Vector3(-637.1f, 0f, 34260.1f), Quaternion.Euler(0f, -16.4f, 0f), Vector3.one, 0.736f),
		new TaggedObjectInfo(12, 0, new Vector3(-218.8f, 0f, 35390.9f), Quaternion.Euler(0f, -13.9f, 0f), Vector3.one, 0.758f),
		new TaggedObjectInfo(5, 0, new Vector3(-1875.5f, 0f, 36082f), Quaternion.Euler(0f, -9.4f, 0f), Vector3.one, 0.78f),
		new TaggedObjectInfo(9, 0, new Vector3(-679.4f, 0f, 37252.6f), Quaternion.Euler(0f, -3.8f, 0f), Vector3.one, 0.802f),
		new TaggedObjectInfo(6, 0, new Vector3(-1241.9f, 0f, 38230.7f), Quaternion.Euler(0f, 1.9f, 0f), Vector3.one, 0.824f),
		new TaggedObjectInfo(2, 3, new Vector3(-694.1f, 0f, 36944.3f), Quaternion.Euler(0f, -5.6f, 0f), Vector3.one, 0.84f),
		new TaggedObjectInfo(10, 0, new Vector3(-468.1f, 0f, 39157.9f), Quaternion.Euler(0f, 6.4f, 0f), Vector3.one, 0.846f),
		new TaggedObjectInfo(2, 3, new Vector3(-1129.8f, 0f, 37816.7f), Quaternion.Euler(0f, -0.4f, 0f), Vector3.one, 0.86f),
		new TaggedObjectInfo(-1, -1, Vector3.zero, Quaternion.identity, Vector3.one, 2f)
	};
}
