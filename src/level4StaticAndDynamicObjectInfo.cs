/*
 * Holds only data: 35 placed objects, items 0 to 14, in non-decreasing progression from 0.02 to
 * 0.94, closed by an entry with itemId -1 at the origin and progression 2, past any 0..1 value.
 * Every object stands on y = 0 with scale one and turns only about the vertical axis, between
 * -15.9 and 15.7 degrees. z grows along the table, from 3111.1 to 50389.1, staying equal only
 * within a pair that shares a progression.
 */
using UnityEngine;

// Level 4's objects along its path (the native path of id 4): itemId as level4script knows them, 0 (all woken by the
// progression), where they stand, and the progression (0..1) that wakes them.
public class level4StaticAndDynamicObjectInfo
{
	/// <summary>
	/// Two progressions hold a pair. At 0.04 they are items 1 and 0, and at 0.31 items 5 and 0;
	/// each pair shares z and yaw, with x 1400 apart (1584.5 and 2984.5, then 1761.2 and 3161.2).
	/// From 0.52 to 0.70, items 14 and 2 alternate every 0.03, four of item 14 and three of item 2.
	/// Gaps of 0.06 border that run, 0.46 to 0.52 and 0.70 to 0.76. Items 11 to 14 appear in no
	/// entry of level 3's table.
	/// </summary>
	public static TaggedObjectInfo[] taggedObjectInfo = new TaggedObjectInfo[]
	{
		new TaggedObjectInfo(8, 0, new Vector3(-521.2f, 0f, 3111.1f), Quaternion.Euler(0f, 15.7f, 0f), Vector3.one, 0.02f),
		new TaggedObjectInfo(1, 0, new Vector3(1584.5f, 0f, 3632.8f), Quaternion.Euler(0f, 14.2f, 0f), Vector3.one, 0.04f),
		new TaggedObjectInfo(0, 0, new Vector3(2984.5f, 0f, 3632.8f), Quaternion.Euler(0f, 14.2f, 0f), Vector3.one, 0.04f),
		new TaggedObjectInfo(5, 0, new Vector3(1049.4f, 0f, 4848.4f), Quaternion.Euler(0f, 12.3f, 0f), Vector3.one, 0.06f),
		new TaggedObjectInfo(11, 0, new Vector3(2927.1f, 0f, 5572.7f), Quaternion.Euler(0f, 10.2f, 0f), Vector3.one, 0.08f),
		new TaggedObjectInfo(3, 0, new Vector3(527.5f, 0f, 7030.1f), Quaternion.Euler(0f, 7.9f, 0f), Vector3.one, 0.1f),
		new TaggedObjectInfo(4, 0, new Vector3(2239.2f, 0f, 7875.3f), Quaternion.Euler(0f, 5.7f, 0f), Vector3.one, 0.12f),
		new TaggedObjectInfo(9, 0, new Vector3(3322.3f, 0f, 8883.6f), Quaternion.Euler(0f, 3.5f, 0f), Vector3.one, 0.14f),
		new TaggedObjectInfo(2, 0, new Vector3(1470.4f, 0f, 10037f), Quaternion.Euler(0f, 1.5f, 0f), Vector3.one, 0.16f),
		new TaggedObjectInfo(6, 0, new Vector3(2281.5f, 0f, 11082.5f), Quaternion.Euler(0f, -0.2f, 0f), Vector3.one, 0.18f),
		new TaggedObjectInfo(12, 0, new Vector3(664.7f, 0f, 12102.2f), Quaternion.Euler(0f, -1.6f, 0f), Vector3.one, 0.2f),
		new TaggedObjectInfo(7, 0, new Vector3(2423.2f, 0f, 13218.5f), Quaternion.Euler(0f, -2.7f, 0f), Vector3.one, 0.22f),
		new TaggedObjectInfo(13, 0, new Vector3(3227.1f, 0f, 14874.1f), Quaternion.Euler(0f, -3.9f, 0f), Vector3.one, 0.25f),
		new TaggedObjectInfo(10, 0, new Vector3(313.3f, 0f, 16240.6f), Quaternion.Euler(0f, -4.9f, 0f), Vector3.one, 0.28f),
		new TaggedObjectInfo(5, 0, new Vector3(1761.2f, 0f, 17957.6f), Quaternion.Euler(0f, -5.7f, 0f), Vector3.one, 0.31f),
		new TaggedObjectInfo(0, 0, new Vector3(3161.2f, 0f, 17957.6f), Quaternion.Euler(0f, -5.7f, 0f), Vector3.one, 0.31f),
		new TaggedObjectInfo(1, 0, new Vector3(892.7f, 0f, 19455.1f), Quaternion.Euler(0f, -6.8f, 0f), Vector3.one, 0.34f),
		new TaggedObjectInfo(4, 0, new Vector3(785.5f, 0f, 21028.3f), Quaternion.Euler(0f, -8.3f, 0f), Vector3.one, 0.37f),
		new TaggedObjectInfo(8, 0, new Vector3(2307.1f, 0f, 22897.1f), Quaternion.Euler(0f, -10.1f, 0f), Vector3.one, 0.4f),
		new TaggedObjectInfo(6, 0, new Vector3(429.3f, 0f, 24166.4f), Quaternion.Euler(0f, -12f, 0f), Vector3.one, 0.43f),
		new TaggedObjectInfo(11, 0, new Vector3(-1090f, 0f, 25418.3f), Quaternion.Euler(0f, -13.8f, 0f), Vector3.one, 0.46f),
		new TaggedObjectInfo(14, 0, new Vector3(-1230.2f, 0f, 28623.9f), Quaternion.Euler(0f, -15.9f, 0f), Vector3.one, 0.52f),
		new TaggedObjectInfo(2, 0, new Vector3(-602.9f, 0f, 30449f), Quaternion.Euler(0f, -15.5f, 0f), Vector3.one, 0.55f),
		new TaggedObjectInfo(14, 0, new Vector3(-717.9f, 0f, 32044.7f), Quaternion.Euler(0f, -14.1f, 0f), Vector3.one, 0.58f),
		new TaggedObjectInfo(2, 0, new Vector3(-2144.6f, 0f, 33338.4f), Quaternion.Euler(0f, -11.6f, 0f), Vector3.one, 0.61f),
		new TaggedObjectInfo(14, 0, new Vector3(-2720.1f, 0f, 34881.5f), Quaternion.Euler(0f, -8.2f, 0f), Vector3.one, 0.64f),
		new TaggedObjectInfo(2, 0, new Vector3(-1896.9f, 0f, 36577.7f), Quaternion.Euler(0f, -4f, 0f), Vector3.one, 0.67f),
		new TaggedObjectInfo(14, 0, new Vector3(-1547.2f, 0f, 38138f), Quaternion.Euler(0f, 0.3f, 0f), Vector3.one, 0.7f),
		new TaggedObjectInfo(9, 0, new Vector3(-3405.7f, 0f, 41485.1f), Quaternion.Euler(0f, 7.5f, 0f), Vector3.one, 0.76f),
		new TaggedObjectInfo(3, 0, new Vector3(-595.4f, 0f, 42667.3f), Quaternion.Euler(0f, 9.7f, 0f), Vector3.one, 0.79f),
		new TaggedObjectInfo(7, 0, new Vector3(-1981.8f, 0f, 44524.8f), Quaternion.Euler(0f, 11f, 0f), Vector3.one, 0.82f),
		new TaggedObjectInfo(4, 0, new Vector3(-690.3f, 0f, 45885.4f), Quaternion.Euler(0f, 11.5f, 0f), Vector3.one, 0.85f),
		new TaggedObjectInfo(12, 0, new Vector3(409.3f, 0f, 47281.4f), Quaternion.Euler(0f, 11.4f, 0f), Vector3.one, 0.88f),
		new TaggedObjectInfo(13, 0, new Vector3(-1929.4f, 0f, 49363.5f), Quaternion.Euler(0f, 11.1f, 0f), Vector3.one, 0.91f),
		new TaggedObjectInfo(10, 0, new Vector3(1120.1f, 0f, 50389.1f), Quaternion.Euler(0f, 10.8f, 0f), Vector3.one, 0.94f),
		new TaggedObjectInfo(-1, -1, Vector3.zero, Quaternion.identity, Vector3.one, 2f)
	};
}
