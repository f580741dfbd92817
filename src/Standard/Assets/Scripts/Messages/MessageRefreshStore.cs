/*
 * Sends a payload-free MSG_REFRESH_STORE message on construction.
 */
using UnityEngine;

public class MessageRefreshStore : Message
{
	#region Constructors
	
		public MessageRefreshStore()
		{
			register("MSG_REFRESH_STORE");
		}
	
	#endregion
}
