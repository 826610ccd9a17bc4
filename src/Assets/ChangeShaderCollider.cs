using UnityEngine;

public class ChangeShaderCollider
{
	public enum ShaderType { ORIGINAL, FLATCOLOR };

	public ChangeShaderCollider(GameObject obj, string name, int id, ShaderType type, bool children)
	{
	}

	public void SetShader(ShaderType type, Color color, bool children)
	{
	}

	public void ResetGlobalVar()
	{
	}
}
