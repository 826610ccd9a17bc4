using UnityEngine;

public class level4StaticAndDynamicObjectInfo
{
	public static TaggedObjectInfo[] taggedObjectInfo = new TaggedObjectInfo[]
	{
		new TaggedObjectInfo(-1, -1, Vector3.zero, Quaternion.identity, Vector3.one, 2f)
	};
}
