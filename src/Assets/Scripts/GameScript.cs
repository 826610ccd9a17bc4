using UnityEngine;

// The levels' per-frame scripts (GameScript.LevelN, one partial file each). This file holds what every level uses
// (PlayLevel): the waves of enemies taken from the pool and flown around the hero's way, or walked on the ground
// zones, their shots and the hero's, the bonuses they drop, the ground zones, the boss at the end of the path,
// the end of the level and of the clock; and level 1's tables.
public static partial class GameScript
{
	public static int groundMAXtoCome;		// ground enemies of the current ground zone still to come

	// per DynamicObject index: the shots and bonuses in flight
	public static Vector3[] ShotSpeed = new Vector3[2000];
	public static float[] ShotLife = new float[2000];
	public static int[] ShotTarget = new int[2000];

	// per PoolEnemy index; EnemyD: ahead of the hero along the path (ground enemies: from the path's start)
	static int[] EnemyLife = new int[64];
	static int[] EnemyPattern = new int[64];
	static float[] EnemyTime = new float[64];
	static float[] EnemyD = new float[64];
	static Vector3[] EnemyOff = new Vector3[64];
	static float[] EnemyFire = new float[64];

	static short[] PendingType = new short[64];
	static int[] PendingPattern = new int[64];
	static int NbPending;
	static float SpawnDelay;
	static int LevelStep, IndexWave, IndexZone, ZoneChopper, BossIndex, Kills;
	static float EndDelay;
	static MovementPathData PMD;
	static GameObject[] Target = new GameObject[2064];
	static int[] TargetEnemy = new int[2064];
	static int NbTarget;

	// life of each enemy type (score: ten times it)
	static int[] TypeLife = { 20, 20, 20, 80, 30, 20, 30, 30, 30, 60, 30, 30, 600, 20, 30, 20, 60, 600, 80, 40, 200, 30, 60, 60, 60, 60, 600, 40 };

	// level 1: waves in the sky (progression 0..1000, type, how many, pattern 0 attack run / 1 hover and strafe);
	// ground zones (start, end, checkpoint, number, chopper progression or -1, then three ground types and counts)
	static int[] Level1Waves = { 30, 5, 4, 0, 90, 4, 3, 1, 150, 14, 3, 1, 210, 5, 5, 0, 400, 3, 2, 1, 450, 5, 4, 0, 520, 14, 3, 1,
		780, 14, 4, 1, 830, 4, 4, 0, 870, 3, 2, 1, 910, 5, 4, 0 };
	static int[] Level1Zones = { 260, 360, 330, 1, -1, 7, 2, 15, 2, 8, 1, 580, 760, 740, 2, 630, 6, 2, 11, 2, 16, 1 };

	public static void ResetIndex()
	{
		groundMAXtoCome = NbPending = LevelStep = IndexWave = IndexZone = Kills = 0;
		ZoneChopper = BossIndex = -1;
		SpawnDelay = EndDelay = 0;
	}

	public static void Level1()
	{
		level1script.WakeUpStaticLevel();
		PlayLevel(Level1Waves, Level1Zones, 17, 1200, GameController.MUSIC.MUSIC_level1);
	}

	static void PlayLevel(int[] waves, int[] zones, short boss, int bossLife, GameController.MUSIC music)
	{
		float dt = GameController.DeltaTimeFloat;
		int prog = GameController.Heros_Progression;
		if (LevelStep == 0)
		{
			LevelStep = 1;
			GameController.Heros_Draw_Overlay = true;
			GameController.Heros_Time_Is_On = true;
			GameController.PlayMusic(music, false);
			GameController.PlayComment(GameController.GCO.SOUND_getready);
		}
		if (IndexZone < zones.Length && prog >= zones[IndexZone])
		{
			GameController.SetGroundZone(zones[IndexZone], zones[IndexZone + 1], zones[IndexZone + 2], zones[IndexZone + 3]);
			ZoneChopper = zones[IndexZone + 4];
			if (ZoneChopper >= 0)
			{
				GameObject chopper = GameController.DynamicObject[GameController.IndexChopper];
				chopper.SetActiveRecursively(true);
				chopper.SendMessage("Init", ZoneChopper, SendMessageOptions.DontRequireReceiver);
			}
			for (int k = 5; k < 11; k += 2)
				Queue((short)zones[IndexZone + k], zones[IndexZone + k + 1], 2);
			IndexZone += 11;
		}
		if (GameController.MustBeOnGround && prog >= GameController.GroundZoneEnd)
		{
			GameController.MustBeOnGround = false;
			if (ZoneChopper >= 0)
				GameController.DynamicObject[GameController.IndexChopper].SendMessage("FreeBike", null, SendMessageOptions.DontRequireReceiver);
			ZoneChopper = -1;
		}
		while (IndexWave < waves.Length && prog >= waves[IndexWave])
		{
			Queue((short)waves[IndexWave + 1], waves[IndexWave + 2], waves[IndexWave + 3]);
			IndexWave += 4;
		}
		SpawnDelay -= dt;
		if (NbPending > 0 && SpawnDelay <= 0)
			Spawn();
		if (BossIndex < 0 && boss >= 0 && prog >= 950)
		{
			GameObject b = GameController.GetEnemyFromPool(boss);
			if (b != null)
			{
				BossIndex = PoolIndex(b);
				StartEnemy(BossIndex, 3);
				EnemyLife[BossIndex] = GameController.BossEnergieMax = GameController.BossEnergieCurrent = bossLife;
				GameController.BossSpr = 330;
				GameController.PlayMusic(GameController.MUSIC.MUSIC_boss, false);
				GameController.PlayComment(GameController.GCO.SOUND_watch_out);
			}
		}
		BuildTargets();
		MoveEnemies(dt);
		int weapon = (10 + 5 * GameController.Heros_Skin_Weapon) * (GameController.TheHeroScript.PlasmaGunInUse() > 0 ? 2 : 1);
		MoveShots(GameController.IndexGreenBullet, 32, dt, weapon, true, 0);
		MoveShots(GameController.IndexMissile, 16, dt, 60, true, 4);
		MoveShots(GameController.IndexRedBullet, 32, dt, 8, false, 0);
		MoveShots(GameController.IndexMissileEnnemy, 16, dt, 20, false, 1.5f);
		if (boss >= 0 && GameController.IndexBoss1Missile != GameController.IndexMissileEnnemy)	// the boss's own missiles, where its level pools them
			MoveShots(GameController.IndexBoss1Missile, 4, dt, 30, false, 1.5f);
		MoveBonus(GameController.IndexBonusGOLD, 64, dt, 0);
		MoveBonus(GameController.IndexBonusLIFE, 64, dt, 1);
		MoveBonus(GameController.IndexBonusSHIELD, 64, dt, 2);
		MoveBonus(GameController.IndexBonusLOCK, 64, dt, 3);
		MoveBonus(GameController.IndexBonusPlasmaGun, 1, dt, 4);
		if (LevelStep == 2)
		{
			EndDelay -= dt;
			if (EndDelay <= 0 && GameController.WantExit == false)
			{
				GameController.WantExit = true;
				GameController.SpeedFade = 1;
			}
		}
		if (GameController.Heros_Time_Is_On && GameController.Heros_TimeLeft <= 0 && GameController.Heros_Energy > 0)
			GameController.TheHeroScript.Die(1);
	}

	static void Queue(short type, int count, int pattern)
	{
		for (; count > 0 && NbPending < 64; count--)
		{
			PendingType[NbPending] = type;
			PendingPattern[NbPending++] = pattern;
			if (pattern == 2)
				groundMAXtoCome++;
			else
				GameController.Maximum_Nb_Enemy++;
		}
	}

	// the first enemy waiting comes out of the pool, the next one a little later
	static void Spawn()
	{
		SpawnDelay = 0.4f;
		GameObject e = GameController.GetEnemyFromPool(PendingType[0]);
		if (e == null)
			return;
		int pattern = PendingPattern[0];
		NbPending--;
		for (int k = 0; k < NbPending; k++)
		{
			PendingType[k] = PendingType[k + 1];
			PendingPattern[k] = PendingPattern[k + 1];
		}
		if (pattern == 2)
			groundMAXtoCome--;
		else
			GameController.Maximum_Nb_Enemy--;
		StartEnemy(PoolIndex(e), pattern);
	}

	static void StartEnemy(int i, int pattern)
	{
		HeroScript h = GameController.TheHeroScript;
		float heroD = h.Percent_Progression * GameController.pathManager.PathLength;
		EnemyLife[i] = TypeLife[GameController.PoolEnemyType[i]];
		EnemyPattern[i] = pattern;
		EnemyTime[i] = 0;
		EnemyFire[i] = Random.Range(1f, 3f);
		EnemyD[i] = 4000;
		PathPoint(heroD + 4000, Vector3.zero);
		EnemyOff[i] = new Vector3(Random.Range(-0.6f, 0.6f) * PMD.pathPlane.radiusX, Random.Range(-0.5f, 0.6f) * PMD.pathPlane.radiusY, 0);
		if (pattern == 2)
		{
			EnemyD[i] = GameController.GroundZoneCheckPoint * GameController.pathManager.PathLength / 1000f + Random.Range(1200f, 2500f);
			EnemyOff[i].y = 0;
			GameController.Global_Nb_Enenmy_Ground++;
		}
		else
			GameController.Global_Nb_Enemy++;
		GameController.Heros_stat_nmi_total++;
		GameController.PoolEnemy[i].SetActiveRecursively(true);
	}

	static void RemoveEnemy(int i)
	{
		GameController.PoolEnemy[i].SetActiveRecursively(false);
		EnemyLife[i] = 0;
		if (EnemyPattern[i] == 2)
			GameController.Global_Nb_Enenmy_Ground--;
		else
			GameController.Global_Nb_Enemy--;
	}

	// a point of the path at distance dist from its start, at off in its plane (past the end: straight on)
	public static Vector3 PathPoint(float dist, Vector3 off)
	{
		float length = GameController.pathManager.PathLength;
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref PMD, dist / length, PMD.indexToLeftPathPlane);
		return PMD.pathPlane.planeCenter + PMD.pathPlane.localToWorldRotation * (off + new Vector3(0, 0, Mathf.Max(dist - length, 0)));
	}

	static void MoveEnemies(float dt)
	{
		HeroScript h = GameController.TheHeroScript;
		Vector3 hero = GameController.TheHeros.transform.position;
		float heroD = h.Percent_Progression * GameController.pathManager.PathLength;
		for (int i = 0; i < 64; i++)
		{
			GameObject e = GameController.PoolEnemy[i];
			if (e == null || e.active == false)
				continue;
			float t = EnemyTime[i] += dt;
			float d = heroD + EnemyD[i];
			Vector3 off = EnemyOff[i];
			bool gone = false;
			switch (EnemyPattern[i])
			{
				case 0:		// attack run: from far ahead onto the hero's line, then past him
					EnemyD[i] -= 700 * dt;
					off = Vector3.Lerp(off, h.Offset, Mathf.Clamp01(1.5f * (1 - EnemyD[i] / 4000)));
					gone = EnemyD[i] < -400;
					break;
				case 1:		// hovers ahead across the hero's line, then leaves
					EnemyD[i] = t < 10 ? Mathf.Lerp(EnemyD[i], 1400, Mathf.Clamp01(dt)) : EnemyD[i] + 1500 * dt;
					off = h.Offset + new Vector3(Mathf.Sin(t * 1.3f + off.x) * 300, Mathf.Sin(t * 0.9f + off.y) * 80, 0);
					gone = EnemyD[i] > 6000;
					break;
				case 2:		// on the ground: walks to the hero's line and stops in front of him
					d = EnemyD[i];
					if (d - heroD > 700)
						EnemyD[i] -= 150 * dt;
					off = EnemyOff[i] = Vector3.MoveTowards(off, new Vector3(h.Offset.x, 0, 0), 100 * dt);
					gone = d < heroD - 400;
					break;
				case 3:		// the boss, ahead, strafing
					EnemyD[i] = Mathf.Lerp(EnemyD[i], 1600, Mathf.Clamp01(dt));
					off = new Vector3(h.Offset.x + Mathf.Sin(t * 0.6f) * 300, Mathf.Sin(t * 1.1f) * 100 + 100, 0);
					break;
			}
			if (gone)
			{
				RemoveEnemy(i);
				continue;
			}
			Vector3 pos = PathPoint(d, off);
			if (EnemyPattern[i] == 2 && GameController.TheTerrainScript != null)
				pos.y = GameController.TheTerrainScript.GetBaseY(ref pos) + 50;
			e.transform.position = pos;
			e.transform.rotation = Quaternion.LookRotation(hero - pos);
			EnemyFire[i] -= dt;
			if (EnemyFire[i] <= 0 && d > heroD + 300 && (hero - pos).magnitude < 4500 && GameController.Heros_Energy > 0)
				EnemyShoot(i, pos, hero, h);
		}
	}

	// red bullets at where the hero will be; the big ships fire missiles, the boss bursts and missiles
	static void EnemyShoot(int i, Vector3 pos, Vector3 hero, HeroScript h)
	{
		bool boss = EnemyPattern[i] == 3;
		EnemyFire[i] = boss ? 2f : Random.Range(2f, 4f);
		GameObject m = null;
		if (boss && (int)(EnemyTime[i] / 2f) % 4 == 3)
			m = GameController.GetMissileBoss1FromPool();
		else if (GameController.PoolEnemyType[i] == 3)
			m = GameController.GetMissileEnemyFromPool();
		if (m != null)
		{
			Shoot(m, pos, (hero - pos).normalized * 900, 6, -1);
			GameController.WarningMissile = 90;
			GameController.PlayExtra3D(pos, GameController.GCO.SOUND_rlaunch, 0.6f, 1);
			return;
		}
		Vector3 lead = hero + h.CurrentOrientation * new Vector3(0, 0, h.Speed.z * (hero - pos).magnitude / 1500);
		for (int k = 0; k < (boss ? 3 : 1); k++)
		{
			GameObject b = GameController.GetRedBulletFromPool();
			if (b == null)
				break;
			Shoot(b, pos, (lead + Random.insideUnitSphere * 60 * k - pos).normalized * 1500, 4, -1);
		}
		GameController.PlayExtra3D(pos, GameController.GCO.SOUND_bullet_enemy, 0.4f, 1);
	}

	// a shot from the pools starts at pos (target: the PoolEnemy index a homing missile follows, or -1)
	public static void Shoot(GameObject s, Vector3 pos, Vector3 speed, float life, int target)
	{
		int k = DynamicIndex(s);
		s.transform.position = pos;
		s.transform.rotation = Quaternion.LookRotation(speed);
		ShotSpeed[k] = speed;
		ShotLife[k] = life;
		ShotTarget[k] = target;
		s.SetActiveRecursively(true);
	}

	static int DynamicIndex(GameObject o)
	{
		int k = 0;
		while (GameController.DynamicObject[k] != o)
			k++;
		return k;
	}

	static int PoolIndex(GameObject o)
	{
		int k = 0;
		while (GameController.PoolEnemy[k] != o)
			k++;
		return k;
	}

	// the enemy of the pool nearest to from within the cone (cosine) around dir, -1 if none
	public static int NearestEnemy(Vector3 from, Vector3 dir, float cone)
	{
		int best = -1;
		float bestDist = 5000;
		for (int i = 0; i < 64; i++)
		{
			GameObject e = GameController.PoolEnemy[i];
			if (e == null || e.active == false || EnemyLife[i] <= 0)
				continue;
			Vector3 v = e.transform.position - from;
			float dist = v.magnitude;
			if (dist < bestDist && Vector3.Dot(v, dir) > cone * dist)
			{
				best = i;
				bestDist = dist;
			}
		}
		return best;
	}

	// what the hero's shots can hit this frame: active enemies and level objects with an enabled collider
	static void BuildTargets()
	{
		NbTarget = 0;
		for (int i = 0; i < 64; i++)
			AddTarget(GameController.PoolEnemy[i], i);
		for (int i = 0; i < GameController.NbDynamicObject; i++)
			AddTarget(GameController.DynamicObject[i], -1);
	}

	static void AddTarget(GameObject o, int enemy)
	{
		if (o == null || o.active == false || o.collider == null || o.collider.enabled == false)
			return;
		Target[NbTarget] = o;
		TargetEnemy[NbTarget++] = enemy;
	}

	static void MoveShots(int start, int nb, float dt, int force, bool heroShot, float homing)
	{
		Vector3 hero = GameController.TheHeros.transform.position;
		for (int i = start; i < start + nb; i++)
		{
			GameObject s = GameController.DynamicObject[i];
			if (s.active == false)
				continue;
			Vector3 a = s.transform.position;
			if (homing > 0)
			{
				Vector3 goal = hero;
				if (heroShot)
				{
					int t = ShotTarget[i];
					goal = t >= 0 && GameController.PoolEnemy[t].active ? GameController.PoolEnemy[t].transform.position : a + ShotSpeed[i];
				}
				ShotSpeed[i] = Vector3.Lerp(ShotSpeed[i], (goal - a).normalized * ShotSpeed[i].magnitude, Mathf.Clamp01(homing * dt));
			}
			Vector3 b = a + ShotSpeed[i] * dt;
			s.transform.position = b;
			s.transform.rotation = Quaternion.LookRotation(ShotSpeed[i]);
			ShotLife[i] -= dt;
			bool hit;
			if (heroShot)
				hit = HitTargets(a, b, force, s, homing > 0);
			else
			{
				hit = LevelStep != 2 && SegmentDistance(a, b, hero) < 45;		// the level won, the hero is out of reach
				if (hit)
					GameController.TheHeroScript.Hit(new ColInfo(force, b, s, homing > 0));
			}
			if (hit || ShotLife[i] <= 0)
			{
				s.SetActiveRecursively(false);
				if (heroShot == false)
				{
					GameController.Heros_stat_dodge_total++;
					if (hit == false)
						GameController.Heros_stat_dodge_ok++;
				}
			}
		}
	}

	static float SegmentDistance(Vector3 a, Vector3 b, Vector3 p)
	{
		Vector3 ab = b - a;
		float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / Mathf.Max(ab.sqrMagnitude, 0.001f));
		return (a + ab * t - p).magnitude;
	}

	// a hero's shot from a to b this frame: the first target whose collider it goes through takes the hit
	static bool HitTargets(Vector3 a, Vector3 b, int force, GameObject shot, bool missile)
	{
		int n = 1 + (int)((b - a).magnitude / 20);
		for (int k = 0; k < NbTarget; k++)
		{
			GameObject o = Target[k];
			if (o.active == false)
				continue;
			Bounds box = o.collider.bounds;
			if (SegmentDistance(a, b, box.center) > box.extents.magnitude)
				continue;
			for (int j = 0; j <= n; j++)
			{
				Vector3 p = Vector3.Lerp(a, b, (float)j / n);
				if (box.Contains(p) == false)
					continue;
				ColInfo info = new ColInfo(force, p, shot, missile);
				if (missile == false)
					GameController.Heros_stat_shoot_hit++;
				GameController.Add_Score_Compensed(10);
				if (TargetEnemy[k] >= 0)
					EnemyHit(TargetEnemy[k], info);
				else
					o.SendMessage("Hit", info, SendMessageOptions.DontRequireReceiver);
				return true;
			}
		}
		return false;
	}

	// a hit on an enemy of the pool; down, it explodes, scores and drops its bonus; the boss down ends the level
	public static void EnemyHit(int i, ColInfo info)
	{
		if (EnemyLife[i] <= 0 || GameController.Heros_Energy <= 0)		// a fallen hero's shots still in flight count no more
			return;
		bool boss = EnemyPattern[i] == 3;
		EnemyLife[i] -= info.force;
		if (boss)
		{
			GameController.BossEnergieCurrent = Mathf.Max(0, EnemyLife[i]);
			GameController.BossEnergieDisplayImpact = 8;
		}
		if (EnemyLife[i] > 0)
			return;
		Vector3 pos = GameController.PoolEnemy[i].transform.position;
		GameController.InsertNewExplo(pos, boss ? 3 : Random.Range(0, 3), 1);
		GameController.PlayExtra3D(pos, GameController.GCO.SOUND_explo, 0.7f, 0.8f + Random.value * 0.4f);
		GameController.TheCameraScript.SetCameraChoc3D(pos, boss ? 4 : 1, 1);
		GameController.Heros_stat_nmi_destroyed++;
		GameController.Add_Score_Compensed(TypeLife[GameController.PoolEnemyType[i]] * 10);
		GameController.record_hit_bonus();
		Drop(pos);
		RemoveEnemy(i);
		if (boss)
		{
			LevelStep = 2;
			EndDelay = 3;
			GameController.Heros_Time_Is_On = false;
			GameController.PlayComment(GameController.GCO.SOUND_mission_complete);
			GameController.PlayMusic(GameController.MUSIC.MUSIC_victory, false);
		}
	}

	// gold for every enemy down, life, shield or lock every sixth, a plasma gun every twentieth
	static void Drop(Vector3 pos)
	{
		Kills++;
		DropBonus(GameController.GetBonusGOLDFromPool(), pos);
		if (Kills % 6 == 0)
		{
			int kind = Kills / 6 % 3;
			DropBonus(kind == 0 ? GameController.GetBonusLIFEFromPool() : kind == 1 ? GameController.GetBonusSHIELDFromPool() : GameController.GetBonusLOCKFromPool(), pos);
		}
		if (Kills % 20 == 0)
			DropBonus(GameController.FromDynamic(GameController.IndexBonusPlasmaGun, 1), pos);
	}

	static void DropBonus(GameObject b, Vector3 pos)
	{
		if (b == null)
			return;
		Shoot(b, pos, Vector3.forward, 6, -1);
		GameController.Heros_stat_bonus_total++;
	}

	// bonuses float, then fly to the hero, who takes them
	static void MoveBonus(int start, int nb, float dt, int kind)
	{
		Vector3 hero = GameController.TheHeros.transform.position;
		for (int i = start; i < start + nb; i++)
		{
			GameObject b = GameController.DynamicObject[i];
			if (b.active == false)
				continue;
			ShotLife[i] -= dt;
			Vector3 pos = b.transform.position;
			if (ShotLife[i] < 5.5f && GameController.Heros_Energy > 0)
				pos = Vector3.MoveTowards(pos, hero, 2000 * dt);
			b.transform.position = pos;
			b.transform.rotation = Quaternion.Euler(0, ShotLife[i] * 180, 0);
			if ((pos - hero).magnitude < 60)
			{
				GameController.Heros_stat_bonus_collected++;
				switch (kind)
				{
					case 0: GameController.Heros_Gold += 10; break;
					case 1: GameController.Heros_Energy = Mathf.Min(GameController.Heros_Energy + 40, GameController.Heros_Energy_nb); break;
					case 2: GameController.Heros_Shield = Mathf.Min(GameController.Heros_Shield + 40, GameController.Heros_Shield_nb); break;
					case 3: GameController.Heros_Lock = Mathf.Min(GameController.Heros_Lock + 40, GameController.Heros_Lock_nb); break;
					case 4: GameController.TheHeroScript.PlasmaGun = 100; break;
				}
				GameController.PlayBonus(kind == 0 ? GameController.GCO.SOUND_coin : GameController.GCO.SOUND_get_bonus, 0.5f, 1);
				b.SetActiveRecursively(false);
			}
			else if (ShotLife[i] <= 0)
				b.SetActiveRecursively(false);
		}
	}
}
