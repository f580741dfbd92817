/*
 * Gives a launched boxing-glove projectile a random sprite variant and flies it toward the aim
 * point. When its trigger touches the boss object tagged "BodyPart" and named "head", it explodes,
 * may trigger a puke or dizzy reaction, sends damage, may spawn a spit effect, and then destroys
 * itself. The explosion override picks between two particle prefabs at random.
 */
using UnityEngine;

public class BoxingGloveBulletWeaponScript : WeaponScript {
	//Override base function for variation
    public int minBoxingGloveImage;

    public GameObject bossSpitPSPrefab;
    public GameObject altPSExplosion;

    public string boxingGloveImageName = "BoxingGlove";
    public int maxBoxingGloveImage = 3;

    public float chanceBossSpit = 0.2f;
    protected override void Start(){
        base.Start();

        // Random.Range with ints excludes its upper bound, so adding 1 makes maxBoxingGloveImage
        // reachable: with min 1 and max 3 the sprite is "BoxingGlove1", "BoxingGlove2" or
        // "BoxingGlove3".
        GetComponent<tk2dSprite>().spriteId = GetComponent<tk2dSprite>().GetSpriteIdByName(boxingGloveImageName + 
                    Random.Range(minBoxingGloveImage, maxBoxingGloveImage+1));
	}

	
	public override void InitialLaunch(Vector3 aimPosition,float force){
        Vector3 targetDelta = Vector3.zero;

        GameObject target = gameObject;

        targetDelta = aimPosition - target.transform.position;

        // Faces the glove along the aim direction with -z as up, then zeroes the x and y
        // quaternion parts so only the w and z components are kept.
        Quaternion targetRotation = Quaternion.LookRotation(targetDelta, new Vector3(0, 0, -1));
        targetRotation.x = 0;
        targetRotation.y = 0;

        target.transform.rotation = targetRotation;

        GHUtility.PlaySound(creationSounds, transform.position);
        aimPosition.z = -0.54f;
        // Forces z to -0.54 so the glove travels on a fixed depth plane and reaches the aim point
        // over timeToDestroy seconds.
        GHUtility.MoveTo(gameObject, aimPosition, timeToDestroy);

	}

    void OnTriggerEnter(Collider iCollider) {
        print("Boxing glove bulelt trigger");
        //check if the boss was hit
        if (iCollider.gameObject.tag == "BodyPart" && iCollider.gameObject.name == "head") {
            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, GetComponent<Collider>().transform.position);

            // The reaction needs a positive first critical multiplier and a 45% roll, then splits
            // 20/80: overall about 9% of head hits try a puke and 36% create a
            // MessageMakeBossDizzy.
            if (randomImageCriticalMultiplier.Length > 0 && Random.value < .45f && randomImageCriticalMultiplier[0] > 0) {
                if (Random.value < .2f) {
                    if (GameController.instance.currentBossRef != null) {
                        GameController.instance.currentBossRef.MakeBossPuke();
                    }
                } else {
                    new MessageMakeBossDizzy();
                }

            }
            SendBossDamage(iCollider);
            MakeBossSpit();
            Destroy(gameObject);

        }
                
    }
    public override void DoExplosion(Vector3 iPosition) {
        Vector3 emitPosition = iPosition;
        if(destroyAnimationInFrontOfBoss){
            emitPosition.z = -0.7f;
        }

        // With an alternate prefab set, 25% of explosions use it; otherwise the regular
        // prefabExplosion is used when assigned.
        if (altPSExplosion != null && Random.value < .25f) {
            GameController.instance.InstantiatePS(altPSExplosion, emitPosition, Quaternion.identity);
        } else {
            if (prefabExplosion != null) {
                GameController.instance.InstantiatePS(prefabExplosion, emitPosition, Quaternion.identity);
            }
        }

        GHUtility.PlaySound(explosionSounds, iPosition);

        AddWallRemains(iPosition);
    }

    void MakeBossSpit() {
        // Rolls against chanceBossSpit (0.2 by default), makes the boss react, and spawns the spit
        // effect 0.4 below the head, offset slightly along -z.
        if (bossSpitPSPrefab != null && Random.value < chanceBossSpit ) {
            if (bossHead != null) {
                bossHead.bossController.DoQuickSurprise();
                GameController.instance.InstantiatePS(bossSpitPSPrefab, bossHead.transform.position + Vector3.down * .4f + Vector3.back * .1f, Quaternion.identity);
            }
        }
    }
}
