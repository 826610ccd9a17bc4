using UnityEngine;

// One object of a level, as the level tables list them: what it is, where, and from which progression it wakes up
// (spawnGround: 0 wakes with the progression, n > 0 with the ground zone n).
public class TaggedObjectInfo
{
	public int itemId;
	public int spawnGround;
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scaling;
	public float startingPercentage;

	public TaggedObjectInfo(int itemId, int spawnGround, Vector3 position, Quaternion rotation, Vector3 scaling, float startingPercentage)
	{
		this.itemId = itemId;
		this.spawnGround = spawnGround;
		this.position = position;
		this.rotation = rotation;
		this.scaling = scaling;
		this.startingPercentage = startingPercentage;
	}
}

public class TaggedSpawnPointInfo
{
}
