using UnityEngine;

public class PannelScript : MonoBehaviour
{
	public void Init(int index, int debris)
	{
	}
}
