/*
 * Sends a payload-free MSG_ADD_DIM_SCREEN message as soon as it is constructed.
 */
using UnityEngine;

public class MessageAddDimScreen : Message
{
	public MessageAddDimScreen() {
		register("MSG_ADD_DIM_SCREEN");
	}
}
