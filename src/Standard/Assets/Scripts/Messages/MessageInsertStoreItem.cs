/*
 * Sends a StoreItem with its StoreCategory under MSG_INSERT_STORE_ITEM; handlers are called as
 * _InsertStoreItem.
 */
using UnityEngine;

public class MessageInsertStoreItem : Message
{
		#region InstanceProperties

		public StoreItem storeItem { get; private set; }
		public StoreCategory storeCategory { get; private set; }
	
		#endregion
	
		#region Constructors
	
		public MessageInsertStoreItem(StoreCategory iStoreCategory, StoreItem iStoreItem)
		{
				storeItem = iStoreItem;
				storeCategory = iStoreCategory;
				register("MSG_INSERT_STORE_ITEM");
		}
	
		#endregion

}
