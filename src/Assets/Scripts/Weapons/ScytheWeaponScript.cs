/*
 * A slashing weapon that faces toward the boss when a touch starts and spins in the direction it
 * is dragged. WeaponAction mirrors it on touch begin, depending on which side of the boss head the
 * touch lies, before handing the touch to the base class. Update turns the horizontal speed since
 * the last recorded x into a clamped per-frame rotation. OnTriggerEnter applies the base class's
 * slash gates before launching, damaging and flashing light.
 */
using UnityEngine;
[AddComponentMenu("GalaxyHair2D/Weapon/ScytheWeapon")]
public class ScytheWeaponScript : SlashWeaponScript
{
    /// <summary>
    /// Horizontal speed, in units per second, that must be exceeded before the scythe turns.
    /// </summary>
    public float MIN_VELOCITY_TO_FLIP = 4f;
    /// <summary>
    /// Cap, in degrees per frame, on the rotation step taken from the speed.
    /// </summary>
    private float MAX_ANGLE = 50f;
    private float lastX;
    private float velocity;
    private float initialAngle;

    protected override void Start()
    {
        base.Start();
   }

   public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
   {
        if (iTouchType == TouchType.OnBegan)
        {
            float scythePositionX = GHUtility.GetWorldPos(iTouchEndedPosition).x;
            float bossPositionX = GameController.instance.currentBossRef.head.transform.position.x;
            // A negative x scale mirrors the sprite, so the blade faces the boss when the touch
            // starts to its left.
            if (scythePositionX < bossPositionX)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

        base.WeaponAction(iTouchEndedPosition, iTouchType);
    }

    protected override void OnTriggerEnter(Collider collider)
    {
        if (isSlashing)
        {
            if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
            {
                if (explosionCoolDownTimer <= 0)
                {
                    GameObject othergo = collider.gameObject;
                    explosionCoolDownTimer = explosionCoolDown;
                    if (othergo.tag == "BodyPart" || !canOnlySlashBoss)
                    {
                        Vector3 vgo = collider.rigidbody.velocity;
                        if (vgo.y <= launchSpeed)
                        {
                            vgo.y = launchSpeed;
                        }
                        else
                        {
                            vgo.y += launchSpeed;
                        }

                        if (!othergo.rigidbody.isKinematic)
                        {
                            othergo.rigidbody.velocity = vgo;
                        }

                        // About one contact in five also flashes a short bright light.
                        if (Random.value < 0.2f)
                        {
                            GameController.instance.ShowBrightLight(0.1f, 0.001f, 0.1f, 0.01f);
                        }

                        if (GetCurrentExplosionPrefab() != null)
                        {
                            // The explosion is centred on the hit object rather than on a
                            // blade-tip point.
                            DoExplosion(this.explosionRadius, this.explosionForce, this.explosionUpwardMult, othergo.transform.position);
                        }

                        if (othergo.tag == "BodyPart")
                        {
                            GHUtility.PlaySound(this.collideBossSounds, this.transform.position);
                            SendBossDamage(collider);
                            if (othergo.name == "body")
                            {
                                if (!othergo.rigidbody.isKinematic)
                                {
                                    othergo.rigidbody.velocity = vgo * 2.0f;
                                }
                            }
                            else
                            {
                                // Hits on parts other than the body pass the launch velocity to
                                // the boss body.
                                GameObject go2 = GameController.instance.currentBossRef.body.gameObject;
                                go2.rigidbody.velocity = vgo;
                            }

                            if (showBrightLight)
                            {
                                foregroundController.ShowBrightLight(0.8f, 0.001f, 0.01f, 0.001f);
                            }
                        }
                    }
                }
            }
        }

        collider.enabled = false;
        collider.enabled = true;
    }

    protected override void Update()
    {
        base.Update();
        // This is lastX minus the current x, so moving right gives a negative speed and turns the
        // blade one way, moving left the other. Example: moving 0.1 units left in a 0.02 s frame
        // gives 5, above the default threshold of 4, so the scythe turns 5 degrees. Moving 2 units
        // in that frame gives 100, which is clamped to 50.
        float del = this.lastX - base.transform.position.x;
        float speed = del / Time.deltaTime;
        this.velocity = speed;
        if (this.velocity > MAX_ANGLE)
        {
            this.velocity = MAX_ANGLE;
        }
        else if (this.velocity < -MAX_ANGLE)
        {
            this.velocity = -MAX_ANGLE;
        }

        // lastX is updated only when the scythe turns, so slow drags accumulate distance until
        // they cross the threshold.
        if (Mathf.Abs(speed) > MIN_VELOCITY_TO_FLIP)
        {
            this.lastX = base.transform.position.x;
            base.transform.Rotate(new Vector3(0f, 0f, 1f), this.velocity);
        }
    }
}
