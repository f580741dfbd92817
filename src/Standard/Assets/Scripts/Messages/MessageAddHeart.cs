/*
 * Sends an integer heart amount under MSG_ADD_HEART when constructed.
 */
using UnityEngine;

public class MessageAddHeart : Message
{
	public int Amount { get; private set; }
	
	public MessageAddHeart(int amount)
	{
		Amount = amount;
		register("MSG_ADD_HEART");
	}	
	
}
