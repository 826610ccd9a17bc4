using UnityEngine;

public class ManHoleScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
