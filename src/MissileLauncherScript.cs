using UnityEngine;

// A missile launcher: a building that can be shot, and that fires an enemy missile at the hero every Delay seconds
// while the hero is within Range; the missile homes on the hero (GameScript moves the enemies' shots).
public class MissileLauncherScript : BuildingScript
{
	public float Range = 5000;
	public float Delay = 2;
	float Cpt;

	protected override void Update()
	{
		base.Update();
		if (!gameObject.active)
			return;
		Cpt += GameController.DeltaTimeFloat;
		Vector3 hero = GameController.TheHeros.transform.position;
		if (Cpt > Delay && (hero - transform.position).magnitude < Range)
		{
			GameObject missile = GameController.GetMissileEnemyFromPool();
			// With no free missile in the pool, return before resetting Cpt, so the launcher
			// retries next frame.
			if (missile == null)
				return;
			Cpt = 0;
			// Fire from 100 units above the launcher, aimed at the hero at speed 1500.
			Vector3 from = transform.position + Vector3.up * 100;
			GameScript.Shoot(missile, from, (hero - from).normalized * 1500, 5, -1);
			GameController.WarningMissile = 90;
			GameController.PlayExtra3D(transform.position, GameController.GCO.SOUND_rlaunch, 1, 1);
		}
	}
}
