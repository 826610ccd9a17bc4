using UnityEngine;

public class GeyserScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
