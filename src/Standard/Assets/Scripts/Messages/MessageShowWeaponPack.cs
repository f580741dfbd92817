/*
 * Sends a StoreItem under MSG_SHOW_WEAPON_PACK when constructed.
 */
using UnityEngine;

public class MessageShowWeaponPack : Message
{
	public StoreItem storeItem;
	public MessageShowWeaponPack(StoreItem iStoreItem)
	{
		storeItem = iStoreItem;
		register ("MSG_SHOW_WEAPON_PACK");
	}
}
