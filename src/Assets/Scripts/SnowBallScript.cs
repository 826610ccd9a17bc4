using UnityEngine;

public class SnowBallScript : MonoBehaviour
{
	public void Init()
	{
	}
}
