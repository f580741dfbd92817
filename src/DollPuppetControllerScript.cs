/*
 * Makes a doll hop toward a target on a timer, mirroring its sprite to face left or right and
 * turning toward the target. Once its activation delay passes, the flagged last doll asks the
 * master to activate the dolls and registers itself as the last piece. On touching its target, it
 * spawns an effect and either reports to the master or, with no master, spawns the final piece and
 * destroys the target, then destroys itself.
 */
using UnityEngine;

public class DollPuppetControllerScript : MonoBehaviour
{
	public bool isLastDollFlag;
	public bool isAliveFlag;
	double timestamp;
	bool directionflag;
	public GameObject DollMaster;
	public GameObject jumpTarget;
	double Jumptimestamp;
	public float jumpTime = 1f;
	public int jumpFource = 500;
	public int jumpForwardForce = 500;
	public int jumpMultitude = 5;
	public int jumpRadius = 1;
	double updateTime = 0.02;
	bool  collidedFlag;
	double activatetimestamp;
	double activatetime = 5;
	public GameObject finalPiece;
	bool doneActivate;
	
	public GameObject DollActivatePS;
	
	public GameObject secondSprite;
	
	void Awake()
	{
		Jumptimestamp = Time.time;
        activatetimestamp = Time.time;

	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if (isLastDollFlag)
		{
			// Fires once, activatetime seconds (5 by default) after Awake; doneActivate stops
			// later frames from calling the master again.
			if (!doneActivate && Time.fixedTime - activatetimestamp > activatetime)
			{
				doneActivate = true;
				DollMaster.GetComponent<DollMasterControllerScript>().ActivateDolls();
				DollMaster.GetComponent<DollMasterControllerScript>().AddLastPiece(this.gameObject);
			}
		}
	
		if (isAliveFlag)
		{
			if (Time.fixedTime - Jumptimestamp > jumpTime)
			{
				Jumptimestamp = Time.time;
	
				// directionflag true means the target was last seen to the right, so the sideways
				// push is positive x; both branches push upward by jumpFource.
				if (directionflag)
				{
					gameObject.GetComponent<Rigidbody>().AddForce(jumpForwardForce, 0, 0);	
					gameObject.GetComponent<Rigidbody>().AddForce(0, jumpFource, 0);
				}
				else 
				{
					gameObject.GetComponent<Rigidbody>().AddForce(-jumpForwardForce, 0, 0);	
					gameObject.GetComponent<Rigidbody>().AddForce(0, jumpFource, 0);
				}
			}
			
			if (Time.fixedTime - timestamp > updateTime)
			{
				timestamp = Time.time;
			
				if (jumpTarget == null)
				{
					jumpTarget = DollMaster.gameObject;
				}

				// The flag check means the sprite flips only when the target crosses sides, not on
				// every tick.
				if (jumpTarget.transform.position.x > gameObject.transform.position.x && directionflag == false)
				{
					Vector3 temp = transform.localScale;
					temp.x *= -1f;
					transform.localScale = temp;
					directionflag = true;
				}
				else if (jumpTarget.transform.position.x < gameObject.transform.position.x && directionflag)
				{
					Vector3 temp = transform.localScale;
					temp.x *= -1f;
					transform.localScale = temp;
					directionflag = false;
				}
				Quaternion targetPos = Quaternion.LookRotation(jumpTarget.transform.position - transform.position, new Vector3(0,0,-1));
				// Keeping only z and w leaves a rotation about the z axis; renormalising restores
				// unit length, so z=0.6, w=0.6 becomes about 0.707 each.
				targetPos.x = 0f;
				targetPos.y = 0f;
				float targetMag = Mathf.Sqrt(targetPos.z * targetPos.z + targetPos.w * targetPos.w);
				if (targetMag > 0f)
				{
					targetPos.z /= targetMag;
					targetPos.w /= targetMag;
				}
				transform.rotation = targetPos;
			}
		}		
	}
	
	protected void OnTriggerEnter(Collider icollider)
	{
		// A live doll that has already collided ignores further triggers until the Destroy below
		// removes it.
		if (collidedFlag && isAliveFlag)
			return;
		if (isAliveFlag && icollider.gameObject == jumpTarget && !collidedFlag)
		{
			collidedFlag = true;
			if (DollActivatePS != null)
			{
				GameObject DollPS = Instantiate(DollActivatePS, jumpTarget.transform.position, Quaternion.identity) as GameObject;	
			}
			if (DollMaster != null)
			{
				DollMaster.GetComponent<DollMasterControllerScript>().updateRegroup(this.gameObject);
			}
			else
			{
				if (finalPiece != null)
				{
					GameObject newDoll = Instantiate(finalPiece, jumpTarget.transform.position, Quaternion.identity) as GameObject;	
				}
				Destroy(jumpTarget.gameObject);
			}
			Destroy(gameObject);
			
		}
	}
}
