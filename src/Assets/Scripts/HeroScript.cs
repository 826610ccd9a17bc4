using UnityEngine;

public class HeroScript : MonoBehaviour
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

	public void local_init_debut_level(int level)
	{
	}

	public int PlasmaGunInUse()
	{
		return 0;
	}

	public void DrawFleche()
	{
	}

	public void choisi_etat_ride_bike()
	{
	}
}
