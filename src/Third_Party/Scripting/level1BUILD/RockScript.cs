using UnityEngine;

public class RockScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
