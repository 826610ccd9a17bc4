using UnityEngine;

// The ground of a level (its geometry prefab): the ground lies flat at y = 0 under the path,
// material[0] is the ground's own material (detail scale, wind blur), MaximumZ how far it is drawn.
public class TerrainScript : MonoBehaviour
{
	public Material[] material = new Material[1];
	public float MaximumZ = 16000f;

	void Awake()
	{
		material[0] = renderer.material;
	}

	public void SetDetailScale(float scale, bool detail)
	{
		material[0].SetTextureScale("_Detail", new Vector2(scale, scale));
		material[0].SetFloat("_DetailOn", detail ? 1f : 0f);
	}

	public float GetBaseY(ref Vector3 pos)
	{
		return 0f;
	}
}
