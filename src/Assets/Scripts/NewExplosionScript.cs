using UnityEngine;

// A pooled explosion: a blast of the effect sprites (its frames 16..21) growing and fading for its time in seconds,
// the prefab giving its size, and a puff of smoke; then back to the pool.
public class NewExplosionScript : MonoBehaviour
{
	public float Size = 2;
	float Cpt;
	float Duration;

	public void Init(Vector3 pos, float time)
	{
		transform.position = pos;
		Duration = time;
		Cpt = 0;
		GameController.myStructManager.insert_smoke(pos, Size, Vector3.up * 40 * Size, 0, 0);
	}

	void Update()
	{
		Cpt += GameController.DeltaTimeFloat;
		if (Cpt >= Duration)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		float t = Cpt / Duration;
		GameController.SpriteEffect.SetRenderingParametersIndex(1);
		GameController.SpriteEffect.Insert3DSprite(transform.position, Vector3.one * (Size * (0.5f + t)), new Color(1, 1, 1, 1 - t), t * 90, 16 + (int)(t * 6));
	}
}
