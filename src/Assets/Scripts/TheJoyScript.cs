using UnityEngine;

// Reads the controls once a frame: keys and the on-screen pad into JoyButton
// (1 up, 2 down, 4 left, 8 right, 16 validate / fire, 32 second button, 0x80 pause),
// the fingers into ListTouchFinger (1280x800 screen, y down) and the tilt into AnalogDir.
public static class TheJoyScript
{
	public static uint JoyButton;
	public static int TypeController;		// 0 tilt, 1 on-screen pad, 2 keys / joypad
	public static float ControllerArrival;	// 0..1, the on-screen pad sliding in
	public static bool PadUseUp = true;
	public static bool PadUseDown = true;
	public static Vector2[] ListTouchFinger = new Vector2[10];
	public static int NbTouchFinger;
	public static Vector3 AnalogDir;
	public static Quaternion CalibrationMatrix = Quaternion.identity;
	public static int CalibrationFrameCpt;		// frames of calibration left, 0 when none runs
	static Vector3 CalibrationSum;

	// the tilt of the device held at rest, once calibrated
	static Vector3 RestGravity = new Vector3(0f, 0f, -1f);

	static KeyCode[] Keys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Return, KeyCode.Space, KeyCode.P };
	static uint[] KeyBits = { 1u, 2u, 4u, 8u, 16u, 32u, 0x80u };

	// joypad: DataOption.UsbControllerRemap[i] holds the code of the control giving RemapBits[i]
	// (fire, second button, 256, pause, left, right, up, down); a code is a button number,
	// or 0x100000 + an axis (+ 0x80000 for its positive side): the axes come through the device's plug-in, not here
	static uint[] RemapBits = { 16u, 32u, 256u, 0x80u, 4u, 8u, 1u, 2u };

	public static void Init()
	{
		JoyButton = 0;
		NbTouchFinger = 0;
		ControllerArrival = 0f;
		AnalogDir = Vector3.zero;
		CalibrationFrameCpt = 0;
	}

	public static void ChangeController(int type)
	{
		TypeController = type;
		ControllerArrival = 0f;
	}

	public static void Run()
	{
		NbTouchFinger = 0;
		for (int i = 0; i < Input.touchCount && NbTouchFinger < ListTouchFinger.Length; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				continue;
			ListTouchFinger[NbTouchFinger++] = new Vector2(t.position.x * 1280f / Screen.width, 800f - t.position.y * 800f / Screen.height);
		}

		uint joy = 0;
		for (int i = 0; i < Keys.Length; i++)
			if (Input.GetKey(Keys[i]))
				joy |= KeyBits[i];
		for (int i = 0; i < 8; i++)
		{
			int code = GameController.DataOption.UsbControllerRemap[i];
			if (code >= 0 && code < 20 && Input.GetKey(KeyCode.JoystickButton0 + code))
				joy |= RemapBits[i];
		}

		if (TypeController == 1)
		{
			ControllerArrival = Mathf.Min(1f, ControllerArrival + Time.deltaTime * 2f);
			// pad around (170,600), fire button at (1000,650), second button at (1150,500)
			if (TouchZone(50, 480, 100, 240)) joy |= 4u;
			if (TouchZone(190, 480, 100, 240)) joy |= 8u;
			if (PadUseUp && TouchZone(50, 480, 240, 100)) joy |= 1u;
			if (PadUseDown && TouchZone(50, 620, 240, 100)) joy |= 2u;
			if (TouchZone(920, 570, 160, 160)) joy |= 16u;
			if (TouchZone(1070, 420, 160, 160)) joy |= 32u;
		}

		// calibration: the mean of the tilt read while it runs becomes the rest position
		if (CalibrationFrameCpt > 0)
		{
			CalibrationFrameCpt--;
			if (CalibrationFrameCpt > 0)
			{
				CalibrationSum += Input.acceleration;
				CalibrationMatrix = Quaternion.FromToRotation(RestGravity, CalibrationSum);
			}
		}

		// tilt: the device's gravity seen from the calibrated rest position, z how far it leans sideways
		Vector3 g = Quaternion.Inverse(CalibrationMatrix) * Input.acceleration;
		float sensivity = 1f + 2f * GameController.DataOption.TiltSensivity;
		AnalogDir = new Vector3(Mathf.Clamp(g.x * sensivity, -1f, 1f), Mathf.Clamp(g.y * sensivity, -1f, 1f), Mathf.Clamp(g.x, -1f, 1f));
		if ((joy & 4u) != 0) AnalogDir.x = -1f;
		if ((joy & 8u) != 0) AnalogDir.x = 1f;
		if ((joy & 1u) != 0) AnalogDir.y = 1f;
		if ((joy & 2u) != 0) AnalogDir.y = -1f;

		JoyButton = joy;
	}

	// index in ListTouchFinger of the first finger inside the zone, -1 if none
	public static int TouchZoneIndex(int x, int y, int width, int height)
	{
		for (int i = 0; i < NbTouchFinger; i++)
		{
			Vector2 f = ListTouchFinger[i];
			if (f.x >= x && f.x < x + width && f.y >= y && f.y < y + height)
				return i;
		}
		return -1;
	}

	public static bool TouchZone(int x, int y, int width, int height)
	{
		return TouchZoneIndex(x, y, width, height) >= 0;
	}

	// how far from the middle line of the zone the finger is, -1 if no finger is inside
	public static float TouchZoneY(int x, int y, int width, int height)
	{
		int i = TouchZoneIndex(x, y, width, height);
		if (i < 0)
			return -1f;
		return Mathf.Abs(ListTouchFinger[i].y - (y + height * 0.5f));
	}

	// about a second and a half of the device held at rest
	public static void CalibrateStart()
	{
		CalibrationFrameCpt = 70;
		CalibrationSum = Vector3.zero;
	}

	// the joypad button pressed this frame (its remap code), -1 if none
	public static int ScanKeys()
	{
		for (int i = 0; i < 20; i++)
			if (Input.GetKeyDown(KeyCode.JoystickButton0 + i))
				return i;
		return -1;
	}
}
