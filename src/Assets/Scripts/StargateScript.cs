using UnityEngine;

public class StargateScript : MonoBehaviour
{
	public void Init(float percentage)
	{
	}
}
