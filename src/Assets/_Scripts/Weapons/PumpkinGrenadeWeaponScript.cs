/*
 * A grenade with two variants chosen by isCuteType. The plain one animates a burning fuse: the
 * spark and the fuse drop and the fuse shrinks over the time left before explosionTime. The cute
 * one sends a coin message when destroyed.
 */
using UnityEngine;
using System.Collections;

public class PumpkinGrenadeWeaponScript : GrenadeWeaponScript
{

    public bool isCuteType;

    public GameObject sparkGO;
    public GameObject fuseGO;
    public AudioClip pssSound;
    public ParticleEmitter sparkEmitter;

    private float sparkMoveY = 0.3f;
    private float WAIT_TIME = 0.5f;


    protected override void Start()
    {
        base.Start();

        if (isCuteType == false)
        {
            sparkEmitter.enabled = false;
            // The emitter stays off for the first 0.5 s. The fuse animation then spans
            // explosionTime minus 0.5, for example 2.5 s for a 3 s fuse.
            StartCoroutine(StartPssSoundSoon());
        }
    }

    private IEnumerator StartPssSoundSoon()
    {
        yield return new WaitForSeconds(WAIT_TIME);
        GHUtility.MoveBy(sparkGO, new Vector3(0, -sparkMoveY, 0), explosionTime - WAIT_TIME);
        GHUtility.MoveBy(fuseGO, new Vector3(0, -sparkMoveY, 0), explosionTime - WAIT_TIME);
        GHUtility.ScaleTo(fuseGO, new Vector3(1, 0.001f, 1), explosionTime - WAIT_TIME);

        sparkEmitter.enabled = true;
        sparkEmitter.Emit();
        GHUtility.PlaySound(pssSound, transform.position);
    }



    public override void DestroyWeapon()
    {
        if(isCuteType)
        {
            new MessageCreateCoins(1.0f, transform);
        }
        base.DestroyWeapon();
    }
}
