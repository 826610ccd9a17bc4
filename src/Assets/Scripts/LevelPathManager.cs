using UnityEngine;

// A cross-section of the level's path: an ellipse of half-widths radiusX (sideways) and radiusY (up)
// around planeCenter, turned by localToWorldRotation (its forward is the way the path goes).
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
	public int indexToLeftPathPlane;	// the plane just before the position: where the next search starts
}

// The level's path, as the native library writes it (InitHeroEnergy): int32 plane count, then for each plane
// 8 float32: center x y z, radius x y, yaw, pitch, roll (degrees). Positions are found by percentage of its length.
public class LevelPathManager
{
	PathPlane[] Planes;
	float[] Distance;		// path length from the first plane to each plane
	public float PathLength;

	public LevelPathManager(byte[] data, float scale)
	{
		int n = System.BitConverter.ToInt32(data, 0);
		Planes = new PathPlane[n];
		Distance = new float[n];
		for (int i = 0; i < n; i++)
		{
			float[] f = new float[8];
			for (int k = 0; k < 8; k++)
				f[k] = System.BitConverter.ToSingle(data, 4 + (i * 8 + k) * 4);
			Planes[i].planeCenter = new Vector3(f[0], f[1], f[2]) * scale;
			Planes[i].radiusX = f[3] * scale;
			Planes[i].radiusY = f[4] * scale;
			Planes[i].localToWorldRotation = Quaternion.Euler(f[6], f[5], f[7]);
			if (i > 0)
				Distance[i] = Distance[i - 1] + (Planes[i].planeCenter - Planes[i - 1].planeCenter).magnitude;
		}
		PathLength = Distance[n - 1];
	}

	// the plane at percentage (0..1) of the path, searched from startIndex onwards when it lies ahead
	public void CalculatePathPlaneAtPathPercentage(ref MovementPathData data, float percentage, int startIndex)
	{
		float d = Mathf.Clamp01(percentage) * PathLength;
		int i = startIndex;
		if (i < 0 || i >= Planes.Length - 1 || Distance[i] > d)
			i = 0;
		while (i < Planes.Length - 2 && Distance[i + 1] < d)
			i++;
		float t = Mathf.Clamp01((d - Distance[i]) / (Distance[i + 1] - Distance[i]));
		PathPlane a = Planes[i];
		PathPlane b = Planes[i + 1];
		data.indexToLeftPathPlane = i;
		data.pathPlane.planeCenter = Vector3.Lerp(a.planeCenter, b.planeCenter, t);
		data.pathPlane.radiusX = Mathf.Lerp(a.radiusX, b.radiusX, t);
		data.pathPlane.radiusY = Mathf.Lerp(a.radiusY, b.radiusY, t);
		data.pathPlane.localToWorldRotation = Quaternion.Slerp(a.localToWorldRotation, b.localToWorldRotation, t);
	}
}
