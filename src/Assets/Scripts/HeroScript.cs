using UnityEngine;

// The player's robot (Robot0Prefab..Robot3Prefab): it runs along the level's path at Speed.z units a second,
// steered by the player inside the path's ellipse (Offset), down on the ground in the ground zones, where it
// waits at the checkpoint until the ground enemies are down; it shoots (fire: green bullets, second button:
// a homing missile for 20 of Heros_Lock), takes hits on its shield first, then on its energy, and calls the
// continue screen when its energy is gone; what the player answers there resumes the level or ends the game.
public partial class HeroScript : MonoBehaviour
{
	public enum StateRobot { ETAT_ROBOT_FLY, ETAT_ROBOT_GROUND, ETAT_ROBOT_RIDE_BIKE, ETAT_ROBOT_STATIC_BIKE };

	public StateRobot Etat;
	public Vector3 Speed;
	public Quaternion CurrentOrientation = Quaternion.identity;
	public float Percent_Progression;
	public bool OnGround;
	public bool OnTourelle;
	public bool OnBuggy;
	public bool OnBike;
	public bool OnSkate;
	public Vector3 Offset;		// in the path's ellipse: x sideways, y up
	public float PlasmaGun;		// 100 .. 0 while a plasma gun bonus lasts

	float Distance;				// along the path
	float GroundBlend;			// 0 flying .. 1 on the ground
	float FireDelay;
	bool LockHeld;
	float Invulnerable;
	float BumpDelay;
	float BikeDelay;
	Vector3 Bank;
	MovementPathData PMD;

	// each level starts with the robot repaired: its bars (as long as the shop made them) full
	public void local_init_debut_level(int level)
	{
		GameController.Heros_Energy = GameController.Heros_Energy_nb;
		GameController.Heros_Shield = GameController.Heros_Shield_nb;
		GameController.Heros_Lock = GameController.Heros_Lock_nb;
		Etat = StateRobot.ETAT_ROBOT_FLY;
		OnGround = OnTourelle = OnBuggy = OnBike = OnSkate = false;
		Distance = Percent_Progression = GroundBlend = PlasmaGun = Invulnerable = 0;
		Offset = Bank = Vector3.zero;
		Speed = new Vector3(0, 0, MaxSpeed());
		Place();
	}

	float MaxSpeed()
	{
		float s = 500f + 40f * GameController.Heros_Skin_Speed;
		if (OnBike)
			return s * 1.4f;
		if (OnGround)
			return s * 0.7f;
		return s;
	}

	void Update()
	{
		if (PauseScript.PauseStatus > 0 || ContinueScript.ContinueStatus > 0)
			return;
		if (ContinueScript.UneFois != 0)
			Continued();
		float dt = GameController.DeltaTimeFloat;
		uint joy = GameController.runjoy();
		if (TheJoyScript.TypeController == 0 && TheJoyScript.NbTouchFinger > 0)
			joy |= 16u;		// with the tilt, a finger on the screen fires
		if (GameController.Heros_Energy <= 0)
			joy = 0;
		Invulnerable -= dt;
		BumpDelay -= dt;
		PlasmaGun = Mathf.Max(0, PlasmaGun - 8f * dt);

		// on the ground in a ground zone, on the chopper's bike once it has taken the hero
		OnGround = GameController.MustBeOnGround;
		if (Etat == StateRobot.ETAT_ROBOT_RIDE_BIKE)
		{
			BikeDelay -= dt;
			if (BikeDelay <= 0)
			{
				Etat = StateRobot.ETAT_ROBOT_STATIC_BIKE;
				OnBike = true;
			}
		}
		if (OnBike && OnGround == false)
			OnBike = false;
		if (Etat != StateRobot.ETAT_ROBOT_RIDE_BIKE && OnBike == false)
			Etat = OnGround ? StateRobot.ETAT_ROBOT_GROUND : StateRobot.ETAT_ROBOT_FLY;
		GroundBlend = Mathf.MoveTowards(GroundBlend, OnGround ? 1 : 0, dt * 1.5f);

		// forward along the path, held at the checkpoint while ground enemies are left
		float length = GameController.pathManager.PathLength;
		float max = length;
		if (GameController.MustBeOnGround && (GameScript.groundMAXtoCome > 0 || GameController.Global_Nb_Enenmy_Ground > 0))
			max = Mathf.Max(Distance, GameController.GroundZoneCheckPoint * length / 1000f);
		Speed.z = Mathf.Lerp(Speed.z, Distance < max ? RideSpeed(MaxSpeed()) : 0, Mathf.Clamp01(dt * 2));
		Distance = Mathf.Clamp(Distance + Speed.z * dt, 0, max);
		Percent_Progression = Distance / length;
		GameController.Heros_Progression = (int)(Percent_Progression * 1000);

		// steering: keys and pad, or the tilt as calibrated
		Vector3 dir = TheJoyScript.AnalogDir;
		if (TheJoyScript.TypeController == 0)
			dir *= 0.5f + GameController.DataOption.TiltSensivity;
		if (GameController.DataOption.ReverseYAxis)
			dir.y = -dir.y;
		if (OnGround)
			dir.y = 0;
		dir = Vector3.ClampMagnitude(dir, 1);
		if (GameController.Heros_Energy <= 0)
			dir = Vector3.zero;
		dir = RideSteer(dir, dt);
		Offset += dir * 700f * dt;
		if (OnGround)
			Offset.y = Mathf.MoveTowards(Offset.y, 0, 300f * dt);
		Bank = Vector3.Lerp(Bank, dir, Mathf.Clamp01(dt * 4));
		Place();

		// fire
		FireDelay -= dt;
		if ((joy & 16u) != 0 && FireDelay <= 0)
		{
			FireDelay = 0.12f;
			GameObject b = GameController.GetGreenBulletFromPool();
			if (b != null)
			{
				Vector3 from = transform.position + CurrentOrientation * new Vector3(0, 0, 40);
				Vector3 way = CurrentOrientation * Vector3.forward;
				int aim = GameScript.NearestEnemy(from, way, OnTourelle ? 0.9f : 0.97f);		// the turret's gun turns further to its targets
				if (aim >= 0)
					way = (GameController.PoolEnemy[aim].transform.position - from).normalized;
				GameScript.Shoot(b, from, way * (Speed.z + 3000f), 1.2f, -1);
				GameController.Heros_stat_shoot_total++;
				GameController.PlayExtra3D(from, GameController.GCO.SOUND_bullet, 0.3f, 1);
			}
		}
		// the second button held locks targets (LockSystem); let go, a missile flies to each locked one
		if ((TheJoyScript.JoyButton & 32u) != 0 && GameController.Heros_Energy > 0)
			LockHeld = true;
		else if (LockHeld)
		{
			LockHeld = false;
			LockSystem locks = GameController.MissileLockSystem;
			for (int i = 0; i < LockSystem.MAX_LOCK; i++)
			{
				GameObject m = GameController.GetMissileFromPool();
				if (locks.Target[i] == null || m == null)
					continue;
				int target = System.Array.IndexOf(GameController.PoolEnemy, locks.Target[i]);
				Vector3 way = target >= 0 ? CurrentOrientation * new Vector3(0, 600, Speed.z + 1200f) : (locks.Target[i].transform.position - transform.position).normalized * (Speed.z + 1800f);
				GameScript.Shoot(m, transform.position, way, 3f, target);
				GameController.PlayExtra3D(transform.position, GameController.GCO.SOUND_missile, 0.6f, 1);
			}
			locks.ClearAllLock();
		}
	}

	// on the path plane at the progression, at Offset, brought down to the ground as it lands
	void Place()
	{
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref PMD, Percent_Progression, PMD.indexToLeftPathPlane);
		float rx = PMD.pathPlane.radiusX * 0.9f;
		float ry = PMD.pathPlane.radiusY * 0.9f;
		float e = (Offset.x / rx) * (Offset.x / rx) + (Offset.y / ry) * (Offset.y / ry);
		if (e > 1)
			Offset *= 1 / Mathf.Sqrt(e);
		CurrentOrientation = PMD.pathPlane.localToWorldRotation;
		Vector3 pos = PMD.pathPlane.planeCenter + CurrentOrientation * Offset;
		if (GameController.TheTerrainScript != null)
		{
			float ground = GameController.TheTerrainScript.GetBaseY(ref pos) + 30f;
			pos.y = Mathf.Max(Mathf.Lerp(pos.y, ground, GroundBlend), ground);
		}
		PlaceRide(ref pos);
		transform.position = pos;
		transform.rotation = CurrentOrientation * Quaternion.Euler(-Bank.y * 10f, 0, -Bank.x * 30f);
	}

	// enemy shots and missiles: the shield takes them first
	public void Hit(ColInfo info)
	{
		if (Invulnerable > 0 || GameController.Heros_Energy <= 0 || GameController.WantExit)
			return;
		int damage = info.force;
		int shield = Mathf.Min(damage, GameController.Heros_Shield);
		GameController.Heros_Shield -= shield;
		damage -= shield;
		GameController.Heros_Energy -= damage;
		GameController.reset_hit_bonus();
		GameController.PlayExtra3D(transform.position, damage > 0 ? GameController.GCO.SOUND_choc : GameController.GCO.SOUND_shield_hero, 0.6f, 1);
		GameController.TheCameraScript.SetCameraChoc3D(info.pos, info.missile ? 3 : 1, 1);
		if (GameController.Heros_Energy <= 0)
			Die(0);
	}

	// a level object in front (told by its virtual collision): the hero bumps over it
	void FrontOBJCollisionProcess(float y)
	{
		if (BumpDelay > 0)
			return;
		BumpDelay = 0.5f;
		Offset.y = Mathf.Max(Offset.y, y - PMD.pathPlane.planeCenter.y + 80f);
		Speed.z *= 0.5f;
		Hit(new ColInfo(8, transform.position, null));
	}

	// no energy (type 0) or no time left (type 1): the continue screen
	public void Die(int type)
	{
		GameController.Heros_Energy = 0;
		GameController.InsertNewExplo(transform.position, 3, 2);
		ContinueScript.StartContinue(type);
	}

	// the continue screen's answer: paid, the level goes on; else the game ends
	void Continued()
	{
		if (ContinueScript.UneFois == 1)
		{
			GameController.Heros_Energy = GameController.Heros_Energy_nb;
			GameController.Heros_Shield = GameController.Heros_Shield_nb;
			if (GameController.Heros_TimeLeft <= 0)
				GameController.Heros_TimeLeft = GameController.Heros_TimeLeftRom;
			Invulnerable = 3;
		}
		else
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1;
			GameController.PlayMusic(GameController.MUSIC.MUSIC_gameover, false);
		}
		ContinueScript.UneFois = 0;
	}

	public int PlasmaGunInUse()
	{
		return (int)Mathf.Ceil(PlasmaGun);
	}

	// the way to go, when the ground enemies are down
	public void DrawFleche()
	{
		GameController.SpriteOverlay.SetRenderingParametersIndex(6);
		GameController.SpriteOverlay.Insert2DSprite(new Vector3(640f, 300f, 0f), Vector3.one, Color.white, -90f, 100);
	}

	// the chopper takes the hero: on the bike after a short jump
	public void choisi_etat_ride_bike()
	{
		Etat = StateRobot.ETAT_ROBOT_RIDE_BIKE;
		BikeDelay = 0.5f;
	}
}
