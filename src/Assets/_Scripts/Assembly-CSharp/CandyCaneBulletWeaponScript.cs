/*
 * Shrinks a candy-cane bullet to a random 50–100% of its size, then fires it as one pellet of a
 * spread shot, with a sideways force that depends on its index. After a short wait it is moved out
 * of its launcher parent and its local scale is set to 1.
 */
using UnityEngine;
using System.Collections;

public class CandyCaneBulletWeaponScript : GunWeaponScript {
	//Override base functiosn for variation
    protected override void Start() {
        base.Start();
        float newScaleFactor = Random.Range(.5f, 1);

        Vector3 localScale = gameObject.transform.localScale;

        localScale *= newScaleFactor;

        gameObject.transform.localScale = localScale;

    }

    public void FireCandyCaneShotgunBullet(int iNumBullet, int iTotalBullets) {

        Transform transform = gameObject.transform;

        transform.localRotation = Quaternion.identity;
        // The muzzle's x and y are swapped, with x negated, to give the bullet's starting local
        // position under its parent.
        transform.localPosition = new Vector3(MuzzlePosition.y, -MuzzlePosition.x, MuzzlePosition.z);

        float xMultiplier = 10.0f;

        // iTotalBullets / 2 is integer division: with 5 bullets it is 2, so indices 0 to 4 get
        // offsets -2 to 2 and spread evenly to both sides. A random downward push is added, scaled
        // by mass. iTotalBullets must not be 0.
        gameObject.rigidbody.AddRelativeForce((initialForce * (iNumBullet - iTotalBullets / 2) / iTotalBullets) * xMultiplier,
                                                    -initialForce * gameObject.rigidbody.mass * Random.Range(0.0f,1.0f) , 0);

        GHUtility.PlaySound(creationSounds, transform.position);

        StartCoroutine(WaitAndReleaseParent());
    }

    IEnumerator WaitAndReleaseParent() {
        yield return new WaitForSeconds(0.02f);
        
        // Only a parent that has a LauncherScript is left; the bullet moves to the grandparent so
        // it no longer follows the launcher.
        if(gameObject.transform.parent != null && gameObject.transform.parent.gameObject.GetComponent<LauncherScript>() != null) {
            gameObject.transform.parent = gameObject.transform.parent.parent;
        }
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
