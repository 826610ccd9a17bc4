using UnityEngine;

public class BuildingScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
