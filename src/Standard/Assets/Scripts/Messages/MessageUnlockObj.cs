/*
 * Sends an object set and index under MSG_UNLOCK_OBJ when constructed.
 */
using UnityEngine;

public class MessageUnlockObj : Message
{
	public MessageUnlockObj(int objSet, int objIndex)
	{
		this.objSet = objSet;
		this.objIndex = objIndex;
		register("MSG_UNLOCK_OBJ");
	}
	
	public int objSet { get; private set; }
	public int objIndex { get; private set; }
}
