// Stand-in for EZ GUI's UIStateToggleBtn, a button that steps through named states (plug-in not available here).
using System;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	// The states set in the missing inspector. Names match without regard to case ("ON" finds "On");
	// a name the control doesn't have yet is added as a new state, so a blank control keeps what it is told.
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
			{
				curState = i;
				return;
			}
		}
		string[] names = new string[stateNames.Length + 1];
		Array.Copy(stateNames, names, stateNames.Length);
		names[stateNames.Length] = stateName;
		stateNames = names;
		curState = stateNames.Length - 1;
	}

	protected override void OnTapped()
	{
		if (stateNames.Length > 0)
			curState = (curState + 1) % stateNames.Length;
	}
}
