using UnityEngine;

// The gate on the ground where a ground zone begins: it stands on the ground across the path while a zone is on.
public class GroundGateScript : MonoBehaviour
{
	MovementPathData PMD;

	void Update()
	{
		if (GameController.MustBeOnGround == false)
			return;
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref PMD, GameController.GroundZoneStart / 1000f, 0);
		Vector3 pos = PMD.pathPlane.planeCenter;
		pos.y = GameController.TheTerrainScript.GetBaseY(ref pos);
		transform.position = pos;
		transform.rotation = PMD.pathPlane.localToWorldRotation;
	}
}
