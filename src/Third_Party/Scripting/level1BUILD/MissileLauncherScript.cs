using UnityEngine;

// A missile launcher: a building that can be shot, and that fires an enemy missile at the hero every Delay seconds
// while the hero is within Range; it steers its missile onto the hero until it strikes or burns out.
public class MissileLauncherScript : BuildingScript
{
	public float Range = 5000;
	public float Delay = 2;
	float Cpt;
	GameObject Missile;
	float MissileCpt;

	protected override void Update()
	{
		base.Update();
		if (!gameObject.active)
			return;
		float dt = GameController.DeltaTimeFloat;
		Vector3 hero = GameController.TheHeros.transform.position;
		if (Missile != null && !Missile.active)
			Missile = null;
		if (Missile == null)
		{
			Cpt += dt;
			if (Cpt > Delay && (hero - transform.position).magnitude < Range)
			{
				Missile = GameController.GetMissileEnemyFromPool();
				if (Missile == null)
					return;
				Cpt = 0;
				MissileCpt = 0;
				Missile.transform.position = transform.position + Vector3.up * 100;
				Missile.SetActiveRecursively(true);
				GameController.WarningMissile = 90;
				GameController.PlayExtra3D(transform.position, GameController.GCO.SOUND_rlaunch, 1, 1);
			}
			return;
		}
		Vector3 pos = Missile.transform.position;
		Vector3 dir = hero - pos;
		float d = dir.magnitude;
		MissileCpt += dt;
		if (d < 60)
		{
			GameController.TheHeros.SendMessage("Hit", new ColInfo(10, pos, Missile, true), SendMessageOptions.DontRequireReceiver);
			DropMissile();
		}
		else if (MissileCpt > 5)
			DropMissile();
		else
		{
			Missile.transform.rotation = Quaternion.LookRotation(dir);
			Missile.transform.position = pos + dir * (Mathf.Min(d, 1500 * dt) / d);
			if ((GameController.VblCounter_Display & 3) == 0)
				GameController.myStructManager.insert_smoke(pos, 0.5f, Vector3.zero, 0, 0);
		}
	}

	void DropMissile()
	{
		GameController.InsertNewExplo(Missile.transform.position, 0, 0.5f);
		Missile.SetActiveRecursively(false);
		Missile = null;
	}

	protected override void SwitchOff()
	{
		if (Missile != null)
			DropMissile();
		base.SwitchOff();
	}
}
