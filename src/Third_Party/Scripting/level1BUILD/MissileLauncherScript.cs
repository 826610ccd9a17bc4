using UnityEngine;

public class MissileLauncherScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
