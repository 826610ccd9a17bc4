using UnityEngine;

public class LockSystem
{
	public void ClearAllLock()
	{
	}

	public void ManageLock()
	{
	}
}
