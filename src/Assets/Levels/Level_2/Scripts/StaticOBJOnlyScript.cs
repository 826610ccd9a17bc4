using UnityEngine;

public class StaticOBJOnlyScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
