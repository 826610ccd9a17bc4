using UnityEngine;

public static partial class GameScript
{
	public static void Level4()
	{
	}
}
