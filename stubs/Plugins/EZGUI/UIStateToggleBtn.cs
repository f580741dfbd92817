// Stand-in for EZ GUI's UIStateToggleBtn, a button that steps through named states (plug-in not available here).
using System;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	// The states set in the missing inspector (a prefab file may name others). Names match without regard to case
	// ("ON" finds "On"); a name the control doesn't have changes nothing.
	public string[] stateNames = new string[] { "On", "Off" };
	int curState;

	public string StateName
	{
		get { return curState < stateNames.Length ? stateNames[curState] : ""; }
	}

	public void SetState(int s)
	{
		SetToggleState(s);
	}

	public void SetToggleState(int s)
	{
		if (s >= 0 && s < stateNames.Length)
			curState = s;
	}

	public void SetToggleState(string stateName)
	{
		for (int i = 0; i < stateNames.Length; i++)
		{
			if (string.Equals(stateNames[i], stateName, StringComparison.OrdinalIgnoreCase))
				curState = i;
		}
	}

	protected override void OnTapped()
	{
		if (stateNames.Length > 0)
			curState = (curState + 1) % stateNames.Length;
	}
}
