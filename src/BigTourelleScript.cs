using UnityEngine;

// A defence turret: a building that can be shot, and that turns to the hero and fires a volley of Burst red bullets
// at him every Delay seconds while he is within Range, straight at where he goes, at Speed (GameScript flies the enemies' shots).
public class BigTourelleScript : BuildingScript
{
	public float Range = 4000;
	public float Delay = 3;
	public int Burst = 3;
	public float Speed = 2500;
	float Cpt;
	int Shot;
	Vector3 LastHero;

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
		{
			GameObject bullet = GameController.GetRedBulletFromPool();
			if (bullet == null)
				return;
			Shot--;
			Vector3 dir = (hero + move * ((hero - pos).magnitude / (Speed * dt)) - pos).normalized;
			transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
			GameScript.Shoot(bullet, pos, dir * Speed, Range / Speed, -1);
		}
	}

	protected override void SwitchOff()
	{
		Shot = 0;
		base.SwitchOff();
	}
}
