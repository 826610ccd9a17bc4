using UnityEngine;

public class NewExplosionScript : MonoBehaviour
{
	public void Init(Vector3 pos, float time)
	{
	}
}
