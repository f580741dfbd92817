// Stand-in for EZ GUI's UIPanel, a panel brought in and dismissed by transitions (plug-in not available here).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// A panel is shown where the scene puts it, until it is dismissed.
	public bool isShown = true;

	public void BringIn()
	{
		isShown = true;
	}

	public void Dismiss()
	{
		isShown = false;
	}
}
