/*
 * A salon chair that slides between a rest position and an active position, offset by
 * positionOffset, each time the player drags it, and that can seat the boss while active. Update
 * reads drag flags every frame. If the boss body or head is held inside the trigger for longer
 * than timeUntilBossInChair, the boss is seated: the body snaps to the chair, the body and feet
 * become kinematic, and the feet are locked. Dragging the seated boss away, or dragging the chair
 * back, calls detachBoss to give the parts physics again. Dragging the chair top starts an
 * animation that blocks all boss interaction until it finishes. The flags chairReleased and
 * bossReleased require a drag to end before a new drag counts, so one long drag cannot toggle
 * twice.
 */
using UnityEngine;

public class SalonChairWeaponScript : WeaponScript 
{
    public Vector3 positionOffset = Vector3.zero;
    public bool isActive;

    /// <summary>
    /// This is a world position when the chair has no parent and a local one otherwise. Update
    /// compares it with localPosition, which equals the world position when there is no parent.
    /// </summary>
    private Vector3 initialPosition;
    public bool inPosition;

    public float timeUntilBossInChair = 0.1f;
    private float elapsedTimeBossHeldInChair;

    private bool bossInTriggerZone;
    private bool bossIsInChair;
    /// <summary>
    /// Both release flags start true, so the very first drag is accepted.
    /// </summary>
    private bool bossReleased = true;
    private bool chairReleased = true;

    private bool isHairAnimating;

    public Vector3 bossHeadPositionOffset = Vector3.zero;
    public Vector3 bossBodyPositionOffset = Vector3.zero;

    protected override void Start()
    {
        if (transform.parent == null)
        {
            initialPosition = transform.position;
        }
        else
        {
            initialPosition = transform.localPosition;
        }

        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        // This re-arms chair toggling only on a frame where the chair is not being dragged.
        if(GetComponent<GHDraggableObject>().isBeingDragged == false)
        {
            chairReleased = true;
        }

        if (isActive)
        {
            if (inPosition == false)
            {
                // A squared distance below 0.25 means the chair is within 0.5 units of the target.
                // For example, a remaining gap of (0.3, 0.3, 0) gives 0.18, which counts as
                // arrived.
                if ((transform.localPosition - (initialPosition + positionOffset)).sqrMagnitude < 0.25f)
                {
                    inPosition = true;
                    // While active, the trigger is re-centred at x 0 and made 1 unit deep. At rest
                    // it is set to x -0.3 and 14 deep.
                    GetComponent<BoxCollider>().isTrigger = true;

                    //resize collider for boss hit detection
                    BoxCollider collider = GetComponent<BoxCollider>();
                    Vector3 center = collider.center;
                    center.x = 0f;
                    collider.center = center;

                    Vector3 size = collider.size;
                    size.z = 1f;
                    collider.size = size;
                }
            }
            else
            {
                //chair top is animating for TEXTURE INJECTION, do not allow boss to interact with chair until finished
                if(isHairAnimating == true)
                {
                    // The chair top is polled each frame until its animation stops. Only then can
                    // the top be dragged again and the boss be touched.
                    if(GetComponentInChildren<salonChairTopScript>().isTopAnimating() == false)
                    {
                        isHairAnimating = false;
                        GetComponentInChildren<salonChairTopScript>().gameObject.GetComponent<GHDraggableObject>().isDraggable = true;
                    }
                }
                else if (bossIsInChair)
                {
                    // bossReleased is false right after seating, so the drag that placed the boss
                    // cannot pull it straight back out. It becomes true once neither part is being
                    // dragged.
                    if(bossReleased)
                    {
                        if (bossBody.GetComponent<GHDraggableObject>().isBeingDragged || bossHead.GetComponent<GHDraggableObject>().isBeingDragged)
                        {
                            print("Boss dragged from chair");

                            detachBoss();
                            // This undoes the setTopPartZ(true) call made when the boss was
                            // seated.
                            GetComponentInChildren<salonChairTopScript>().setTopPartZ(false);
                        }
                    }

                    if(bossBody.GetComponent<GHDraggableObject>().isBeingDragged == false && bossHead.GetComponent<GHDraggableObject>().isBeingDragged == false)
                    {
                        bossReleased = true;
                    }

                    //check to see if the chair top was dragged, triggering the injection
                    if (GetComponentInChildren<salonChairTopScript>().gameObject.GetComponent<GHDraggableObject>().isBeingDragged)
                    {
                        print("Chair Top Clicked, start animation");
                        lockFeet();
                        isHairAnimating = true;
                        GetComponentInChildren<salonChairTopScript>().gameObject.GetComponent<GHDraggableObject>().isDraggable = false;
                        GetComponentInChildren<salonChairTopScript>().startAnimation(bossHead);
                        GHUtility.PlaySound(explosionSounds[0]);
                    }
                }
                else
                {
                    if (bossInTriggerZone)
                    {
                        if (bossBody.GetComponent<GHDraggableObject>().isBeingDragged || bossHead.GetComponent<GHDraggableObject>().isBeingDragged)
                        {
                            // The timer only grows while the boss is in the zone and being
                            // dragged. OnTriggerExit and detachBoss reset it. With the default 0.1
                            // and frames of about 0.0167 s, it passes the limit on roughly the
                            // seventh frame.
                            elapsedTimeBossHeldInChair += Time.deltaTime;

                            if (elapsedTimeBossHeldInChair > timeUntilBossInChair)
                            {
                                print("Boss being placed in chair");

                                bossReleased = false;

                                bossIsInChair = true;

                                Vector3 temp = transform.position + bossBodyPositionOffset;
                                // Only x and y come from the chair plus offset. The body keeps its
                                // own depth.
                                temp.z = bossBody.transform.position.z;
                                bossBody.transform.position = temp;

                                bossBody.transform.localRotation = Quaternion.identity;
                                bossBody.rigidbody.isKinematic = true;

                                lockFeet();

                                GetComponentInChildren<salonChairTopScript>().setTopPartZ(true);
                            }
                            // Returning here skips the chair-drag check below while the boss is
                            // held over the chair, whether or not the timer has run out yet.
                            return;
                        }
                    }

                    // The chair is only sent back if a previous drag has ended since the last
                    // toggle.
                    if (chairReleased && GetComponent<GHDraggableObject>().isBeingDragged)
                    {
                        print("deactivate salon chair");

                        detachBoss();

                        isActive = false;
                        inPosition = false;
                        chairReleased = false;

                        GetComponent<BoxCollider>().isTrigger = false;

                        // inPosition stays false until the rest-position distance check in the
                        // inactive branch sees the chair arrive.
                        GHUtility.MoveTo(gameObject, initialPosition, 0.4f);

                        playSwingSound();
                    }
                }
            }
        }
        else
        {
            if (inPosition)
            {
                if (chairReleased && GetComponent<GHDraggableObject>().isBeingDragged)
                {
                    print("activate salon chair");
                    inPosition = false;
                    isActive = true;
                    chairReleased = false;

                    
                    GetComponent<BoxCollider>().isTrigger = false;

                    // With no parent, the target is the current world position plus the offset.
                    // With a parent, it is the stored local rest position plus the offset.
                    if (transform.parent == null)
                    {
                        GHUtility.MoveTo(gameObject, transform.position + positionOffset, 0.4f);
                    }
                    else
                    {
                        GHUtility.MoveTo(gameObject, initialPosition + positionOffset, 0.4f);
                    }
                    playSwingSound();
                }
            }
            else
            {
                // This is the same 0.5-unit arrival test, measured against the rest position.
                if ((transform.localPosition - initialPosition).sqrMagnitude < 0.25f)
                {
                    inPosition = true;
                    GetComponent<BoxCollider>().isTrigger = true;

                    //resize collider for boss hit detection
                    BoxCollider collider = GetComponent<BoxCollider>();
                    Vector3 center = collider.center;
                    center.x = -0.3f;
                    collider.center = center;

                    Vector3 size = collider.size;
                    size.z = 14f;
                    collider.size = size;
                }
            }
        }
    }

    private void lockFeet()
    {
        // The offset starts as (0.225, 0.3, 0.3). The left foot goes to body minus that. After y
        // and z are negated, the right foot goes to body plus (0.225, -0.3, -0.3). So both feet
        // sit 0.3 below the body and 0.3 back in z, 0.225 to either side.
        Vector3 offset = Vector3.one * 0.3f;
        offset.x *= 0.75f;
        GameController.instance.currentBossRef.leftFoot.transform.position = bossBody.transform.position - offset;
        GameController.instance.currentBossRef.leftFoot.transform.rotation = Quaternion.identity;
        GameController.instance.currentBossRef.leftFoot.rigidbody.isKinematic = true;

        offset.y *= -1;
        offset.z *= -1;

        GameController.instance.currentBossRef.rightFoot.transform.position = bossBody.transform.position + offset;
        GameController.instance.currentBossRef.rightFoot.transform.rotation = Quaternion.identity;
        GameController.instance.currentBossRef.rightFoot.rigidbody.isKinematic = true;
    }

    public void playSwingSound()
    {
        GHUtility.PlaySound(creationSounds[0]);
    }

    public void detachBoss()
    {
        bossIsInChair = false;
        // Resetting the timer means seating again needs a fresh, full hold.
        elapsedTimeBossHeldInChair = 0;

        if (bossHead != null)
        {
            bossHead.rigidbody.isKinematic = false;
        }

        if (bossBody != null)
        {
            bossBody.rigidbody.isKinematic = false;
        }

        // Each part is null-checked before it is released, because OnDestroy also calls this
        // method.
        if (GameController.instance.currentBossRef.rightFoot != null)
        {
            Vector3 temp = GameController.instance.currentBossRef.rightFoot.transform.position;
            // Both feet are moved to z -0.49 before their physics is turned back on.
            temp.z = -0.49f;
            GameController.instance.currentBossRef.rightFoot.transform.position = temp;
            GameController.instance.currentBossRef.rightFoot.rigidbody.isKinematic = false;
        }

        if (GameController.instance.currentBossRef.leftFoot != null)
        {
            Vector3 temp = GameController.instance.currentBossRef.leftFoot.transform.position;
            temp.z = -0.49f;
            GameController.instance.currentBossRef.leftFoot.transform.position = temp;
            GameController.instance.currentBossRef.leftFoot.rigidbody.isKinematic = false;
        }
    }

    protected void OnTriggerEnter(Collider icollider)
    {
        if (isBossCollider(icollider))
        {
            bossInTriggerZone = true;
        }
    }

    private bool isBossCollider(Collider c)
    {
        // Matching by transform means only the body's or head's own colliders count, not colliders
        // on their children.
        return (bossBody != null && c.transform == bossBody.transform) || (bossHead != null && c.transform == bossHead.transform);
    }

    protected void OnTriggerExit(Collider iCollider)
    {
        if(isBossCollider(iCollider))
        {
            bossInTriggerZone = false;
            // Leaving the zone clears the timer, so the hold must stay inside the trigger without
            // a break.
            elapsedTimeBossHeldInChair = 0;
        }
    }

    protected void OnDestroy()
    {
        // Releasing on destroy keeps the boss parts from staying kinematic after the chair is
        // gone.
        detachBoss();
    }
}
