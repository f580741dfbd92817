/*
 * Explodes a gas tank in four steps: it spawns the explosion effect, pushes and detonates every
 * collider within the radius, sends level-scaled damage to the boss's main body part, and flashes
 * a bright light through the ForegroundController that Start looks up.
 */
using UnityEngine;

public class GasTankWeaponScript : FruitWeaponScript
{
    private ForegroundController foregroundController;

    public GasTankWeaponScript()
    {
    }

    protected override void Start()
    {
        base.Start();
        // This is looked up by path once in Start, and DoExplosion uses it at its end, so an
        // explosion that runs before Start would fail there.
        foregroundController = GameObject.Find("Controllers/PlaySceneController").GetComponent<ForegroundController>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        // this is for test only
        if (Input.GetKeyDown("r")) {
            Debug.Log("testing r: explode gas tank");
            DoExplosion(explosionRadius, explosionForce, explosionUpwardMult, transform.position);
        }
    }
    
    public override void DoExplosion (float iRadius, float iPower, float iUpwardMult, Vector3 iPosition) {
        Vector3 newPos = iPosition;
        // Only the spawned effect moves to z = -0.7; the overlap sphere and the force still use
        // iPosition.
        if (destroyAnimationInFrontOfBoss) {
            newPos.z = -0.7f;
        }

        GHUtility.PlaySound(explosionSounds[0]);
        GHUtility.PlaySound(explosionSounds[0]);
        
        if (GetCurrentExplosionPrefab() != null) {
            Instantiate(GetCurrentExplosionPrefab(), newPos, Quaternion.identity);
        }
        
        Collider[] cols = Physics.OverlapSphere(iPosition, iRadius);
        foreach (Collider c in cols) {
            if (!c) {
                continue;
            }
            
            if (c.rigidbody) {
                c.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
            }
            DetonateObject(c.gameObject);
            
            if (c.tag == "BodyPart") {
                BodyPart bodyPartScript = c.GetComponent<BodyPart>();
                // Only the Body part takes damage here; other tagged parts get force and
                // detonation but no damage message.
                if (bodyPartScript.bodyPartType == BodyPartType.Body) {
                    new MessageAttackBoss(bodyPartScript, damage[currentLevel], weaponType, woundType, coinsPerHit[currentLevel], criticalMultiplier);
                    print("seind to body:" + damage[currentLevel]);
                }
            }
        }
        
        foregroundController.ShowBrightLight(1.0f, 0.2f, 0.1f, 1.0f);
    }
}
