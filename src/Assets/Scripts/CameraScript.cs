using UnityEngine;

public class CameraScript : MonoBehaviour
{
	public bool JumpInProgress;
	public Vector3 ActualChoc;
	public int CameraMode;

	public void SetCameraFree(float fov)
	{
	}

	public void InitRenderTexture()
	{
	}

	public void SetCameraChoc3D(Vector3 pos, int force, int duration)
	{
	}
}
