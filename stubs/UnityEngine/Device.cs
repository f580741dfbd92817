// Stand-in for Unity's AndroidJavaObject, AndroidJavaClass, Handheld, SystemInfo and DeviceType (engine not available here): no phone, fixed answers.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void CallStatic(string methodName, params object[] args) { }
		/// <summary>
		/// Gives default(T) and calls nothing, unlike Unity, which calls the named static Java
		/// method.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public enum DeviceType
	{
		Handheld = 1
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "ktb-device-0001"; } }
		public static string deviceModel { get { return "KTB Phone"; } }
		public static string deviceName { get { return "KTB Phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}
}
