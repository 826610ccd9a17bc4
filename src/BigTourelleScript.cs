using UnityEngine;

// A defence turret: a building that can be shot, and that turns to the hero and fires a volley of Burst red bullets
// at him every Delay seconds while he is within Range. It flies its bullets itself, straight at where he goes, at
// Speed: one that passes within 60 of the hero hits him for Force, one that has run Range is put back in the pool.
public class BigTourelleScript : BuildingScript
{
	public float Range = 4000;
	public float Delay = 3;
	public int Burst = 3;
	public float Speed = 2500;
	public int Force = 5;
	float Cpt;
	int Shot;
	Vector3 LastHero;
	GameObject[] Bullet = new GameObject[8];
	Vector3[] Dir = new Vector3[8];
	float[] Run = new float[8];

	protected override void Update()
	{
		base.Update();
		if (!gameObject.active)
			return;
		float dt = GameController.DeltaTimeFloat;
		Vector3 hero = GameController.TheHeros.transform.position;
		Vector3 pos = collider.bounds.center;
		Vector3 move = hero - LastHero;
		LastHero = hero;
		Cpt += dt;
		if (Cpt > Delay && (hero - pos).magnitude < Range)
		{
			Cpt = 0;
			Shot = Burst;
			GameController.PlayExtra3D(pos, GameController.GCO.SOUND_bullet_enemy, 1, 1);
		}
		if (Shot > 0 && dt > 0 && (GameController.VblCounter_Display & 3) == 0)
			Fire(pos, hero + move * ((hero - pos).magnitude / (Speed * dt)));
		for (int i = 0; i < Bullet.Length; i++)
		{
			if (Bullet[i] == null)
				continue;
			if (!Bullet[i].active)
			{
				Bullet[i] = null;
				continue;
			}
			Vector3 b = Bullet[i].transform.position;
			float step = Speed * dt;
			Vector3 near = b + Dir[i] * Mathf.Clamp(Vector3.Dot(hero - b, Dir[i]), 0, step);	// nearest to the hero on this frame's way
			Bullet[i].transform.position = b + Dir[i] * step;
			Run[i] += step;
			if ((hero - near).magnitude < 60)
			{
				GameController.TheHeros.SendMessage("Hit", new ColInfo(Force, near, Bullet[i], false), SendMessageOptions.DontRequireReceiver);
				Drop(i);
			}
			else if (Run[i] > Range)
				Drop(i);
		}
	}

	void Fire(Vector3 pos, Vector3 aim)
	{
		for (int i = 0; i < Bullet.Length; i++)
		{
			if (Bullet[i] != null)
				continue;
			Bullet[i] = GameController.GetRedBulletFromPool();
			if (Bullet[i] == null)
				return;
			Shot--;
			Dir[i] = (aim - pos).normalized;
			Run[i] = 0;
			transform.rotation = Quaternion.LookRotation(new Vector3(Dir[i].x, 0, Dir[i].z));
			Bullet[i].transform.position = pos;
			Bullet[i].transform.rotation = Quaternion.LookRotation(Dir[i]);
			Bullet[i].SetActiveRecursively(true);
			return;
		}
	}

	void Drop(int i)
	{
		Bullet[i].SetActiveRecursively(false);
		Bullet[i] = null;
	}

	protected override void SwitchOff()
	{
		for (int i = 0; i < Bullet.Length; i++)
			if (Bullet[i] != null)
				Drop(i);
		Shot = 0;
		base.SwitchOff();
	}
}
