using UnityEngine;

// A standing object of a level. Woken by the level script at its progression (or its ground zone), it takes a virtual
// collision of its size so that the hero bumps into it, and switches off once the hero (the camera) has passed it.
// One whose prefab gives it energy can be shot: each hit takes its force, the last blows it up (explosion of type
// Explo, its debris, Score points).
public class BuildingScript : MonoBehaviour
{
	public int EnergyMax;
	public int Score;
	public int Explo = 1;
	protected int Energy;
	protected int Debris;
	GameObject VirtualCollision;

	/// <summary>
	/// Energy is reset here so a reused building can be shot again.
	/// </summary>
	public void Init(int index, int debris)
	{
		Debris = debris;
		Energy = EnergyMax;
		// When the pool gives null, the building gets no collision and cannot be bumped.
		VirtualCollision = GameController.GetVirtualCollisionFromPool();
		if (VirtualCollision != null)
		{
			Bounds b = collider.bounds;
			VirtualCollision.transform.position = b.center;
			VirtualCollision.transform.localScale = b.size;
			VirtualCollision.SetActiveRecursively(true);
		}
	}

	protected virtual void Update()
	{
		// Switches off once it is more than 500 units behind the camera.
		if (GameController.TheCamera.transform.InverseTransformPoint(transform.position).z < -500)
			SwitchOff();
	}

	public void Hit(ColInfo info)
	{
		// Hits after destruction are ignored, so explosion and score happen only once. With
		// EnergyMax 0 a building can never be blown up.
		if (Energy <= 0)
			return;
		Energy -= info.force;
		if (Energy > 0)
			return;
		Vector3 pos = transform.position;
		GameController.InsertNewExplo(pos, Explo, 1);
		GameController.TheDMG.ThrowDebris(Debris, pos);
		GameController.PlayExtra3D(pos, GameController.GCO.SOUND_explo, 1, 0.5f + Random.value * 0.5f);
		GameController.Add_Score_Compensed(Score);
		SwitchOff();
	}

	protected virtual void SwitchOff()
	{
		if (VirtualCollision != null)
			VirtualCollision.SetActiveRecursively(false);
		// Nulled so a second SwitchOff cannot deactivate a collision the pool has since handed to
		// another building.
		VirtualCollision = null;
		gameObject.SetActiveRecursively(false);
	}
}
