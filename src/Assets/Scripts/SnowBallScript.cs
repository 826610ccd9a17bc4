using UnityEngine;

// A pooled snowball rolling down the path at the hero from a little ahead of it: it hurts the hero if it reaches it,
// breaks when shot, and melts away after a few seconds.
public class SnowBallScript : MonoBehaviour
{
	float Cpt;

	public void Init()
	{
		MovementPathData pmd = new MovementPathData();
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref pmd, (GameController.Heros_Progression + 60) / 1000f, 0);
		transform.rotation = pmd.pathPlane.localToWorldRotation;
		transform.position = pmd.pathPlane.planeCenter + transform.right * (Random.Range(-0.5f, 0.5f) * pmd.pathPlane.radiusX);
		Cpt = 0;
	}

	void Update()
	{
		float dt = GameController.DeltaTimeFloat;
		Cpt += dt;
		Vector3 pos = transform.position - transform.forward * (1200 * dt);
		pos.y = GameController.TheTerrainScript.GetBaseY(ref pos) + 60;
		transform.position = pos;
		if ((GameController.TheHeros.transform.position - pos).magnitude < 120)
		{
			GameController.TheHeros.SendMessage("Hit", new ColInfo(20, pos, gameObject, false), SendMessageOptions.DontRequireReceiver);
			Hit(new ColInfo(0, pos, null));
		}
		else if (Cpt > 6)
			gameObject.SetActiveRecursively(false);
	}

	void Hit(ColInfo info)
	{
		GameController.InsertNewExplo(transform.position, 0, 1);
		gameObject.SetActiveRecursively(false);
	}
}
