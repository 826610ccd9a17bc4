using UnityEngine;

public class LaserLauncherScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
