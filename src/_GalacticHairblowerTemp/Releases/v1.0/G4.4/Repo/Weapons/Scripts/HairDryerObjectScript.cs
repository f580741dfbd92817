/*
 * A held hair-dryer object. While the player drags it, physics is switched on and it aims at the
 * current boss; once released it becomes kinematic and stops turning. Each call to
 * rotateTowardsBoss refreshes the boss head and body from GameController. It mirrors the tk2d
 * sprite horizontally when the object crosses the head's x position, then rotates toward the point
 * midway between head and body.
 */
using UnityEngine;

public class HairDryerObjectScript : MonoBehaviour
{
    public GameObject bulletPrefab;
    protected BodyPart bossBody;
    protected BodyPart bossHead;
    /// <summary>
    /// Records which side of the head the sprite faces, so x scale is negated only when the object
    /// crosses sides, not every frame. It starts false, meaning the left side.
    /// </summary>
    bool onRight;
    float countdownToFire;

    protected void Start()
    {
    }

    protected virtual void Awake()
    {
    }
	
	// Update is called once per frame
    protected virtual void Update()
    {
        // Requires a GHDraggableObject on the same object.
        if( this.GetComponent<GHDraggableObject>().isBeingDragged )
        {
            this.rigidbody.isKinematic = false;
            rotateTowardsBoss();
        }
        else
        {
            this.rigidbody.isKinematic = true;
            return;
        }
    }

    protected void rotateTowardsBoss()
    {
        if(GameController.instance != null && GameController.instance.currentBossRef != null)
        {
            bossHead = GameController.instance.currentBossRef.head;
            bossBody = GameController.instance.currentBossRef.body;
        }
        // If the boss reference is gone, the head and body from the last call are kept, so aiming
        // continues toward their old positions.
        if (bossHead != null)
        {
            if(transform.position.x >= bossHead.transform.position.x && !onRight)
            {
                Vector3 newScale = new Vector3(
                        -this.GetComponent<tk2dSprite>().scale.x,
                        this.GetComponent<tk2dSprite>().scale.y,
                        this.GetComponent<tk2dSprite>().scale.z
                    );
                this.GetComponent<tk2dSprite>().scale = newScale;
                onRight = true;
            }
            else if (transform.position.x < bossHead.transform.position.x && onRight)
            {
                Vector3 newScale = new Vector3(
                        -this.GetComponent<tk2dSprite>().scale.x,
                        this.GetComponent<tk2dSprite>().scale.y,
                        this.GetComponent<tk2dSprite>().scale.z
                    );
                this.GetComponent<tk2dSprite>().scale = newScale;
                onRight = false;
            }

            // The target is the midpoint of head and body. Example: head at (0,4) and body at
            // (0,2) give (0,3).
            Vector3 targetPosition =
                (bossHead.transform.position - bossBody.transform.position) * 0.5f +
                bossBody.transform.position;

            Vector3 lookDirection = targetPosition - transform.position;
            // Within 1 unit of the target (a squared distance of 1), the previous rotation is
            // kept.
            if (lookDirection.sqrMagnitude > 1.0f)
            {
                // The look rotation uses -Z as up; its x and y parts are then zeroed, leaving only
                // the z and w components.
                Quaternion lookRotation = Quaternion.LookRotation(-lookDirection, new Vector3(0, 0, -1));
                lookRotation.x = 0.0f;
                lookRotation.y = 0.0f;
                transform.rotation = lookRotation;
            }
        }
    }
}
