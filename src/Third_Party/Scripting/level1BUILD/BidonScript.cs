using UnityEngine;

public class BidonScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
