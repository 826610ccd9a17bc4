using UnityEngine;

public class TerrainScript : MonoBehaviour
{
	public Material[] material = new Material[1];
	public float MaximumZ;

	public void SetDetailScale(float scale, bool detail)
	{
	}

	public float GetBaseY(ref Vector3 pos)
	{
		return 0f;
	}
}
