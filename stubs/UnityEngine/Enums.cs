// Stand-in for Unity's small engine enums Space, SendMessageOptions, NetworkReachability (engine not available here).

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
