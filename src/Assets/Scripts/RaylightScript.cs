using UnityEngine;

// A pooled light ray (a lamp's beam): the ray stands at pos, turned by orientation and scaled (zx, zy, zz), tinted
// colorRay; its light (none when fake) shines from lightPos and a glow lies on the ground under it. It goes out when
// the hero's progression passes end.
public class RaylightScript : MonoBehaviour
{
	int End;
	Vector3 GroundPos;
	Color Ground;

	public void Init(Vector3 pos, Vector3 lightPos, float lightRange, Quaternion orientation, int end, float zx, float zy, float zz, Color colorRay, Color colorLight, Color colorGround, int intensity, bool fake)
	{
		transform.position = pos;
		transform.rotation = orientation;
		transform.localScale = new Vector3(zx, zy, zz);
		renderer.material.color = colorRay;
		Light l = transform.Find("light").light;
		l.transform.position = lightPos;
		l.range = lightRange;
		l.color = colorLight;
		l.intensity = intensity;
		l.enabled = !fake;
		End = end;
		GroundPos = lightPos;
		GroundPos.y = GameController.TheTerrainScript.GetBaseY(ref GroundPos) + 5;
		Ground = colorGround;
	}

	void Update()
	{
		if (GameController.Heros_Progression > End)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}
		GameController.SpriteEffect.SetRenderingParametersIndex(3);
		GameController.SpriteEffect.Insert3DSprite(GroundPos, Vector3.one * 3, Ground, 0, 0);
	}
}
