using UnityEngine;

// A pooled star gate standing across the path at a percentage (0..1) of it, as wide as the path there: it turns and
// glows until the hero has passed it.
public class StargateScript : MonoBehaviour
{
	int Rom;
	float Radius;

	public void Init(float percentage)
	{
		MovementPathData pmd = new MovementPathData();
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref pmd, percentage, 0);
		transform.position = pmd.pathPlane.planeCenter;
		transform.rotation = pmd.pathPlane.localToWorldRotation;
		Radius = pmd.pathPlane.radiusY;
		transform.localScale = Vector3.one * Radius;
		Rom = (int)(percentage * 1000);
	}

	void Update()
	{
		if (GameController.Heros_Progression > Rom + 10)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		transform.RotateAround(transform.forward, GameController.DeltaTimeFloat);
		GameController.SpriteEffect.SetRenderingParametersIndex(1);
		GameController.SpriteEffect.Insert3DSprite(transform.position, Vector3.one * (Radius / 68), new Color(0.5f, 0.8f, 1, 0.5f), transform.eulerAngles.z, 0);
	}
}
