using UnityEngine;

public class RaylightScript : MonoBehaviour
{
	public void Init(Vector3 pos, Vector3 lightPos, float lightRange, Quaternion orientation, int end, float zx, float zy, float zz, Color colorRay, Color colorLight, Color colorGround, int intensity, bool fake)
	{
	}
}
