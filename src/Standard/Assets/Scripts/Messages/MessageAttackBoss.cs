/*
 * Describes one hit on the boss, with body part, damage, weapon, wound type and coins per hit,
 * dispatched under MSG_ATTACK_BOSS to handlers named _AttackBoss.
 */
using UnityEngine;

public class MessageAttackBoss : Message
{
	/// <summary>
	/// criticalMultiplier defaults to 0 when it is omitted.
	/// </summary>
	public MessageAttackBoss(BodyPart _bodyPart, float _damgeAmount, WeaponType _weaponType, WoundType _woundType, float _coinPerHit, float _criticalMultiplier = 0)
	{
		bodyPart = _bodyPart;
		damgeAmount = _damgeAmount;
		weaponType = _weaponType;
		woundType = _woundType;
		coinPerHit = _coinPerHit;
		criticalMultiplier = _criticalMultiplier;
		register("MSG_ATTACK_BOSS");
	}
	
	public BodyPart bodyPart { get; private set; }
	public float damgeAmount { get; private set; }
	public WeaponType weaponType { get; private set; }
	public WoundType woundType { get; private set; }
	public float coinPerHit { get; private set; }
	public float criticalMultiplier { get; private set; }
}
