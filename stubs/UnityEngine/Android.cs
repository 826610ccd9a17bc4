// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass: not an Android device, so no class is found and calls do nothing.
using System;

namespace UnityEngine;

public class AndroidJavaObject : IDisposable
{
    public AndroidJavaObject(string className, params object[] args) { }

    /// <summary>
    /// Always zero here; Unity returns the Java class.
    /// </summary>
    public IntPtr GetRawClass() => IntPtr.Zero;
    public void Call(string methodName, params object[] args) { }
    public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
    public void CallStatic(string methodName, params object[] args) { }
    public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default;
    public FieldType GetStatic<FieldType>(string fieldName) => default;
    public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(className) { }
}
