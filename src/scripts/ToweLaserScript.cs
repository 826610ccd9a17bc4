using UnityEngine;

public class ToweLaserScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
