/*
 * Club that, every ballTime seconds while dragged, may request a club ball weapon.
 */
using UnityEngine;

public class ClubWeaponScript : MeleeWeaponScript
{
	float ballCoolDownTimer;
	public float ballTime = 4; 
	public float ballPercentage = 0.3f;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
		
		if (ballCoolDownTimer >= 0)
		{
			ballCoolDownTimer -= Time.deltaTime;
		}
		else
		{
			ballCoolDownTimer = ballTime;
			float roll = UnityEngine.Random.value;
			// Spawns when the roll exceeds ballPercentage, so 0.3 gives about a 70% chance per
			// check.
			if (dragger.isBeingDragged && ballPercentage < roll)
			{
				new MessageCreateWeapon(WeaponType.ClubBall, 1, new Vector3(0, 0, gameObject.transform.position.z), subType);	
			}
		}
	}
}
