using UnityEngine;

// Swaps an object's renderers (and its children's, if asked) between their own materials and a flat colour copy of
// them (the FlatColor shader), to make the object blink or flash. The copies are kept by MaterialManager under the
// object's name and id.
public class ChangeShaderCollider
{
	public enum ShaderType { ORIGINAL, FLATCOLOR };

	GameObject Obj;
	string Name;
	Renderer[] Renderers;
	Material[] Originals;
	ShaderType Current;

	public ChangeShaderCollider(GameObject obj, string name, int id, ShaderType type, bool children)
	{
		Obj = obj;
		Name = name + id;
		Renderers = children ? obj.GetComponentsInChildren<Renderer>() : obj.GetComponents<Renderer>();
		Originals = new Material[Renderers.Length];
		for (int i = 0; i < Renderers.Length; i++)
			Originals[i] = Renderers[i].sharedMaterial;
		Current = ShaderType.ORIGINAL;
		SetShader(type, Color.white, children);
	}

	public void SetShader(ShaderType type, Color color, bool children)
	{
		if (type == Current && type == ShaderType.ORIGINAL)
			return;
		Current = type;
		for (int i = 0; i < Renderers.Length; i++)
		{
			if (!children && Renderers[i].gameObject != Obj)
				continue;
			if (type == ShaderType.ORIGINAL)
				Renderers[i].sharedMaterial = Originals[i];
			else
			{
				Material m = MaterialManager.GetMaterial(Name + "_" + i, Originals[i]);
				m.shader = GameController.GCO.FlatColor_shader;
				m.color = color;
				Renderers[i].sharedMaterial = m;
			}
		}
	}

	public void ResetGlobalVar()
	{
		SetShader(ShaderType.ORIGINAL, Color.white, true);
	}
}
