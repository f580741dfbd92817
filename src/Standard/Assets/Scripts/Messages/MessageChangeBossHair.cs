/*
 * Sends a hair type and a sequence value under MSG_CHANGE_BOSS_HAIR when constructed.
 */
using UnityEngine;

public class MessageChangeBossHair : Message
{
	public int hairType;
	public int sequenceVariable;
	public MessageChangeBossHair(int iHairType, int iSequenceValue)
	{
		hairType = iHairType;
		sequenceVariable = iSequenceValue;
		register ("MSG_CHANGE_BOSS_HAIR");
	}
}
