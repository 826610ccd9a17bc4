using UnityEngine;

public class HeatWaveScript : MonoBehaviour
{
	public void Init(Vector3 pos, Quaternion q, float scale1, float scale2, int type, float speed, Vector3 slide)
	{
	}
}
