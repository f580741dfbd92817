/*
 * Sends a message with listener type HUD, handled as _MakeSound, carrying a month that defaults to
 * 7.
 */
using UnityEngine;

public class MessageMakeSound : Message
{
	private int month = 7;	//1 to 12
	public MessageMakeSound() {
		register("HUD");
	}
	
	public int Month{
		get {
			return month;
		}
		// Values outside 1 to 12 are ignored and the previous month is kept.
		set
		{
			if (value > 0 && value < 13)
			{
				month = value;
			}
		}
	}
}
