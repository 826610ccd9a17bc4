using UnityEngine;

public struct PathPlane
{
	public Vector3 planeCenter;
	public float radiusX;
	public float radiusY;
	public Quaternion localToWorldRotation;
}

public struct MovementPathData
{
	public PathPlane pathPlane;
	public int indexToLeftPathPlane;
}

public class LevelPathManager
{
	public LevelPathManager(byte[] data, float scale)
	{
	}

	public void CalculatePathPlaneAtPathPercentage(ref MovementPathData data, float percentage, int startIndex)
	{
	}
}
