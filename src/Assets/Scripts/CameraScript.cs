using UnityEngine;

// The main camera: free (placed by the screens) until a game starts, then behind and above the hero
// along the path; shocks shake it (ActualChoc), a jump would slow the time down (JumpInProgress).
public class CameraScript : MonoBehaviour
{
	public bool JumpInProgress;
	public Vector3 ActualChoc;
	public int CameraMode;		// 0 behind the hero on the ground levels, 1 in space

	bool Free = true;
	Vector3 Base;
	float ChocForce;
	float ChocTime;
	float ChocDuration = 1f;

	public void SetCameraFree(float fov)
	{
		Free = true;
		camera.fieldOfView = fov;
	}

	// a game starts: the view follows the hero from now on
	public void InitRenderTexture()
	{
		Free = false;
		JumpInProgress = false;
		ActualChoc = Vector3.zero;
		ChocTime = 0;
		CameraMode = GameController.J_Level < 10 ? 1 : 0;
		camera.fieldOfView = 60f;
		camera.farClipPlane = 40000f;
	}

	// a shock at pos: the nearer, the stronger; duration in seconds
	public void SetCameraChoc3D(Vector3 pos, int force, int duration)
	{
		float f = force * 4f * Mathf.Clamp01(1f - (pos - transform.position).magnitude / 4000f);
		if (f < ChocForce * ChocTime / ChocDuration)
			return;
		ChocForce = f;
		ChocTime = ChocDuration = Mathf.Max(duration, 0.5f);
	}

	void LateUpdate()
	{
		if (Free || GameController.TheHeros == null || PauseScript.PauseStatus > 0 || ContinueScript.ContinueStatus > 0)
			return;
		float dt = GameController.DeltaTimeFloatReal;
		ActualChoc = Vector3.zero;
		if (ChocTime > 0)
		{
			ChocTime -= dt;
			ActualChoc = Random.insideUnitSphere * ChocForce * Mathf.Clamp01(ChocTime / ChocDuration);
		}
		HeroScript h = GameController.TheHeroScript;
		Vector3 hero = GameController.TheHeros.transform.position;
		Vector3 back = CameraMode == 1 ? new Vector3(0, 60, -260) : new Vector3(0, 90, -320);
		Vector3 dest = hero + h.CurrentOrientation * back;
		if (GameController.VblCounter_Display < 2)
			Base = dest;
		Base = Vector3.Lerp(Base, dest, Mathf.Clamp01(dt * 8f));
		transform.position = Base + ActualChoc;
		transform.rotation = Quaternion.LookRotation(hero + h.CurrentOrientation * new Vector3(0, 0, 800) - transform.position);
	}
}
