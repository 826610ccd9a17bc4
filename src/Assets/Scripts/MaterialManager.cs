using UnityEngine;
using System.Collections.Generic;

// The materials made at run time (flat colour copies of an object's materials, and so on), kept by name so that
// objects of the same kind share them; each screen starts with a clean set.
public static class MaterialManager
{
	static Dictionary<string, Material> Materials = new Dictionary<string, Material>();

	public static Material GetMaterial(string name, Material model)
	{
		Material m;
		if (!Materials.TryGetValue(name, out m) || m == null)
		{
			m = new Material(model);
			m.name = name;
			Materials[name] = m;
		}
		return m;
	}

	public static void ResetMaterialManager()
	{
		foreach (Material m in Materials.Values)
			if (m != null)
				Object.DestroyImmediate(m);
		Materials.Clear();
	}
}
