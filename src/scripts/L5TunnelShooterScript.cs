using UnityEngine;

public class L5TunnelShooterScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
