using UnityEngine;

// A lantern of level 4's caves: a building whose light flickers with the level's lantern intensity.
public class CaveLightScript : BuildingScript
{
	protected override void Update()
	{
		base.Update();
		light.intensity = GameController.LocalLanterneIntensity;
	}
}
