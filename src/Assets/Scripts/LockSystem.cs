using UnityEngine;

// The lock-on of the hero's missiles. While the second button is held, a target coming near the aim (ahead of the
// hero, in a cone of the camera's view through it) is locked each frame, up to MAX_LOCK, each lock taking LOCK_COST of
// Heros_Lock; a mark turns on each locked target. Targets are the pool enemies and the level objects that can be shot.
// The hero fires a missile at each Target when the button is let go, then clears the locks; a lock whose target has
// gone is dropped.
public class LockSystem
{
	public const int MAX_LOCK = 8;
	const int LOCK_COST = 10;
	public GameObject[] Target = new GameObject[MAX_LOCK];
	public int NbLock;

	public void ClearAllLock()
	{
		for (int i = 0; i < MAX_LOCK; i++)
			Target[i] = null;
		NbLock = 0;
	}

	public void ManageLock()
	{
		NbLock = 0;
		int free = -1;
		for (int i = 0; i < MAX_LOCK; i++)
		{
			if (Target[i] != null && !Target[i].active)
				Target[i] = null;
			if (Target[i] != null)
				NbLock++;
			else
				free = i;
		}
		if (free >= 0 && GameController.DeltaTimeFloat > 0 && (TheJoyScript.JoyButton & 32) != 0 && GameController.Heros_Lock >= LOCK_COST)
		{
			Target[free] = FindTarget();
			if (Target[free] != null)
			{
				NbLock++;
				GameController.Heros_Lock -= LOCK_COST;
				GameController.PlayUISound(GameController.GCO.SOUND_lock, 1, 1);
			}
		}
		GameController.SpriteEffect.SetRenderingParametersIndex(1);
		for (int i = 0; i < MAX_LOCK; i++)
			if (Target[i] != null)
				GameController.SpriteEffect.Insert3DSprite(Target[i].transform.position, new Vector3(3, 3, 1), new Color(0, 1, 0.3f, 1), GameController.VblCounter_Display * 4, 8);
	}

	GameObject FindTarget()
	{
		Matrix4x4 m = GameController.TheCamera.transform.worldToLocalMatrix;
		Vector3 aim = m.MultiplyPoint(GameController.TheHeros.transform.position);
		for (int i = 0; i < 64; i++)
			if (InAim(GameController.PoolEnemy[i], m, aim))
				return GameController.PoolEnemy[i];
		for (int i = 0; i < GameController.NbDynamicObject; i++)
		{
			GameObject o = GameController.DynamicObject[i];
			if (o.active && o.GetComponent<BuildingScript>() != null && o.GetComponent<BuildingScript>().EnergyMax > 0 && InAim(o, m, aim))
				return o;
		}
		return null;
	}

	bool InAim(GameObject o, Matrix4x4 m, Vector3 aim)
	{
		if (o == null || !o.active || o.collider == null || !o.collider.enabled)
			return false;
		for (int i = 0; i < MAX_LOCK; i++)
			if (Target[i] == o)
				return false;
		Vector3 v = m.MultiplyPoint(o.transform.position) - aim;
		float cone = 200 + v.z * 0.2f;
		return v.z > 0 && v.z < 6000 && Mathf.Abs(v.x) < cone && Mathf.Abs(v.y) < cone;
	}
}
