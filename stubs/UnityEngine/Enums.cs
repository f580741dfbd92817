// Stand-in for Unity's small engine enums Space, SendMessageOptions, RuntimePlatform, NetworkReachability (engine not available here).

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
