// Stand-in for EZ GUI's UIPanel, a panel brought in and dismissed by transitions (plug-in not available here).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool isShown;

	public void BringIn()
	{
		isShown = true;
	}

	public void Dismiss()
	{
		isShown = false;
	}
}
