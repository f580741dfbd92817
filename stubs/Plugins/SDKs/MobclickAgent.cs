// Stand-in for Umeng's MobclickAgent analytics plug-in (SDK not available here: it logs what it is told).
using UnityEngine;

public static class MobclickAgent
{
	public static void onResume()
	{
		Debug.Log("Umeng: onResume");
	}

	public static void onPause()
	{
		Debug.Log("Umeng: onPause");
	}
}
