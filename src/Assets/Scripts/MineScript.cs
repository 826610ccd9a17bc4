using UnityEngine;

public class MineScript : MonoBehaviour
{
	public void Init(int progression, int debris, float active)
	{
	}
}
