/*
 * Adds a recoil and a smoke effect to a launcher. Each FireLauncherAction briefly kicks a child
 * named RPGBack and spawns a smoke particle system parented to the launcher. The child is looked
 * up in Start, and again at firing time if it was not found then.
 */
using UnityEngine;
using System.Collections;

public class RPGLauncherScript : LauncherScript
{

    public ParticleSystem RPGBackPS;

    protected GameObject RPGBack = null;

	// Use this for initialization
	protected override void Start () {


        base.Start();

        Transform t = gameObject.transform.FindChild("RPGBack");
        if(t != null) {
            RPGBack = t.gameObject;
            
        }
	
	}
	
	// Update is called once per frame
	protected override void Update () {
	
        base.Update ();
	}



    public override void FireLauncherAction()
    {
        CockRPG();
    }

    private void CockRPG()
    {
        StartCoroutine(CockRPGHelper());
    }

    private IEnumerator CockRPGHelper()
    {
        // A second lookup covers a child that Start did not find. If it is still missing, only the
        // kick is skipped and the smoke still plays.
        if (RPGBack == null)
        {
            Debug.LogWarning("RPGBack is null");
            var tempGO = gameObject.transform.FindChild("RPGBack");
            if (tempGO != null)
            {
                RPGBack = tempGO.gameObject;
            }
        }
            
        if (RPGBack != null)
        {
            Vector3 pos = RPGBack.transform.localPosition;
            // The rest position is read at each firing, so the kick returns the part to where it
            // was. It moves down 0.1 on local y over 0.02 s, then heads back after 0.01 s.
            Vector3 RPG_BACK_POS = new Vector3(pos.x, pos.y, pos.z);

            Vector3 MOVE_AMOUNT = new Vector3(0.0f, 0.1f, 0.0f);

            GHUtility.MoveTo(RPGBack, RPG_BACK_POS - MOVE_AMOUNT, 0.02f);
            yield return new WaitForSeconds(0.01f);

            GHUtility.MoveTo(RPGBack, RPG_BACK_POS, 0.02f);
        }


        // smoke




        var smokeGO = GameController.instance.InstantiatePS(RPGBackPS.gameObject, Vector3.zero, Quaternion.identity);

        if (smokeGO != null)
        {
            // The smoke is parented first, so the local position, scale and rotation below are
            // relative to the launcher.
            smokeGO.transform.parent = gameObject.transform;
            smokeGO.transform.localPosition = new Vector3(0.012f, 1.3f, 0.0f);
            smokeGO.transform.localScale = new Vector3(1, 1, 1);


            Quaternion rotation = Quaternion.LookRotation(new Vector3(-90, 0f, 0f), new Vector3(0f, 0f, -1.0f));
            // Only the x and w components of the look rotation are kept.
            rotation.y = 0f;
            rotation.z = 0f;
            smokeGO.transform.localRotation = rotation;


            ParticleSystem smokePS = smokeGO.GetComponent<ParticleSystem>();
            smokePS.Play();
        }
    }
}
