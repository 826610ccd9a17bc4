using UnityEngine;

public class DebrisMeshGenerator
{
	public DebrisMeshGenerator(int maxDebris, int maxGenerators)
	{
	}

	public int GenerateDebris(Transform model, int type, Material material)
	{
		return -1;
	}

	public bool DoGeneration()
	{
		return false;
	}

	public void DoneWithDebris(int index)
	{
	}
}
