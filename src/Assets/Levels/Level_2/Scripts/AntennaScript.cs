using UnityEngine;

public class AntennaScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
