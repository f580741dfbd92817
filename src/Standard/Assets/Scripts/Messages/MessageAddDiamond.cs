/*
 * Carries a diamond amount for MSG_ADD_DIAMOND, optionally splitting part of it off as a diamond
 * drop.
 */
using UnityEngine;

public class MessageAddDiamond : Message {
	
	public float Amount { get; private set; }
	
	public MessageAddDiamond(float amount)
	{
		Amount = amount;
		register("MSG_ADD_DIAMOND");
	}	
	
	public MessageAddDiamond(float amount, int dropCount)
	{
		// With amount 10 and dropCount 3, a 3-diamond drop is sent first and Amount is 7; with
		// amount 2, there is no drop and Amount is 2.
		if(amount < dropCount)
		{
			Amount = amount;
		}
		else
		{
			new MessageCreateDiamonds(dropCount);
			Amount = amount - dropCount;
		}
		
		register("MSG_ADD_DIAMOND");
	}
}
