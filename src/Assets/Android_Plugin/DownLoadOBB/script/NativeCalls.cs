/*
 * Exposes functions of the native ExZeus2 library through public static wrappers. Integer calls
 * pass straight through. Byte-array calls pin the array with a GCHandle so the garbage collector
 * cannot move it, hand its address to native code, and free the handle right after the call
 * returns.
 */
using System;
using System.Runtime.InteropServices;

public class NativeCalls
{
	/// <summary>
	/// Integer codes for network tasks; nothing in this class reads them.
	/// </summary>
	public class TaskNetwork
	{
		public const int TASK_NONE = 0;
		public const int TASK_HIGH_PLUGIN = 1;
		public const int TASK_GET_TABLE = 2;
		public const int TASK_SEND_SCORE = 3;
	}

	[DllImport("ExZeus2")]
	static extern int obbDownloadTask(int x);
	[DllImport("ExZeus2")]
	static extern void SetNetworkTask(int x);

	[DllImport("ExZeus2")]
	static extern void SetNetworkParams(int x,IntPtr ptr);

	[DllImport("ExZeus2")]
	static extern int HighscoreTask(int x);

	[DllImport("ExZeus2")]
	static extern int HighscoreTaskResult(IntPtr ptr);

	[DllImport("ExZeus2")]
	static extern int InitHeroEnergy(int size,IntPtr ptr);

	[DllImport("ExZeus2")]
	static extern void SetEnergyData(int x, IntPtr ptr);

	[DllImport("ExZeus2")]
	static extern void GetEnergyData(int x, IntPtr ptr);


	public static int ObbDownloadTaskFcn(int x)
	{
		return obbDownloadTask(x);
	}
	public static void SetNetworkTaskFcn(int x)
	{
		SetNetworkTask(x);
	}
	public static void SetNetworkParamFcn(byte[] x)
	{
		int Size = x.Length;
		// The pin lasts only for the native call, so native code must not keep the pointer after
		// it returns.
		GCHandle pinnedArray = GCHandle.Alloc(x, GCHandleType.Pinned);
		IntPtr pointer = pinnedArray.AddrOfPinnedObject();
		SetNetworkParams(Size,pointer);
		pinnedArray.Free();
	}
	public static int HighscoreTaskFcn(int x)
	{
		return HighscoreTask(x);
	}
	/// <summary>
	/// No length is passed, so the array must already be as large as whatever the native side
	/// writes into it.
	/// </summary>
	public static int HighscoreTaskResultFcn(ref byte[] x)
	{
		GCHandle pinnedArray = GCHandle.Alloc(x, GCHandleType.Pinned);
		IntPtr ptr = pinnedArray.AddrOfPinnedObject();
		int res = HighscoreTaskResult(ptr);
		pinnedArray.Free();
		return res;
	}
	/// <summary>
	/// The id goes in the native function's first argument, alongside the pinned array's address.
	/// </summary>
	public static int  InitHeroEnergyFcn(int id,ref byte[] x)
	{
		GCHandle pinnedArray = GCHandle.Alloc(x, GCHandleType.Pinned);
		IntPtr ptr = pinnedArray.AddrOfPinnedObject();
		int res = InitHeroEnergy(id,ptr);
		pinnedArray.Free();
		return res;
	}
	public static void	SetRobotEnergy(byte[] x)
	{
		int Size = x.Length;
		GCHandle pinnedArray = GCHandle.Alloc(x, GCHandleType.Pinned);
		IntPtr ptr = pinnedArray.AddrOfPinnedObject();
		SetEnergyData(Size, ptr);
		pinnedArray.Free();
	}
	public static void	GetRobotEnergy(ref byte[] x)
	{
		// The array's length is passed with its address as the size of the buffer.
		int Size = x.Length;
		GCHandle pinnedArray = GCHandle.Alloc(x, GCHandleType.Pinned);
		IntPtr ptr = pinnedArray.AddrOfPinnedObject();
		GetEnergyData(Size, ptr);
		pinnedArray.Free();
	}
}
