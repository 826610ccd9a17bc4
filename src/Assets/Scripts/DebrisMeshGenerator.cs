using UnityEngine;

// The debris of each kind of destructible object, made ahead of the level (DoGeneration, while the level loads):
// a generator measures its model (size, tint) and the type gives how many pieces it breaks into. An object that
// explodes throws its generator's pieces, which the StructManager flies until they fall.
public class DebrisMeshGenerator
{
	int MaxDebris;
	int NbDebris;
	Transform[] Model;		// waiting for its generation
	bool[] Used;
	int[] Count;
	float[] Size;
	Color[] Tint;
	Material[] Mat;

	public DebrisMeshGenerator(int maxDebris, int maxGenerators)
	{
		MaxDebris = maxDebris;
		Model = new Transform[maxGenerators];
		Used = new bool[maxGenerators];
		Count = new int[maxGenerators];
		Size = new float[maxGenerators];
		Tint = new Color[maxGenerators];
		Mat = new Material[maxGenerators];
	}

	public int GenerateDebris(Transform model, int type, Material material)
	{
		for (int i = 0; i < Used.Length; i++)
		{
			if (!Used[i])
			{
				Used[i] = true;
				Model[i] = model;
				Count[i] = Mathf.Min(type * 4, MaxDebris - NbDebris);
				NbDebris += Count[i];
				Mat[i] = material;
				return i;
			}
		}
		return -1;
	}

	// generates one waiting generator; true while others wait
	public bool DoGeneration()
	{
		for (int i = 0; i < Used.Length; i++)
		{
			if (Model[i] == null)
				continue;
			Collider col = Model[i].GetComponent<Collider>();
			Vector3 s = col != null ? col.bounds.size : Model[i].lossyScale;
			Size[i] = Mathf.Max(s.x, Mathf.Max(s.y, s.z)) / (Count[i] + 1) / 13;	// the piece sprite is 13 wide
			Renderer r = Model[i].renderer;
			Tint[i] = Mat[i] != null ? Mat[i].color : r != null ? r.sharedMaterial.color : Color.gray;
			Model[i] = null;
			for (i++; i < Used.Length; i++)
				if (Model[i] != null)
					return true;
			return false;
		}
		return false;
	}

	public void DoneWithDebris(int index)
	{
		Used[index] = false;
		Model[index] = null;
		NbDebris -= Count[index];
		Count[index] = 0;
	}

	// the pieces of generator index fly from pos
	public void ThrowDebris(int index, Vector3 pos)
	{
		if (index < 0)
			return;
		for (int k = 0; k < Count[index]; k++)
			GameController.myStructManager.insert_debris(pos, Random.onUnitSphere * 300 + Vector3.up * 400, Size[index], Tint[index]);
	}
}
