using UnityEngine;

// A pooled lightning strike: a bolt falls on the ground ahead of the hero, the sky flashes; a real one (not fake)
// hurts the hero once if the hero comes within its reach while it lasts (half a second).
public class RayStrickScript : MonoBehaviour
{
	float Cpt;
	bool Fake;

	public void Init(bool fake)
	{
		Fake = fake;
		Cpt = 0;
		Vector3 pos = GameController.TheHeros.transform.TransformPoint(new Vector3(Random.Range(-600f, 600f), 0, Random.Range(300f, 1500f)));
		pos.y = GameController.TheTerrainScript.GetBaseY(ref pos);
		transform.position = pos;
		GameController.SkySphereAjoutColor = new Color(2, 2, 2, 1);
		GameController.PlayExtra3D(pos, GameController.GCO.SOUND_electro, 1, 1);
	}

	void Update()
	{
		Cpt += GameController.DeltaTimeFloat;
		if (Cpt >= 0.5f)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		Vector3 pos = transform.position;
		if (!Fake && (GameController.TheHeros.transform.position - pos).magnitude < 300)
		{
			Fake = true;
			GameController.TheHeros.SendMessage("Hit", new ColInfo(20, pos, gameObject, false), SendMessageOptions.DontRequireReceiver);
		}
		GameController.SpriteEffect.SetRenderingParametersIndex(1);
		for (int i = 0; i < 8; i++)
			GameController.SpriteEffect.Insert3DSprite(pos + new Vector3(Random.Range(-40f, 40f), i * 250, 0), new Vector3(1, 4, 1), Color.white, 0, 14);
	}
}
