/*
 * Sends a WeaponType under MSG_UNLOCK_WEAPON when constructed.
 */
using UnityEngine;

public class MessageUnlockWeapon : Message
{
	public WeaponType weaponType;
	public MessageUnlockWeapon(WeaponType iWeaponType)
	{
		weaponType = iWeaponType;
		register ("MSG_UNLOCK_WEAPON");
	}
}
