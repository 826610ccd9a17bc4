using UnityEngine;

public class RayStrickScript : MonoBehaviour
{
	public void Init(bool fake)
	{
	}
}
