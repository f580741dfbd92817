/*
 * A slashing weapon, drawn as two animated blades, that keeps turning to face the boss head and
 * snips continuously. During a slash, each contact launches the object, damages the boss, and
 * either cuts the hair or shows a wound effect. Start picks the look once: a roughly 1 in 18 roll
 * makes a steel pair with fixed sprites, otherwise the sprites follow the office saved as last
 * used, remembered in MemoryOffice. WeaponAction compares that remembered office with the current
 * one on touch begin and move and swaps the blade sprites when it changed. OnTriggerEnter passes
 * the base class's slash, count and cooldown gates before any effect, and DoShaveExplosion spawns
 * the chosen effect at the blade tip.
 */
using UnityEngine;
[AddComponentMenu("GalaxyHair2D/Weapon/ScissorsWeapon")]
public class ScissorWeaponScript : SlashWeaponScript
{
    /// <summary>
    /// Time of the last re-aim, compared against updateTime in Update.
    /// </summary>
    private double timestamp;

    public GameObject prefabWoundExplosion;
    public GameObject prefabHairExplosion;
    public GameObject bladeHinge1;
    public GameObject bladeHinge2;
    public GameObject blade1;
    public GameObject blade2;
    /// <summary>
    /// Current opening of the blades in degrees, stepped by 5 between 0 and 30 in Update.
    /// </summary>
    private int bladeAngle;
    /// <summary>
    /// Set once in Start. A steel pair keeps its sprites, because WeaponAction skips office-based
    /// swaps for it, and it can build the first-cut coin message.
    /// </summary>
    private bool isSteelScissor;
    /// <summary>
    /// Seconds between re-aims at the boss head (0.02 s).
    /// </summary>
    private double updateTime = 2.0E-2;
    /// <summary>
    /// True while the blades are opening, false while they are closing.
    /// </summary>
    private bool bladeDirection = true;
    /// <summary>
    /// Cleared after the first top-side head cut of a steel pair, so the coin message is built only
    /// once.
    /// </summary>
    private bool firstCut = true;
    /// <summary>
    /// Office whose sprites are currently shown; it stays at its default value for a steel pair.
    /// </summary>
    private Office MemoryOffice;

    public GameObject scissorPoint;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // The value is uniform in [1, 10], so the < 1.5 test below passes with probability 0.5 /
        // 9, about 5.6 %.
        float _random = Random.Range(1f, 10f);
        int spriteId = 0;
        if (_random < 1.5f)
        {
            isSteelScissor = true;
            tk2dSprite thisSprite = blade1.GetComponent<tk2dSprite>() as tk2dSprite;
            if (thisSprite != null)
            {
                // A returned id of 0 is treated as not found, which leaves the current sprite
                // unchanged.
                spriteId = thisSprite.GetSpriteIdByName("scissorsb1");
            }

            if (spriteId != 0)
            {
                thisSprite.spriteId = spriteId;
            }

            thisSprite = blade2.GetComponent<tk2dSprite>() as tk2dSprite;
            if (thisSprite != null)
            {
                spriteId = thisSprite.GetSpriteIdByName("scissorsb2");
            }

            if (spriteId != 0)
            {
                thisSprite.spriteId = spriteId;
            }
        }
        else
        {
            // Only AmberModern gets different sprites here; any other office keeps the sprites set
            // up on the prefab.
            Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
            if (currentOffice == Office.AmberModern)
            {
                tk2dSprite thisSprite = blade1.GetComponent<tk2dSprite>() as tk2dSprite;
                if (thisSprite != null)
                {
                    spriteId = thisSprite.GetSpriteIdByName("scissorsc1");
                }

                if (spriteId != 0)
                {
                    thisSprite.spriteId = spriteId;
                }

                thisSprite = blade2.GetComponent<tk2dSprite>() as tk2dSprite;
                if (thisSprite != null)
                {
                    spriteId = thisSprite.GetSpriteIdByName("scissorsc2");
                }

                if (spriteId != 0)
                {
                    thisSprite.spriteId = spriteId;
                }
            }

            // Remembered so that WeaponAction swaps sprites only when the saved office changes
            // later.
            MemoryOffice = currentOffice;
        }
    }

    protected override void Update()
    {
        base.Update();

        // Re-aims at most once per updateTime instead of every frame.
        if (Time.fixedTime - timestamp > updateTime)
        {
            timestamp = Time.time;
            Vector3 t = GameController.instance.currentBossRef.head.transform.position - transform.position;
            // The rotation looks along the offset with -z as up, then the quaternion's x and y are
            // zeroed. This keeps only the turn about the z axis, so the weapon stays flat in the
            // 2D plane while pointing at the head.
            Quaternion rot = Quaternion.LookRotation(t, new Vector3(0f, 0f, -1f));
            rot.x = 0f;
            rot.y = 0f;
            transform.rotation = rot;
        }

        // Per-frame snip cycle: 6 frames opening to 30 degrees, one frame to switch direction, 6
        // frames closing to 0, and one frame to switch back. A full snip therefore takes 14 frames
        // whatever the frame rate. The two hinges turn by opposite amounts so the blades open
        // symmetrically.
        if (this.bladeDirection)
        {
            if (this.bladeAngle < 30)
            {
                this.bladeAngle += 5;
                bladeHinge1.transform.Rotate(0, 0, 5, Space.Self);
                bladeHinge2.transform.Rotate(0, 0, -5, Space.Self);
            }
            else
            {
                this.bladeDirection = false;
            }
        }
        else
        {
            if (this.bladeAngle > 00)
            {
                this.bladeAngle -= 5;
                bladeHinge1.transform.Rotate(0, 0, -5, Space.Self);
                bladeHinge2.transform.Rotate(0, 0, 5, Space.Self);
            }
            else
            {
                bladeDirection = true;
            }
        }
    }

    protected override void OnTriggerEnter(Collider icollider)
    {
        // Hits count only while slashing, below the explosion limit (-1 means unlimited), and
        // after the cooldown has run out.
        if (isSlashing)
        {
            if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
            {
                if (explosionCoolDownTimer <= 0)
                {
                    GameObject othergo = icollider.gameObject;
                    // The cooldown restarts as soon as these gates pass, even if the tag check
                    // below then rejects the object.
                    explosionCoolDownTimer = explosionCoolDown;
                    if (othergo.tag == "BodyPart" || !canOnlySlashBoss)
                    {
                        Vector3 vgo = icollider.rigidbody.velocity;
                        // Guarantees an upward kick. With launchSpeed 5, an upward speed of 2
                        // becomes 5 and a speed of 8 becomes 13.
                        if (vgo.y <= launchSpeed)
                        {
                            vgo.y = launchSpeed;
                        }
                        else
                        {
                            vgo.y += launchSpeed;
                        }

                        // Kinematic bodies are moved by script, so their velocity is left alone.
                        if (!othergo.rigidbody.isKinematic)
                        {
                            othergo.rigidbody.velocity = vgo;
                        }

                        if (GetCurrentExplosionPrefab() != null)
                        {
                            DoExplosion(this.explosionRadius, this.explosionForce, this.explosionUpwardMult, this.scissorPoint.transform.position);
                        }

                        if (othergo.tag == "BodyPart")
                        {
                            GHUtility.PlaySound(this.collideBossSounds, this.transform.position);
                            SendBossDamage(icollider);
                            // A hit on the body doubles the launch velocity. A hit on any other
                            // part passes the same velocity to the boss body, so the whole boss is
                            // knocked.
                            if (othergo.name == "body")
                            {
                                if (!othergo.rigidbody.isKinematic)
                                {
                                    othergo.rigidbody.velocity = vgo * 2.0f;
                                }

                                this.DoShaveExplosion(this.scissorPoint.transform.position, this.prefabWoundExplosion);
                            }
                            else
                            {
                                GameObject go2 = GameController.instance.currentBossRef.body.gameObject;
                                if (!go2.rigidbody.isKinematic)
                                {
                                    go2.rigidbody.velocity = vgo;
                                }
                            }

                            if (othergo.name == "head")
                            {
                                // The weapon's side of the head's centre decides the result: below
                                // gives a wound effect, above tries a haircut. At exactly the same
                                // height neither happens.
                                if (transform.position.y < othergo.transform.position.y)
                                {
                                    this.DoShaveExplosion(this.scissorPoint.transform.position, this.prefabWoundExplosion);
                                }
                                else if (transform.position.y > othergo.transform.position.y)
                                {
                                    if (isSteelScissor && firstCut)
                                    {
                                        MessageCreateCoins message = new MessageCreateCoins(10f);
                                        firstCut = false;
                                    }

                                    BodyPartHead BodyPartHeadScript = othergo.GetComponent<BodyPartHead>() as BodyPartHead;

                                    // Returns whether the hair style actually changed; the hair
                                    // effect is shown only then, otherwise a wound effect.
                                    bool hairStyleChanged = BodyPartHeadScript.ScissorSetHairStyle();
                                    if (hairStyleChanged)
                                    {
                                        this.DoShaveExplosion(this.scissorPoint.transform.position, this.prefabHairExplosion);
                                    }
                                    else
                                    {
                                        this.DoShaveExplosion(this.scissorPoint.transform.position, this.prefabWoundExplosion);
                                    }
                                }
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

        // Toggling the other collider off and on restarts its trigger contact, so a collider that
        // stays inside the blades can enter again. This also runs for rejected contacts.
        icollider.enabled = false;
        icollider.enabled = true;
    }

    /// <summary>
    /// Spawns the given particle prefab at the point, then plays the explosion sounds and adds wall
    /// remains at the unshifted position. The effect is spawned only while prefabHairExplosion is
    /// assigned, whichever prefab is passed in.
    /// </summary>
    public virtual void DoShaveExplosion(Vector3 iPosition, GameObject iExplosionPrefab)
    {
        Vector3 position = iPosition;
        if (destroyAnimationInFrontOfBoss)
        {
            // Fixed depth that places the effect in front of the boss.
            position.z = -0.7f;
        }

        if (this.prefabHairExplosion != null)
        {
            GameController.instance.InstantiatePS(iExplosionPrefab, position, Quaternion.identity);
        }

        GHUtility.PlaySound(this.explosionSounds, iPosition);
        this.AddWallRemains(iPosition);
    }

    /// <summary>
    /// Base handling runs first. A touch start or move then keeps the repeating snip sound on and
    /// refreshes the blade sprites if the saved office changed since MemoryOffice was recorded. A
    /// touch end turns the sound off.
    /// </summary>
    public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        base.WeaponAction(iTouchEndedPosition, iTouchType);
        if (iTouchType == TouchType.OnBegan)
        {
            this.GetComponent<AudioRepeat>().isEnabled = true;
            // Steel scissors keep the sprites chosen in Start.
            if (!isSteelScissor)
            {
                Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
                if (this.MemoryOffice != currentOffice)
                {
                    int spriteId = 0;
                    // AmberModern uses the 'c' sprites; every other office switches back to the
                    // plain pair.
                    if (currentOffice == Office.AmberModern)
                    {
                        tk2dSprite thisSprite = this.blade1.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissorsc1");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }

                        thisSprite = this.blade2.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissorsc2");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }
                    }
                    else
                    {
                        tk2dSprite thisSprite = blade1.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissors1");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }

                        thisSprite = blade2.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissors2");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }
                    }

                    this.MemoryOffice = currentOffice;
                }
            }
        }

        // Same refresh as for OnBegan, so an office change is picked up while dragging.
        if (iTouchType == TouchType.OnMoved)
        {
            this.GetComponent<AudioRepeat>().isEnabled = true;
            if (!isSteelScissor)
            {
                Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
                if (this.MemoryOffice != currentOffice)
                {
                    int spriteId = 0;
                    if (currentOffice == Office.AmberModern)
                    {
                        tk2dSprite thisSprite = this.blade1.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissorsc1");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }

                        thisSprite = this.blade2.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissorsc2");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }
                    }
                    else
                    {
                        tk2dSprite thisSprite = this.blade1.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissors1");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }

                        thisSprite = this.blade2.GetComponent<tk2dSprite>() as tk2dSprite;
                        if (thisSprite != null)
                            spriteId = thisSprite.GetSpriteIdByName("scissors2");
                        if (spriteId != 0)
                        {
                            thisSprite.spriteId = spriteId;
                        }
                    }

                    this.MemoryOffice = currentOffice;
                }
            }
        }

        if (iTouchType == TouchType.OnEnded)
        {
            this.GetComponent<AudioRepeat>().isEnabled = false;
        }
    }
}
