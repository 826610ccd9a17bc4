using UnityEngine;

// Garbage collection between phases, and the memory report of the debug builds.
public static class GBCScript
{
	public static void DisplayMemory(string where)
	{
		Debug.Log(where + ": " + (System.GC.GetTotalMemory(false) / 1024) + " KB");
	}

	public static void GBC()
	{
		System.GC.Collect();
	}
}
