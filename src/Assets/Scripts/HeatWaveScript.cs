using UnityEngine;

// A pooled heat wave: a ring of hot air (effect sprite `type`) swelling from scale1 to scale2 world units in 1/speed
// seconds while it slides, fading out; then back to the pool.
public class HeatWaveScript : MonoBehaviour
{
	float Cpt;
	float Speed;
	float Scale1;
	float Scale2;
	int Type;
	Vector3 Slide;

	public void Init(Vector3 pos, Quaternion q, float scale1, float scale2, int type, float speed, Vector3 slide)
	{
		transform.position = pos;
		transform.rotation = q;
		Scale1 = scale1;
		Scale2 = scale2;
		Type = type;
		Speed = speed;
		Slide = slide;
		Cpt = 0;
	}

	void Update()
	{
		float dt = GameController.DeltaTimeFloat;
		Cpt += dt * Speed;
		if (Cpt >= 1)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		transform.position += Slide * dt;
		transform.localScale = Vector3.one * Mathf.Lerp(Scale1, Scale2, Cpt);
		GameController.SpriteEffect.SetRenderingParametersIndex(3);
		GameController.SpriteEffect.Insert3DSprite(transform.position, transform.localScale / 136, new Color(1, 1, 1, 0.5f - Cpt * 0.5f), 0, Type);
	}
}
