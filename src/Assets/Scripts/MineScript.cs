using UnityEngine;

// A pooled mine floating in the path at a progression (0..1000): armed after `active` seconds, it blows up when the
// hero comes close (hurting it) or when shot (debris, score), and goes when the hero has passed it.
public class MineScript : MonoBehaviour
{
	int Rom;
	int Debris;
	float Active;

	public void Init(int progression, int debris, float active)
	{
		MovementPathData pmd = new MovementPathData();
		GameController.pathManager.CalculatePathPlaneAtPathPercentage(ref pmd, progression / 1000f, 0);
		transform.position = pmd.pathPlane.planeCenter + pmd.pathPlane.localToWorldRotation * new Vector3(Random.Range(-0.6f, 0.6f) * pmd.pathPlane.radiusX, Random.Range(-0.6f, 0.6f) * pmd.pathPlane.radiusY, 0);
		Rom = progression;
		Debris = debris;
		Active = active;
	}

	void Update()
	{
		Active -= GameController.DeltaTimeFloat;
		if (GameController.Heros_Progression > Rom + 20)
			gameObject.SetActiveRecursively(false);
		else if (Active <= 0 && (GameController.TheHeros.transform.position - transform.position).magnitude < 150)
		{
			GameController.TheHeros.SendMessage("Hit", new ColInfo(20, transform.position, gameObject, false), SendMessageOptions.DontRequireReceiver);
			Explode();
		}
	}

	void Hit(ColInfo info)
	{
		GameController.Add_Score_Compensed(100);
		Explode();
	}

	void Explode()
	{
		GameController.InsertNewExplo(transform.position, 1, 1);
		GameController.TheDMG.ThrowDebris(Debris, transform.position);
		gameObject.SetActiveRecursively(false);
	}
}
