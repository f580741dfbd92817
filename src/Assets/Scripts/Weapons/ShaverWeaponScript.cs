/*
 * A slashing shaver that, like the scissors, keeps aiming at the boss head and turns slash
 * contacts into launches, damage, and either a head shave or a cut. Its body sprite follows the
 * office saved as last used. Start, a one-time pass in Update, and touch begin or move compare
 * that office with memoryOffice and call ChangeShaverSprite. A contact above the head's centre
 * shaves and sets a hair style from the current level; a contact below shows a wound. A repeating
 * sound runs from touch start until touch end or a drag ending on a menu button.
 */
using UnityEngine;

[AddComponentMenu("GalaxyHair2D/Weapon/ShaverWeapon")]
public class ShaverWeaponScript : SlashWeaponScript
{
    private double timestamp;
    /// <summary>
    /// Seconds between re-aims at the boss head.
    /// </summary>
    private double updateTime = 2.0E-2;

    public GameObject prefabWoundExplosion;
    public GameObject prefabHairExplosion;
    public GameObject shaverPoint;
    public GameObject shaverbody;
    /// <summary>
    /// Office whose sprite is shown; it starts at the enum's default value.
    /// </summary>
    private Office memoryOffice;
    /// <summary>
    /// Set once a sprite has been chosen, so Update's sprite pass runs at most once.
    /// </summary>
    private bool initializeFlag;

    protected override void Awake()
    {
        base.Awake();

        // Falls back to the first active scene object with that name when no point was assigned.
        if (shaverPoint == null)
        {
            shaverPoint = GameObject.Find("shaverPoint");
        }
    }

    protected override void Start()
    {
        base.Start();
        Office currentOffice = GameController.instance.saveFile.lastUsedOffice;

        // When the saved office equals memoryOffice's default value, nothing is set here and the
        // flag stays false. The first Update then picks the sprite.
        if (memoryOffice != currentOffice)
        {
            if (currentOffice == Office.AmberModern)
            {
                this.ChangeShaverSprite("razorbody");
                this.initializeFlag = true;
            }
            else
            {
                this.ChangeShaverSprite("shaver");
                this.initializeFlag = true;
            }
        }

        this.memoryOffice = currentOffice;
    }

    protected override void Update()
    {
        base.Update();

        // Re-aims at most every 0.02 s, keeping only the turn about the z axis, as the scissors
        // do.
        if (Time.fixedTime - timestamp > updateTime)
        {
            timestamp = Time.time;
            Vector3 t = GameController.instance.currentBossRef.head.transform.position - transform.position;
            Quaternion quat = Quaternion.LookRotation(t, new Vector3(0f, 0f, -1f));
            quat.x = 0f;
            quat.y = 0f;
            transform.rotation = quat;
        }

        // One-time pass; when the office is unchanged, it uses the plain shaver sprite.
        if (!this.initializeFlag)
        {
            Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
            if (this.memoryOffice != currentOffice)
            {
                if (currentOffice == Office.AmberModern)
                {
                    this.ChangeShaverSprite("razorbody");
                }
                else
                {
                    this.ChangeShaverSprite("shaver");
                }
            }
            else
            {
                this.ChangeShaverSprite("shaver");
            }

            this.memoryOffice = currentOffice;
            this.initializeFlag = true;
        }
    }

    /// <summary>
    /// Also stops the repeating sound when a drag ends on a menu button.
    /// </summary>
    public override void DragEndedOnMenuButton()
    {
        base.DragEndedOnMenuButton();
        this.GetComponent<AudioRepeat>().isEnabled = false;
    }

    protected override void OnTriggerEnter(Collider icollider)
    {
        if (isSlashing)
        {
            if (explosionCount < maximumExplosionTimes || maximumExplosionTimes == -1)
            {
                if (explosionCoolDownTimer <= 0)
                {
                    GameObject othergo = icollider.gameObject;
                    // The cooldown restarts once the gates pass, even if the tag check then
                    // rejects the object.
                    explosionCoolDownTimer = explosionCoolDown;
                    if (othergo.tag == "BodyPart" || !canOnlySlashBoss)
                    {
                        // Upward speed is raised to launchSpeed, or increased by launchSpeed when
                        // it is already above it.
                        Vector3 vgo = icollider.rigidbody.velocity;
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

                        if (GetCurrentExplosionPrefab() != null)
                        {
                            DoExplosion(this.explosionRadius, this.explosionForce, this.explosionUpwardMult, this.shaverPoint.transform.position);
                        }

                        if (othergo.tag == "BodyPart")
                        {
                            GHUtility.PlaySound(this.collideBossSounds, this.transform.position);
                            SendBossDamage(icollider);

                            if (othergo.name == "body")
                            {
                                if (!othergo.rigidbody.isKinematic)
                                {
                                    othergo.rigidbody.velocity = vgo * 2.0f;
                                }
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
                                // A contact below the head's centre gives a cut effect. A contact
                                // above shaves and sets the hair style from the weapon's current
                                // level. Equal height does neither.
                                if ((base.transform.position.y < othergo.transform.position.y))
                                {
                                    this.DoShaveHeadBloodExplosion(this.shaverPoint.transform.position);
                                }
                                else if (this.transform.position.y > othergo.transform.position.y)
                                {
                                    this.DoShaveHeadExplosion(this.shaverPoint.transform.position);
                                    BodyPartHead BodyPartHeadScript = othergo.GetComponent<BodyPartHead>() as BodyPartHead;
                                    float _level = Random.Range(1f, 10f);
                                    BodyPartHeadScript.ShaverSetHairStyle(this.currentLevel);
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

        // Toggling the other collider restarts its trigger contact, so a continued overlap can
        // register again.
        icollider.enabled = false;
        icollider.enabled = true;
    }

    /// <summary>
    /// Spawns the wound prefab at the point, moved to a depth in front of the boss when
    /// destroyAnimationInFrontOfBoss is set. The spawn depends on prefabHairExplosion being
    /// assigned; sound and wall remains follow in any case.
    /// </summary>
    public virtual void DoShaveHeadBloodExplosion(Vector3 iPosition)
    {
        Vector3 position = iPosition;

        if (destroyAnimationInFrontOfBoss)
        {
            position.z = -0.7f;
        }

        if (this.prefabHairExplosion != null)
        {
            GameController.instance.InstantiatePS(this.prefabWoundExplosion, position, Quaternion.identity);
        }

        GHUtility.PlaySound(this.explosionSounds, iPosition);
        this.AddWallRemains(iPosition);
    }

    /// <summary>
    /// Same as the blood variant, but spawns the hair prefab, guarded by that prefab's own null
    /// check.
    /// </summary>
    public virtual void DoShaveHeadExplosion(Vector3 iPosition)
    {
        Vector3 position = iPosition;
        if (destroyAnimationInFrontOfBoss)
        {
            position.z = -0.7f;
        }

        if (prefabHairExplosion != null)
        {
            GameController.instance.InstantiatePS(prefabHairExplosion, position, Quaternion.identity);
        }

        GHUtility.PlaySound(explosionSounds, iPosition);
        AddWallRemains(iPosition);
    }

    /// <summary>
    /// Touch begin always refreshes the sprite and records the office. Touch move refreshes the
    /// sprite only when the office differs from memoryOffice.
    /// </summary>
    public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        base.WeaponAction(iTouchEndedPosition, iTouchType);
        if (iTouchType == TouchType.OnBegan)
        {
            this.GetComponent<AudioRepeat>().isEnabled = true;
            Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
            if (currentOffice == Office.AmberModern)
            {
                this.ChangeShaverSprite("razorbody");
            }
            else
            {
                this.ChangeShaverSprite("shaver");
            }

            this.memoryOffice = currentOffice;
        }

        if (iTouchType == TouchType.OnMoved)
        {
            this.GetComponent<AudioRepeat>().isEnabled = true;
            Office currentOffice = GameController.instance.saveFile.lastUsedOffice;
            if (this.memoryOffice != currentOffice)
            {
                if (currentOffice == Office.AmberModern)
                {
                    this.ChangeShaverSprite("razorbody");
                }
                else
                {
                    this.ChangeShaverSprite("shaver");
                }
            }
        }

        if (iTouchType == TouchType.OnEnded)
        {
            this.GetComponent<AudioRepeat>().isEnabled = false;
        }
    }

    /// <summary>
    /// Sets the named sprite on shaverbody. A missing body or sprite, or an id of 0 treated as not
    /// found, leaves it unchanged.
    /// </summary>
    public void ChangeShaverSprite(string iSpriteName)
    {
        GameObject thisgo = this.shaverbody;
        if (thisgo != null)
        {
            tk2dSprite thisSprite = thisgo.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
            if (thisSprite != null)
            {
                int spriteId = thisSprite.GetSpriteIdByName(iSpriteName);
                if (spriteId != 0)
                {
                    thisSprite.spriteId = spriteId;
                }
            }
        }
    }
}
