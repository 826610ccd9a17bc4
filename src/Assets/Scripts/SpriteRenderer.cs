/*
 * Screens and scripts pick one of several lists with SetRenderingParametersIndex, then add quads
 * to it by index into the sprite infos registered with AddInfo. Each info carries its own texture.
 * The shared state is the current list index, which sticks until it is set again, so a caller must
 * set it before inserting. When the camera renders, OnRenderObject groups each list's quads by
 * texture and fills one mesh per group. It draws that mesh with the list's material, or a
 * per-texture copy of it, and then empties the lists marked autoResetList. Release frees the
 * meshes and materials and forgets the infos.
 */
using UnityEngine;

// The game's sprite batcher: each screen inserts quads (2D in the 1280x800 screen, y down, or 3D billboards)
// into the list of the current rendering parameters; at render time every list becomes one mesh per texture.
public class SpriteRenderer : MonoBehaviour
{
	public enum Blending { Alpha, Additive, Subtractive, NoTextureAlpha, NoTextureAdditive };
	public enum CameraType { CameraType2D, CameraType3DCameraSpace, CameraType3DUniverseSpace };

	public struct RenderingParameters
	{
		public Blending blending;
		public int renderQueue;
		public bool autoResetList;
	}

	class Quad
	{
		public Vector3[] p = new Vector3[4];	// bottom-left, bottom-right, top-left, top-right
		public Vector2[] uv = new Vector2[4];
		public Color[] c = new Color[4];
		public Texture2D tex;
	}

	public Vector3 RelCameraPosOffset = Vector3.zero;

	private CameraType Type;
	private int MaxSprites;
	private RenderingParameters[] Params;
	private System.Collections.Generic.List<Quad>[] Lists;
	private Material[] Materials;
	private System.Collections.Generic.Dictionary<Texture2D, Material>[] TexturedMaterials;
	private System.Collections.Generic.List<Mesh>[,] Meshes;	// a mesh per texture batch: a queued mesh is drawn at the frame's end
	private int NbBuffer;
	private int CurrentBuffer;
	private int CurrentList;
	private System.Collections.Generic.List<SPRSpriteInfo> Infos = new System.Collections.Generic.List<SPRSpriteInfo>();
	private System.Collections.Generic.List<Texture2D> InfoTextures = new System.Collections.Generic.List<Texture2D>();

	/// <summary>
	/// Must run before any insert or render: until then Lists is null, and OnRenderObject does
	/// nothing. maxSprites caps each list separately, not the total.
	/// </summary>
	public void Initialize(CameraType type, int maxSprites, RenderingParameters[] parameters, int nbBuffer)
	{
		Type = type;
		MaxSprites = maxSprites;
		Params = parameters;
		// A count of 0 or less becomes 1, so the modulo in OnRenderObject never divides by zero.
		NbBuffer = nbBuffer < 1 ? 1 : nbBuffer;
		Lists = new System.Collections.Generic.List<Quad>[parameters.Length];
		Materials = new Material[parameters.Length];
		TexturedMaterials = new System.Collections.Generic.Dictionary<Texture2D, Material>[parameters.Length];
		Meshes = new System.Collections.Generic.List<Mesh>[parameters.Length, NbBuffer];
		for (int i = 0; i < parameters.Length; i++)
		{
			Lists[i] = new System.Collections.Generic.List<Quad>();
			// Each list gets a base material from the shader named for its blending, carrying the
			// list's render queue; textured copies of it are made later in MaterialFor.
			Materials[i] = new Material(Shader.Find(ShaderName(parameters[i].blending)));
			Materials[i].renderQueue = parameters[i].renderQueue;
			TexturedMaterials[i] = new System.Collections.Generic.Dictionary<Texture2D, Material>();
			for (int b = 0; b < NbBuffer; b++)
				Meshes[i, b] = new System.Collections.Generic.List<Mesh>();
		}
		CurrentList = 0;
	}

	static string ShaderName(Blending b)
	{
		switch (b)
		{
			case Blending.Additive: return "BlendingAdditive";
			case Blending.Subtractive: return "BlendingSubstractive";
			case Blending.NoTextureAlpha: return "BlendingNoTextureAlpha";
			case Blending.NoTextureAdditive: return "BlendingNoTextureAdditive";
		}
		return "BlendingAlpha";
	}

	public void AddInfo()
	{
	}

	public void AddInfo(SPRSpriteInfo[] info, Texture2D texture)
	{
		AddInfo(info, new Texture2D[] { texture });
	}

	public void AddInfo(SPRSpriteInfo[] info, Texture2D[] textures)
	{
		for (int i = 0; i < info.Length; i++)
		{
			Infos.Add(info[i]);
			// Infos and InfoTextures stay parallel, and a sprite's index is its place across every
			// AddInfo call. An info whose textureIndex is past the array gets a null texture and
			// is drawn with the untextured base material.
			InfoTextures.Add(info[i].textureIndex < textures.Length ? textures[info[i].textureIndex] : null);
		}
	}

	/// <summary>
	/// The index is not range-checked here; a bad one fails at the next insert, when Lists is
	/// indexed.
	/// </summary>
	public void SetRenderingParametersIndex(int index)
	{
		CurrentList = index;
	}

	/// <summary>
	/// Lists are emptied but the object stays initialized, so inserts after this still work and
	/// rebuild meshes and materials as needed.
	/// </summary>
	public void Release()
	{
		for (int i = 0; i < Lists.Length; i++)
		{
			Lists[i].Clear();
			for (int b = 0; b < NbBuffer; b++)
				foreach (Mesh m in Meshes[i, b])
					Object.DestroyImmediate(m);
			Object.DestroyImmediate(Materials[i]);
			foreach (Material m in TexturedMaterials[i].Values)
				Object.DestroyImmediate(m);
			TexturedMaterials[i].Clear();
		}
		Infos.Clear();
		InfoTextures.Clear();
	}

	Quad NewQuad(Texture2D tex)
	{
		System.Collections.Generic.List<Quad> list = Lists[CurrentList];
		// When a list is full the new quad is dropped, and every insert method returns without
		// drawing anything.
		if (list.Count >= MaxSprites)
			return null;
		Quad q = new Quad();
		q.tex = tex;
		list.Add(q);
		return q;
	}

	void SetUV(Quad q, SPRSpriteInfo s, Vector2 scroll)
	{
		// The scroll counts in whole sprite sizes: with scroll (1, 0) u moves by one sprite width,
		// so the quad shows the texture area just right of the sprite.
		float du = (s.uvBottomRight.x - s.uvTopLeft.x) * scroll.x;
		float dv = (s.uvBottomRight.y - s.uvTopLeft.y) * scroll.y;
		q.uv[0] = new Vector2(s.uvTopLeft.x + du, s.uvBottomRight.y + dv);
		q.uv[1] = new Vector2(s.uvBottomRight.x + du, s.uvBottomRight.y + dv);
		q.uv[2] = new Vector2(s.uvTopLeft.x + du, s.uvTopLeft.y + dv);
		q.uv[3] = new Vector2(s.uvBottomRight.x + du, s.uvTopLeft.y + dv);
	}

	static void SetColor(Quad q, Color c)
	{
		q.c[0] = q.c[1] = q.c[2] = q.c[3] = c;
	}

	// 2D: hot spot at pos, scaled, turned by angle (degrees) around pos
	public void Insert2DSprite(Vector3 pos, Vector3 scale, Color color, float angle, int index)
	{
		SPRSpriteInfo s = Infos[index];
		Quad q = NewQuad(InfoTextures[index]);
		if (q == null)
			return;
		// The rectangle is measured from the hot spot. For a 32x16 sprite with hot spot (16, 8) at
		// scale 1: x0 = -16, y0 = -8, x1 = 16, y1 = 8. At angle 0, p[0] lands at pos + (-16, +8),
		// which is below pos on a screen with y down.
		float x0 = -s.hotSpot.x * scale.x;
		float y0 = -s.hotSpot.y * scale.y;
		float x1 = x0 + s.width * scale.x;
		float y1 = y0 + s.height * scale.y;
		float cs = Mathf.Cos(angle * Mathf.Deg2Rad);
		float sn = Mathf.Sin(angle * Mathf.Deg2Rad);
		q.p[0] = Turn(pos, x0, y1, cs, sn);
		q.p[1] = Turn(pos, x1, y1, cs, sn);
		q.p[2] = Turn(pos, x0, y0, cs, sn);
		q.p[3] = Turn(pos, x1, y0, cs, sn);
		SetUV(q, s, Vector2.zero);
		SetColor(q, color);
	}

	static Vector3 Turn(Vector3 pos, float x, float y, float cs, float sn)
	{
		// This is a plain 2D rotation of the offset (x, y) by the given cosine and sine, added to
		// pos. Depth is kept from pos.
		return new Vector3(pos.x + x * cs - y * sn, pos.y + x * sn + y * cs, pos.z);
	}

	public void Insert2DSprite(Vector3 pos, int index)
	{
		Insert2DSprite(pos, Vector3.one, Color.white, 0f, index);
	}

	public void Insert2DSprite(Vector3 pos, Color color, int index)
	{
		Insert2DSprite(pos, Vector3.one, color, 0f, index);
	}

	public void Insert2DSprite(Vector3 pos, Vector3 scale, int index)
	{
		Insert2DSprite(pos, scale, Color.white, 0f, index);
	}

	public void Insert2DSprite(Vector3 pos, Vector3 scale, Color color, int index)
	{
		Insert2DSprite(pos, scale, color, 0f, index);
	}

	// corners as the screens fill them: [2] top-left, [3] top-right, [0] bottom-left, [1] bottom-right
	public void Insert2DBox(Vector3[] corners, Color[] colors)
	{
		Quad q = NewQuad(null);
		if (q == null)
			return;
		for (int i = 0; i < 4; i++)
		{
			q.p[i] = corners[i];
			q.c[i] = colors[i];
		}
	}

	public void Insert2DBox(float x, float y, float z, float width, float height, Color[] colors)
	{
		// With y growing downward, y + height is the bottom edge, so the corners follow the same
		// order as Quad.p.
		Insert2DBox(new Vector3[] { new Vector3(x, y + height, z), new Vector3(x + width, y + height, z), new Vector3(x, y, z), new Vector3(x + width, y, z) }, colors);
	}

	public void Insert2DBox(float x, float y, float z, float width, float height, Color color)
	{
		Insert2DBox(x, y, z, width, height, new Color[] { color, color, color, color });
	}

	public void Insert2DBox(Vector3 pos, int width, int height, Color color)
	{
		Insert2DBox(pos.x, pos.y, pos.z, width, height, color);
	}

	// a sprite drawn from its top-left corner, its texture scrolled by scroll (in sprite sizes)
	public void InsertSCR(Vector3 pos, Color color, Vector2 scroll, int index)
	{
		SPRSpriteInfo s = Infos[index];
		Quad q = NewQuad(InfoTextures[index]);
		if (q == null)
			return;
		SetRect(q, pos.x, pos.y, s.width, s.height, pos.z);
		SetUV(q, s, scroll);
		SetColor(q, color);
	}

	static void SetRect(Quad q, float x, float y, float w, float h, float z)
	{
		q.p[0] = new Vector3(x, y + h, z);
		q.p[1] = new Vector3(x + w, y + h, z);
		q.p[2] = new Vector3(x, y, z);
		q.p[3] = new Vector3(x + w, y, z);
	}

	public void InsertSCRFullScreen(int index)
	{
		InsertSCRFullScreenZoomRGB(0f, 0f, index, 1f, 1f, Color.white);
	}

	public void InsertSCRFullScreenZoomRGB(float x, float y, int index, float zoom, Color color)
	{
		InsertSCRFullScreenZoomRGB(x, y, index, zoom, zoom, color);
	}

	// a full screen picture from its top-left corner, zoomed
	public void InsertSCRFullScreenZoomRGB(float x, float y, int index, float zoomX, float zoomY, Color color)
	{
		Quad q = NewQuad(InfoTextures[index]);
		if (q == null)
			return;
		// The rectangle is the full 1280x800 screen scaled by the zoom factors. A zoom of 2 gives
		// a 2560x1600 quad that starts at (x, y).
		SetRect(q, x, y, 1280f * zoomX, 800f * zoomY, 0f);
		SetUV(q, Infos[index], Vector2.zero);
		SetColor(q, color);
	}

	// 3D billboards facing the camera: camera space sprites sit at an offset from the camera, universe space ones in the world
	public void Insert3DSpriteCameraSpace(Vector3 pos, Vector3 scale, Color color, int index)
	{
		Insert3DSprite(pos, scale, color, 0f, index);
	}

	public void Insert3DSpriteCameraSpace(Vector3 pos, Vector3 scale, int index)
	{
		Insert3DSprite(pos, scale, Color.white, 0f, index);
	}

	public void Insert3DSprite(Vector3 pos, Vector3 scale, Color color, float angle, int index)
	{
		SPRSpriteInfo s = Infos[index];
		Quad q = NewQuad(InfoTextures[index]);
		if (q == null)
			return;
		Transform cam = transform;
		// In camera space, pos is an offset added to the camera's position and RelCameraPosOffset.
		// In the other 3D mode it is used as a world position.
		if (Type == CameraType.CameraType3DCameraSpace)
			pos += cam.position + RelCameraPosOffset;
		// The quad takes the camera's rotation turned by angle about its view axis, so it always
		// faces the camera. right and up are half extents: a 32-wide sprite at scale 3 reaches 48
		// units each way.
		Quaternion turn = cam.rotation * Quaternion.AngleAxis(angle, Vector3.forward);
		Vector3 right = turn * Vector3.right * (s.width * 0.5f * scale.x);
		Vector3 up = turn * Vector3.up * (s.height * 0.5f * scale.y);
		q.p[0] = pos - right - up;
		q.p[1] = pos + right - up;
		q.p[2] = pos - right + up;
		q.p[3] = pos + right + up;
		SetUV(q, s, Vector2.zero);
		SetColor(q, color);
	}

	// a flat shadow on the ground under pos
	public void Insert3DSpriteShadow(Vector3 pos, int width, int height, float alpha)
	{
		Quad q = NewQuad(null);
		if (q == null)
			return;
		float w = width * 0.5f;
		float h = height * 0.5f;
		// The shadow lies flat in the XZ plane around pos. It has no texture, so its UVs stay
		// zero.
		q.p[0] = pos + new Vector3(-w, 0f, -h);
		q.p[1] = pos + new Vector3(w, 0f, -h);
		q.p[2] = pos + new Vector3(-w, 0f, h);
		q.p[3] = pos + new Vector3(w, 0f, h);
		SetColor(q, new Color(alpha, alpha, alpha, 1f));
	}

	void OnRenderObject()
	{
		if (Lists == null)
			return;
		Camera cam = GetComponent<Camera>();
		// The mesh sets take turns, so meshes filled this frame are not the ones handed to
		// DrawMesh in the frame before.
		CurrentBuffer = (CurrentBuffer + 1) % NbBuffer;
		for (int i = 0; i < Lists.Length; i++)
		{
			System.Collections.Generic.List<Quad> list = Lists[i];
			// Textures are collected in order of first use. Untextured quads gather under null and
			// form their own batch.
			System.Collections.Generic.List<Texture2D> textures = new System.Collections.Generic.List<Texture2D>();
			for (int n = 0; n < list.Count; n++)
				if (!textures.Contains(list[n].tex))
					textures.Add(list[n].tex);
			// one mesh per texture of the list
			int nbBatch = 0;
			foreach (Texture2D tex in textures)
			{
				System.Collections.Generic.List<Quad> batch = new System.Collections.Generic.List<Quad>();
				for (int n = 0; n < list.Count; n++)
					if (list[n].tex == tex)
						batch.Add(list[n]);
				// A mesh is created only when this frame needs more batches than earlier frames
				// did, and it is reused after that.
				if (nbBatch == Meshes[i, CurrentBuffer].Count)
					Meshes[i, CurrentBuffer].Add(new Mesh());
				Mesh mesh = Meshes[i, CurrentBuffer][nbBatch++];
				Vector3[] v = new Vector3[batch.Count * 4];
				Vector2[] uv = new Vector2[batch.Count * 4];
				Color[] c = new Color[batch.Count * 4];
				int[] t = new int[batch.Count * 6];
				for (int n = 0; n < batch.Count; n++)
				{
					for (int k = 0; k < 4; k++)
					{
						v[n * 4 + k] = batch[n].p[k];
						uv[n * 4 + k] = batch[n].uv[k];
						c[n * 4 + k] = batch[n].c[k];
					}
					// Each quad makes two triangles from its four corners: (0, 2, 1) and (2, 3,
					// 1), offset by 4 for each quad before it.
					t[n * 6] = n * 4;
					t[n * 6 + 1] = n * 4 + 2;
					t[n * 6 + 2] = n * 4 + 1;
					t[n * 6 + 3] = n * 4 + 2;
					t[n * 6 + 4] = n * 4 + 3;
					t[n * 6 + 5] = n * 4 + 1;
				}
				mesh.Clear();
				mesh.vertices = v;
				mesh.uv = uv;
				mesh.colors = c;
				mesh.triangles = t;
				Graphics.DrawMesh(mesh, Matrix4x4.identity, MaterialFor(i, tex), gameObject.layer, cam);
			}
			// A list without autoResetList keeps its quads and is redrawn every frame. It keeps
			// growing until MaxSprites stops new inserts or Release clears it.
			if (Params[i].autoResetList)
				list.Clear();
		}
	}

	// one material per texture of a list
	Material MaterialFor(int i, Texture2D tex)
	{
		// Untextured quads use the list's base material directly. Textured ones get a copy made
		// once per texture, which keeps the base material's shader and render queue.
		if (tex == null)
			return Materials[i];
		Material m;
		if (!TexturedMaterials[i].TryGetValue(tex, out m))
		{
			m = new Material(Materials[i]);
			m.mainTexture = tex;
			TexturedMaterials[i][tex] = m;
		}
		return m;
	}
}
