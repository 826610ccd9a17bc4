using UnityEngine;

public static partial class GameScript
{
	public static void Level0A()
	{
	}

	public static void Level0B()
	{
	}

	public static void Level0C()
	{
	}

	public static void Level0D()
	{
	}
}
