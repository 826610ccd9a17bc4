using UnityEngine;

public class L5ShooterScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
