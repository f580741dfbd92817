/*
 * Sends a weapon GameObject paired with a WeaponArray under MSG_ADD_WEAPON_ARRAY, at construction.
 */
using UnityEngine;

public class MessageAddWeaponToArray : Message
{
	public MessageAddWeaponToArray(WeaponArray iTheArray, GameObject iWeaponGameObject)
	{
		theArray = iTheArray;
		weaponGameObject = iWeaponGameObject;
		register("MSG_ADD_WEAPON_ARRAY");
	}
	
	public WeaponArray theArray { get; private set; }
	public GameObject weaponGameObject;
}
