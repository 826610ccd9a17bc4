using UnityEngine;

public class BigTourelleScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
