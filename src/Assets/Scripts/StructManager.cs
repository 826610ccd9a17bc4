using UnityEngine;

public class StructManager
{
	public void Process()
	{
	}

	public void insert_smoke(Vector3 pos, float size, Vector3 speed, int type, int layer)
	{
	}

	public void insert_starfield_streched(int nb)
	{
	}
}
