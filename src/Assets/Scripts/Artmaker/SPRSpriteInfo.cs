using UnityEngine;

// One sprite of a sprite sheet, as the Artmaker tables list them: which texture of the sheet, its uv corners
// (top-left, bottom-right), its size in pixels and its hot spot (from the top-left corner, in pixels).
public class SPRSpriteInfo
{
	public int textureIndex;
	public int flags;
	public Vector2 uvTopLeft;
	public Vector2 uvBottomRight;
	public int width;
	public int height;
	public Vector2 hotSpot;

	public SPRSpriteInfo(int textureIndex, int flags, Vector2 uvTopLeft, Vector2 uvBottomRight, int width, int height, Vector2 hotSpot)
	{
		this.textureIndex = textureIndex;
		this.flags = flags;
		this.uvTopLeft = uvTopLeft;
		this.uvBottomRight = uvBottomRight;
		this.width = width;
		this.height = height;
		this.hotSpot = hotSpot;
	}

	// A sheet whose art is missing: count entries, each covering its whole (blank) texture, hot spot in the middle.
	public static SPRSpriteInfo[] Blank(int count, int width, int height)
	{
		SPRSpriteInfo[] table = new SPRSpriteInfo[count];
		for (int i = 0; i < count; i++)
			table[i] = new SPRSpriteInfo(0, 0, new Vector2(0f, 1f), new Vector2(1f, 0f), width, height, new Vector2(width / 2, height / 2));
		return table;
	}
}
