/*
 * Wraps static calls on a Java billing class through Unity's Android bridge, behind one lazily
 * created shared instance. InitializeApp hands the Java side the current Unity activity. The other
 * methods pass item index strings and flags straight through and return the Java result.
 */
using UnityEngine;

public class CmBillingAndroid
{
	public class BillingResult
	{
		/// <summary>
		/// Values for comparing the int returned by GetBillingResult.
		/// </summary>
		public const int							NONE						= 0;
		public const int							SUCCESS						= 1;
		public const int							FAILED						= 2;
		public const int							CANCELLED					= 3;
	}

	private static CmBillingAndroid 				_instance;

	/// <summary>
	/// The Java class handle is created together with the singleton on first access to Instance.
	/// </summary>
	private AndroidJavaClass					klass						= new AndroidJavaClass("cn.emagsoftware.gamebilling.api.GameInterface");

	public static CmBillingAndroid Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmBillingAndroid();
			}
			
			return _instance;
		}
	}

	public void InitializeApp()
	{
		InitializeApp(0);
	}

	public void InitializeApp(int time4Billing)
	{
		// The Java references are disposed when the using blocks end.
		using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// A positive time4Billing picks the Java overload with an extra int; 0, the
				// parameterless default, or a negative value calls the activity-only form.
				if (time4Billing > 0)
				{
					klass.CallStatic("initializeApp", activity, time4Billing);
				}
				else
				{
					klass.CallStatic("initializeApp", activity);
				}
			}
		}
	}

	public bool GetActivateFlag(string index)
	{
		return klass.CallStatic<bool>("getActivateFlag", index);
	}

	public void SetActivateFlag(string index, bool flag)
	{
		klass.CallStatic("setActivateFlag", index, flag);
	}
	

	public bool IsMusicEnabled()
	{
		return klass.CallStatic<bool>("isMusicEnabled");
	}

	public void RunBillingView(bool useSms, bool isRepeated, string index)
	{
		klass.CallStatic("doBilling", useSms, isRepeated, index);
	}

	public int GetBillingResult(string index)
	{
		return klass.CallStatic<int>("getBillingResult", index);
	}

	public void ExitWithUI()
	{
		klass.CallStatic("exit");
	}

	public void Exit()
	{
		klass.CallStatic("exitApp");
	}
}
