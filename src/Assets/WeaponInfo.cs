/*
 * Holds one weapon's type, category, name per language, current and maximum level, and coin and
 * money costs.
 */
using UnityEngine;

// One row of Documents/WeaponInfo (GameController.CreateAllWeaponsInfo).
public class WeaponInfo
{
	public	WeaponType WeaponType;
	public	WeaponCategory WeaponCategory;
	public	string[] WeaponName = new string[GHConst.LANGUAGE_COUNT];
	public	int CurrentLevel;
	public	int MaxLevel;
	public	float[] CostCoin;
	public	float CostRealMoney;
}
