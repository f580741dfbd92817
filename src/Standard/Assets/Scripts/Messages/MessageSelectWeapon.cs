/*
 * Sends the selected WeaponType under MSG_SELECT_WEAPON when constructed.
 */
using UnityEngine;

public class MessageSelectWeapon : Message
{
	public MessageSelectWeapon(WeaponType iWeaponType)
	{
		weaponType = iWeaponType;
		register("MSG_SELECT_WEAPON");
	}
	
	public WeaponType weaponType { get; private set; }
	
}
