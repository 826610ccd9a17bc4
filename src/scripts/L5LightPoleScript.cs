using UnityEngine;

public class L5LightPoleScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
