using UnityEngine;

public static class GameScript
{
	public static int groundMAXtoCome;

	public static void ResetIndex()
	{
		groundMAXtoCome = 0;
	}

	public static void Level0A() { }
	public static void Level0B() { }
	public static void Level0C() { }
	public static void Level0D() { }
	public static void Level1() { }
	public static void Level2() { }
	public static void Level3() { }
	public static void Level4() { }
	public static void Level5() { }
}
