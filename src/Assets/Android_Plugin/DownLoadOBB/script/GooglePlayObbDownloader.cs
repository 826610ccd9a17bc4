/*
 * Wraps a Java singleton on Android, reached through Unity's JNI bridge, behind static methods.
 * The static constructor builds a 48-byte ID from the device identifier, creates the Java instance
 * with the current activity, and passes it that ID. Every later call forwards to that instance.
 * Off Android, each method returns early with a fixed default.
 */
using UnityEngine;
using System;
using System.Text;

public class GooglePlayDownloader
{
	static AndroidJavaClass detectAndroidJNI = null;
	static AndroidJavaClass ExZeus2JavaClass = null;
	static AndroidJavaObject ExZeus2JavaObject = null;

	public static int  TheLoop = 0;
	/// <summary>
	/// Always 48 bytes, filled once by the static constructor and also sent to the Java side as a
	/// string.
	/// </summary>
	public static  byte[] UserID = new byte[48];

	static GooglePlayDownloader()
	{
		String theDeviceUniqueID = "ANDRO" + SystemInfo.deviceUniqueIdentifier;
		byte[] MyLocalUserID = System.Text.Encoding.ASCII.GetBytes(theDeviceUniqueID);

		int i;
		// Every byte is padded with 0x30 first, then the prefixed ID is copied over the front,
		// truncated at 48. For example, a 40-character identifier gives 45 bytes and leaves the
		// last 3 as 0x30, while a 60-character one gives 65 bytes, cut to 48.
		for (i=0; i < 48; i++) UserID[i] = 0x30;
		int firstByte = MyLocalUserID.GetLength(0);
		if (firstByte > 48) firstByte = 48;
		for (i=0; i < firstByte; i++) UserID[i] = MyLocalUserID[i];
		theDeviceUniqueID = System.Text.Encoding.ASCII.GetString(UserID);

		// The ID array is built on every platform; only the Java setup is skipped, which leaves
		// the Java object null off Android.
		if (!RunningOnAndroid())
			return;

		StartExZeus2JavaClass ();
		ExZeus2JavaObject.Call ("LaunchMe", theDeviceUniqueID);
	}

	public static bool RunningOnAndroid()
	{
		// The Build class handle is looked up once and cached, and a non-zero raw class is taken
		// to mean the code is running on Android.
		if (detectAndroidJNI == null)
		{    
			detectAndroidJNI = new AndroidJavaClass("android.os.Build");
		}
		return detectAndroidJNI.GetRawClass() != System.IntPtr.Zero;
	}


	/// <summary>
	/// Must run before any instance call: CreateInstance receives the Unity activity, then
	/// GetInstance returns the object that all other methods use.
	/// </summary>
	private static void StartExZeus2JavaClass()
	{
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		ExZeus2JavaClass = new AndroidJavaClass("com.zallevo.exzeus2ftp.ExZeus2");
		ExZeus2JavaClass.CallStatic("CreateInstance",currentActivity);

		ExZeus2JavaObject = ExZeus2JavaClass.CallStatic<AndroidJavaObject>("GetInstance");
	}

	public static void StartListening()
	{
		if (!RunningOnAndroid())
			return;
		ExZeus2JavaObject.Call("StartListening");
	}

	public static void StopListening()
	{
		if (!RunningOnAndroid())
			return;
		ExZeus2JavaObject.Call("StopListening");
	}

	public static void ResetObbWasJustInstalled()
	{
		if (!RunningOnAndroid())
			return;
		ExZeus2JavaObject.Call("ResetObbWasJustInstalled");
	}

	public static int GetObbWasJustInstalled()
	{
		int theMode=0;
		if (!RunningOnAndroid())
			return theMode;
		theMode = ExZeus2JavaObject.Call<int>("GetObbWasJustInstalled");
		return theMode;
	}

	public static bool CheckNetworkAvailable()
	{
		// Off Android the network counts as available; on Android only a return of exactly 1
		// counts.
		if (!RunningOnAndroid())
			return true;
		int val = ExZeus2JavaObject.Call<int>("isNetworkAvailable");
		if (val == 1) return true;
		return false;
	}
	
	public static string GetMainOBBPath()
	{
		if (!RunningOnAndroid())
			return null;
		
		return ExZeus2JavaObject.Call<string>("GetMainObbFileLocation");
	}

	public static void RateUs()
	{
		if (!RunningOnAndroid())
			return;
		ExZeus2JavaObject.Call("RateUs");
	}

	public static void	StartBuy(int nb)
	{
		if (!RunningOnAndroid())
			return;

		ExZeus2JavaObject.Call("StartBuyItem", nb);
	}

	public static int ManageBuy()
	{
		if (!RunningOnAndroid())
			return -1;

		int RetValue = ExZeus2JavaObject.Call<int>("ManageBuyItem");
		return RetValue;
	}
}
