using UnityEngine;

public static class level3script
{
	public static void init()
	{
	}

	public static void WakeUpGroundLevel(int ground)
	{
	}
}
