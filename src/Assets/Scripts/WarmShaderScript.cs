/*
 * Builds one material for each of the 25 shaders held by GameController.GCO, plus a three-vertex
 * mesh. On its first call, update_shader draws that mesh once with every material through
 * GameController.TheCamera's camera on layer 0. On a later call it sets WantExit and a fade speed
 * of 1 to leave the phase. init_shader must run before update_shader and free_shader, because both
 * read Materials; free_shader destroys the materials and the mesh and drops both references.
 */
using UnityEngine;

// PHASE_shader: every shader of the game draws once behind the black screen, so none is compiled in the middle of a level.
public static class WarmShaderScript
{
	static Material[] Materials;
	static Mesh WarmMesh;
	static int Frames;

	public static void init_shader()
	{
		GameController g = GameController.GCO;
		Shader[] shaders = {
			g.DiffuseColor_shader, g.DiffuseColorAdd_shader, g.FlatColor_shader, g.FlatColorAdd_shader, g.LitedBumped_shader,
			g.LitedBumpedSpecular_shader, g.LitedBumpedSpecularReflect_shader, g.LitedDiffuse_shader, g.LitedDiffuseColor_shader,
			g.LitedDiffuseColorBlend_shader, g.SkyBox_shader, g.BlendingNone_shader, g.BlendingAdditive_shader, g.BlendingSubstractive_shader,
			g.BlendingAlpha_shader, g.BlendingNoTextureAdditive_shader, g.BlendingNoTextureAlpha_shader, g.BossBSRImpact_shader,
			g.BossBSImpact_shader, g.BossLDImpact_shader, g.LitedDiffuseReflect_shader, g.LitedDiffuseReflectColor_shader,
			g.LitedDiffuseGlow_shader, g.LitedDiffuseSpecular_shader, g.CopyOnly_shader };
		Materials = new Material[shaders.Length];
		for (int i = 0; i < shaders.Length; i++)
			Materials[i] = new Material(shaders[i]);
		WarmMesh = new Mesh();
		// One triangle with zero UVs, one unit along z; it is drawn with the identity matrix, so
		// it stays at these world coordinates.
		WarmMesh.vertices = new Vector3[] { new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(0, 1, 1) };
		WarmMesh.uv = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero };
		WarmMesh.triangles = new int[] { 0, 1, 2 };
		Frames = 0;
		GameController.InitPhaseGameDone = true;
	}

	public static void update_shader()
	{
		// The comparison reads Frames before it grows, so the draws go out on the first call only.
		// From the second call on, the exit branch runs, and it runs once because it waits for
		// WantExit to be false.
		if (Frames++ == 0)
		{
			for (int i = 0; i < Materials.Length; i++)
				Graphics.DrawMesh(WarmMesh, Matrix4x4.identity, Materials[i], 0, GameController.TheCamera.camera);
		}
		else if (GameController.WantExit == false)
		{
			GameController.WantExit = true;
			GameController.SpeedFade = 1f;
		}
	}

	public static void free_shader()
	{
		for (int i = 0; i < Materials.Length; i++)
			Object.DestroyImmediate(Materials[i]);
		Object.DestroyImmediate(WarmMesh);
		Materials = null;
		WarmMesh = null;
	}
}
