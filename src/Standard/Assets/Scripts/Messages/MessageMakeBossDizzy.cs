/*
 * Sends a payload-free MSG_MAKE_BOSS_DIZZY message on construction.
 */
using UnityEngine;

public class MessageMakeBossDizzy : Message
{
	public MessageMakeBossDizzy()
	{
		register("MSG_MAKE_BOSS_DIZZY");
	}
}
