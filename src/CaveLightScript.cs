using UnityEngine;

public class CaveLightScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
