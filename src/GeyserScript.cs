using UnityEngine;

// A lava geyser of level 4: a vent the hero bumps into like a building, that blows a column of fire and smoke every
// Delay seconds for Duration seconds. The hero inside the column (Radius around the vent, up to Height) is hit for
// Force, once a blow.
public class GeyserScript : BuildingScript
{
	public float Delay = 4;
	public float Duration = 1.5f;
	public float Radius = 200;
	public float Height = 1500;
	public int Force = 10;
	float Cpt;
	bool Touched;

	protected override void Update()
	{
		base.Update();
		if (!gameObject.active)
			return;
		Cpt += GameController.DeltaTimeFloat;
		if (Cpt < Delay)
			return;
		if (Cpt > Delay + Duration)
		{
			Cpt = 0;
			Touched = false;
			return;
		}
		Vector3 pos = transform.position;
		if ((GameController.VblCounter_Display & 1) == 0)
			GameController.myStructManager.insert_smoke(pos + Vector3.up * (Random.value * Height), 2, Vector3.up * 600, 0, 0);
		Vector3 d = GameController.TheHeros.transform.position - pos;
		if (!Touched && d.y > 0 && d.y < Height && new Vector2(d.x, d.z).magnitude < Radius)
		{
			Touched = true;
			GameController.TheHeros.SendMessage("Hit", new ColInfo(Force, GameController.TheHeros.transform.position, gameObject, false), SendMessageOptions.DontRequireReceiver);
		}
	}
}
