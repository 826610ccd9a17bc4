using UnityEngine;

// The short-lived effects of a level drawn with the effect sprites: smoke puffs, debris thrown by explosions, and the
// stretched stars of space that stay around the camera. Each lives its time; a new level's sprites drop the old ones.
public class StructManager
{
	const int MAX = 256;
	const int SMOKE = 0, DEBRIS = 1, STAR = 2;

	Vector3[] Pos = new Vector3[MAX];
	Vector3[] Speed = new Vector3[MAX];
	float[] Size = new float[MAX];
	float[] Cpt = new float[MAX];
	float[] Life = new float[MAX];		// 0: a free slot
	int[] Kind = new int[MAX];
	int[] Sprite = new int[MAX];
	int[] Layer = new int[MAX];
	Color[] Col = new Color[MAX];
	SpriteRenderer Owner;

	int Insert(int kind, Vector3 pos, Vector3 speed, float size, float life, int sprite, int layer, Color col)
	{
		if (Owner != GameController.SpriteEffect)
			Clear();
		for (int i = 0; i < MAX; i++)
		{
			if (Life[i] == 0)
			{
				Kind[i] = kind;
				Pos[i] = pos;
				Speed[i] = speed;
				Size[i] = size;
				Cpt[i] = 0;
				Life[i] = life;
				Sprite[i] = sprite;
				Layer[i] = layer;
				Col[i] = col;
				return i;
			}
		}
		return -1;
	}

	void Clear()
	{
		for (int i = 0; i < MAX; i++)
			Life[i] = 0;
		Owner = GameController.SpriteEffect;
	}

	public void insert_smoke(Vector3 pos, float size, Vector3 speed, int type, int layer)
	{
		Insert(SMOKE, pos, speed, size, 1.0f, 1 + type, layer, new Color(0.6f, 0.6f, 0.6f, 0.5f));
	}

	public void insert_debris(Vector3 pos, Vector3 speed, float size, Color col)
	{
		Insert(DEBRIS, pos, speed, size, 1.5f, 22, 0, col);
	}

	// nb stars streaking past the camera for as long as the level lasts
	public void insert_starfield_streched(int nb)
	{
		for (; nb > 0; nb--)
			Insert(STAR, StarPlace(), Vector3.zero, 0.3f + Random.value * 0.3f, float.MaxValue, 22, 1, Color.white);
	}

	static Vector3 StarPlace()
	{
		Transform cam = GameController.TheCamera.transform;
		return cam.TransformPoint(new Vector3(Random.Range(-2000f, 2000f), Random.Range(-1500f, 1500f), Random.Range(500f, 6000f)));
	}

	public void Process()
	{
		SpriteRenderer spr = GameController.SpriteEffect;
		if (spr != Owner || spr == null)
		{
			Clear();
			return;
		}
		float dt = GameController.DeltaTimeFloat;
		Transform cam = GameController.TheCamera.transform;
		for (int i = 0; i < MAX; i++)
		{
			if (Life[i] == 0)
				continue;
			Cpt[i] += dt;
			if (Cpt[i] >= Life[i])
			{
				Life[i] = 0;
				continue;
			}
			float t = Cpt[i] / Life[i];
			Vector3 scale = Vector3.one * Size[i];
			Color c = Col[i];
			float angle = Cpt[i] * 90;
			switch (Kind[i])
			{
				case SMOKE:
					scale *= 1 + 2 * t;
					c.a *= 1 - t;
					break;
				case DEBRIS:
					Speed[i].y -= 800 * dt;
					angle *= 8;
					break;
				case STAR:
					Vector3 v = cam.InverseTransformPoint(Pos[i]);
					if (v.z < 100 || v.z > 8000)
						Pos[i] = StarPlace();
					angle = Mathf.Atan2(v.x, -v.y) * Mathf.Rad2Deg;
					scale.y *= 12;
					break;
			}
			Pos[i] += Speed[i] * dt;
			spr.SetRenderingParametersIndex(Layer[i]);
			spr.Insert3DSprite(Pos[i], scale, c, angle, Sprite[i]);
		}
	}
}
