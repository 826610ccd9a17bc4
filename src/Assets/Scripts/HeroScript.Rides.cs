using UnityEngine;

// The rides of levels 4 and 5, begun and ended by the level's script (GameScript.Level4, Level5). On a defense
// turret (OnTourelle) the hero jumps up on it and stays there, the stick turning his aim, until the level lets him
// go. On the machine the level keeps at GameController.IndexBuggy (SkatePrefab) he runs low over the ground: as a
// buggy (OnBuggy) the stick's up speeds it, down backs it (WrongWay_Cpt: the seconds it goes back, for the HUD);
// on the skate blocks (OnSkate) the blocks carry it faster.
public partial class HeroScript
{
	GameObject RideObject;
	Vector3 RideTop;		// where the hero stands on the turret
	float RideBlend;		// 0 on his way .. 1 up on the turret
	Vector3 RideOffset;		// the turret's line in the way
	Vector2 Aim;			// the turret's turn from the way: yaw, pitch

	// the hero goes over to the turret's line in the way, so that the enemies come at him there
	public void MountTourelle(GameObject turret)
	{
		RideTop = turret.transform.position;
		if (turret.collider != null)
			RideTop.y = turret.collider.bounds.max.y;
		RideTop.y += 60f;
		RideOffset = new Vector3((Quaternion.Inverse(PMD.pathPlane.localToWorldRotation) * (turret.transform.position - PMD.pathPlane.planeCenter)).x, 0, 0);
		Aim = Vector2.zero;
		OnTourelle = true;
	}

	public void MountMachine(bool skate)
	{
		RideObject = GameController.DynamicObject[GameController.IndexBuggy];
		RideObject.SetActiveRecursively(true);
		OnSkate = skate;
		OnBuggy = skate == false;
	}

	public void LeaveRide()
	{
		if (OnBuggy || OnSkate)
			RideObject.SetActiveRecursively(false);
		OnTourelle = OnBuggy = OnSkate = false;
		GameController.WrongWay_Cpt = 0;
	}

	// the speed wanted: none on the turret; on the machine, the stick's up and down
	float RideSpeed(float speed)
	{
		if (OnTourelle)
			return 0;
		if (OnBuggy || OnSkate)
		{
			float y = TheJoyScript.AnalogDir.y;
			speed *= y < -0.5f ? -0.4f : (OnSkate ? 1.5f : 1f) + 0.4f * y;
		}
		return speed;
	}

	// the stick aims the turret; on the machine, going back is counted
	Vector3 RideSteer(Vector3 dir, float dt)
	{
		RideBlend = Mathf.MoveTowards(RideBlend, OnTourelle ? 1 : 0, dt * 2);
		if (OnTourelle)
		{
			Offset = Vector3.MoveTowards(Offset, RideOffset, 700f * dt);
			Aim.x = Mathf.Clamp(Aim.x + dir.x * 90f * dt, -70f, 70f);
			Aim.y = Mathf.Clamp(Aim.y + dir.y * 60f * dt, -10f, 45f);
			return Vector3.zero;
		}
		if (OnBuggy || OnSkate)
			GameController.WrongWay_Cpt = Speed.z < 0 ? GameController.WrongWay_Cpt + dt : 0;
		return dir;
	}

	// a jump up on the turret, and there aiming; the machine under the hero's feet lifts him
	void PlaceRide(ref Vector3 pos)
	{
		if (RideBlend > 0)
			pos = Vector3.Lerp(pos, RideTop, RideBlend) + new Vector3(0, Mathf.Sin(RideBlend * Mathf.PI) * 300f, 0);
		if (OnTourelle)
			CurrentOrientation = CurrentOrientation * Quaternion.Euler(-Aim.y, Aim.x, 0);
		if (OnBuggy || OnSkate)
		{
			pos.y += 30f;
			RideObject.transform.position = pos - CurrentOrientation * new Vector3(0, 25f, 0);
			RideObject.transform.rotation = CurrentOrientation;
		}
	}
}
