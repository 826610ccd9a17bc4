using UnityEngine;

public class TreesScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
