/*
 * Turns the gun shot into a delayed launch. FireBullet places the missile at the muzzle, plays a
 * reload sound and waits 0.1 s plus the level's hovering time; then LaunchHoveringMissile calls
 * the base FireBullet. LaunchHoveringMissile can also be called directly, and once isLaunching is
 * set it starts no further launch.
 */
using UnityEngine;
using System.Collections;

public class RPGWeaponScript : GunWeaponScript
{

    private const float OSCILLATION = 5.0f;
    private const float AUTO_ROTATE_TIME = 0.1f;

    public ParticleSystem psFire;
    public AudioClip launchSound;

    /// <summary>
    /// Hover seconds per level, indexed by currentLevel. All three entries default to zero.
    /// </summary>
    public float[] HOVERING_TIME = new float[3];

    protected GameObject RPGBack = null;

    protected float autoRotateTimer = 0;

    protected bool isLaunching = false;

	
    protected override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        

    }
	
    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }


    public override void FireBullet()
    {

        InitialHover(new Vector3(0.0f, 0.0f, 0.0f), initialForce);

    }


    protected void InitialHover(Vector3 aimPosition, float force)
    {
        

            float hoveringTime = HOVERING_TIME[currentLevel];

            StartCoroutine(HoverMissile(hoveringTime, aimPosition, force));


    }

    protected IEnumerator HoverMissile(float iDuration, Vector3 aimPosition, float force)
    {

        Transform t = gameObject.transform;
        t.localRotation = Quaternion.identity;
        // Muzzle x and y are swapped and the new y negated, so (0.2, 0.5, 0) becomes (0.5, -0.2,
        // 0).
        t.localPosition = new Vector3(MuzzlePosition.y, -MuzzlePosition.x, MuzzlePosition.z);
        t.localScale = new Vector3(1, 1, 1);

        GHUtility.PlaySound(Sound.soundGunReload2, transform.position, 0.4f);

        yield return new WaitForSeconds(AUTO_ROTATE_TIME);




        yield return new WaitForSeconds(iDuration);

        LaunchHoveringMissile(aimPosition);
    }


    // launches the missile manually by calling this method
    public void LaunchHoveringMissile(Vector3 aimPosition)
    {

        if (!isLaunching)
        {
            StartCoroutine(LaunchHoveringMissileHelper(aimPosition));
        }
    }



    protected IEnumerator LaunchHoveringMissileHelper(Vector3 aimPosition)
    {


        if (psFire != null)
        {
            psFire.startSize = 0.6f;
        }

        GHUtility.PlaySound(launchSound, gameObject.transform.position);

        // put the rpg on an actual layer
        gameObject.layer = 0;
        // Layer 0 and a non-kinematic body put the missile under physics before base.FireBullet
        // shoots it.
        gameObject.rigidbody.isKinematic = false;

        base.FireBullet();

        yield return new WaitForSeconds(AUTO_ROTATE_TIME);


        // isLaunching becomes true only after the 0.1 s wait, so the guard in
        // LaunchHoveringMissile applies from then on.
        isLaunching = true;


    }
}
