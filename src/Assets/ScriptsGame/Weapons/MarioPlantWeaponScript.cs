/*
 * Acts as a thrown fruit-style weapon that hurts the boss on contact and, when it strikes the
 * bottom, left or right wall, spawns a head object on itself and goes dormant; collision handling
 * is its whole behaviour, since Update is empty and does not call the base Update.
 */
using UnityEngine;

/*
 * 
 * class MarioPlantWeaponScript : FruitWeaponScript
 * 
 */ 
public class MarioPlantWeaponScript : FruitWeaponScript
{
    
    private double timestamp = 0;
    private bool directionflag;
	private double updateTime = 0.02;

	/// <summary>
	/// Set only by the wall branch; once true, every later collision is ignored, so each instance
	/// spawns at most one head.
	/// </summary>
	bool isDisabled = false;
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

    }
    protected override void Start()
    {
        base.Start();
        
    }

    // Update is called once per frame
    protected override void Update()
    {
     
    }

    protected override void OnCollisionEnter(Collision collision)
    {
		if (!isDisabled)
		{
			float velocitySquareMag = collision.relativeVelocity.sqrMagnitude;
			if (collision.gameObject.tag == "BodyPart")
			{
				SendBossDamage(collision);
				GHUtility.PlaySound(collideBossSounds, transform.position);



				if (GetCurrentExplosionPrefab() != null)
				{

					// Places the effect halfway between weapon and body part, with z forced to
					// -0.7.
					Vector3 mergedPosition = (transform.position + collision.transform.position)/2f;
                mergedPosition.z = -0.7f;
                DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, mergedPosition);
            }
				
				float bodyPartBuffer = 1f;
				float destroyAnimationBuffer = 0.3f;

			}


			// add mario plant head
			if (collision.gameObject.name == "Bottom Wall" || collision.gameObject.name == "Left Wall" || collision.gameObject.name == "Right Wall")
			{

				GameObject flowerHead = (GameObject)GameObject.Instantiate(prefabFruitRemainsOnHead[0], gameObject.transform.position, Quaternion.identity);
				// Copies this weapon's level onto the head's melee part; the prefab must carry a
				// MarioPlantReferenceScript whose FlowerHead has a MeleeWeaponScript.
				flowerHead.GetComponent<MarioPlantReferenceScript>().FlowerHead.GetComponent<MeleeWeaponScript>().currentLevel = this.currentLevel;
				// Rotation follows the wall hit: -90 degrees about z for the left wall, +90 for
				// the right, none for the bottom.
				if (collision.gameObject.name == "Left Wall")
				{
					flowerHead.transform.Rotate(0, 0, -90);
				} else if (collision.gameObject.name == "Right Wall")
				{
					flowerHead.transform.Rotate(0, 0, 90);
				}
				// Parenting the head and making this body kinematic leaves both fixed where the
				// wall was hit.
				flowerHead.transform.parent = this.transform;
				this.rigidbody.isKinematic = true;
				isDisabled = true;
				setInvis();
			}
				
            }
        }

	//bye mario
	public void setInvis()
	{
		tk2dSprite sprite = this.GetComponent<tk2dSprite>();
        sprite.spriteId = 0;
	}
	
}
