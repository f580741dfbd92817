/*
 * Requests createCount weapons of a type and subtype at a position, dispatched under
 * MSG_CREATE_WEAPON to handlers named _CreateWeapon.
 */
using UnityEngine;

public class MessageCreateWeapon : Message
{
	public MessageCreateWeapon(WeaponType _weaponType, int _createCount, Vector3 _position, int _subType)
	{
		weaponType = _weaponType;
		createCount = _createCount;
		position = _position;
		subType = _subType;
		register("MSG_CREATE_WEAPON");
	}
	
	public WeaponType weaponType { get; private set; }
	public int createCount { get; private set; }
	public Vector3 position { get; private set; }
	public int subType { get; private set; }
}
