using UnityEngine;

// A light pole of level 5: a building whose lamp blinks with the level's lights while they flicker.
public class L5LightPoleScript : BuildingScript
{
	protected override void Update()
	{
		base.Update();
		light.enabled = !GameController.ModeClignoteLight || GameController.StatusClignoteLight;
	}
}
