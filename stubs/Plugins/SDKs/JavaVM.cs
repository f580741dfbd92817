// Stand-in for the Android JavaVM bridge used by the plug-ins (no Java here: it logs the call).
using UnityEngine;

public static class JavaVM
{
	public static void AttachCurrentThread()
	{
		Debug.Log("JavaVM: AttachCurrentThread");
	}
}
