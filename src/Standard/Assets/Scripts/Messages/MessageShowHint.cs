/*
 * Requests a hint either by ID or by literal text under MSG_SHOW_HINT; the unused form is marked
 * with an empty string or an ID of -1.
 */
using UnityEngine;

public class MessageShowHint : Message
{

	public int hintID;
	public string hintString;
	public TutorialType tutorialType;

	public MessageShowHint(int iHintID, TutorialType iTutorialType)
	{
		hintID = iHintID;
		hintString = string.Empty;
		tutorialType = iTutorialType;
	
		register("MSG_SHOW_HINT");
	}
	
	public MessageShowHint(string iHintString, TutorialType iTutorialType)
	{
		hintID = -1;
		hintString = iHintString;
		tutorialType = iTutorialType;
	
		register("MSG_SHOW_HINT");
	}
}
