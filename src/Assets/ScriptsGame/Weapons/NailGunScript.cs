using UnityEngine;
using System.Collections;

/*
	A Launcher Script
*/
public class NailGunLauncherScript : LauncherScript
{
	protected GameObject NailGunKnob;
	
	public float[] KNOB_START_POS = new float[3];
	public float[] KNOB_END_POS = new float[3];
	protected float[] KNOB_MOVE_POS = {0.1f, 0.1f, 0};
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
		
		// move the knob to the farthest position
		Vector3 MOVE_AMOUNT = new Vector3(KNOB_START_POS[0], KNOB_START_POS[1],0f);
    	GHUtility.MoveTo(NailGunKnob, MOVE_AMOUNT, -0.02f);
		
		// Find the game object which is the interaction hotzon.
		// When the player drags on the hotzone, the gun scripts
		// handles the user interaction
		Transform tempGO = gameObject.transform.FindChild("NailGunKnob");
		if(tempGO!=null)
		{
			NailGunKnob = tempGO.gameObject;
		}
		
		// Calculate how much to move each frame
		int nailGunAmmo = AMMO[CurrentLevel];
		KNOB_MOVE_POS[0] = (KNOB_END_POS[0]-NailGunKnob.transform.localPosition.x)/nailGunAmmo;
		KNOB_MOVE_POS[1] = (KNOB_END_POS[1]-NailGunKnob.transform.localPosition.y)/nailGunAmmo;


	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}

	public override void FireLauncherAction()
	{
		CockNailGun();
	}
	
	private void CockNailGun()
	{
		StartCoroutine(CockNailGunHelper());
	}
	
	IEnumerator CockNailGunHelper()
    {
        if (NailGunKnob == null)
        {
            Debug.LogWarning("RPGBack or PS is null");
           
            Transform tempGO = gameObject.transform.FindChild("NailGunKnob");
            if (tempGO != null)
            {
                NailGunKnob = tempGO.gameObject;
            }

        }

		
        if (NailGunKnob != null)
        {
			Vector3 MOVE_AMOUNT = NailGunKnob.transform.localPosition + new Vector3(KNOB_MOVE_POS[0], KNOB_MOVE_POS[1], 0f);

            float duration = 0.05f;
            GHUtility.MoveTo(NailGunKnob, MOVE_AMOUNT, duration);
			
			yield return new WaitForSeconds(duration);
        }

        if (ammoRemain <= 2)
        {
			// Wait for reload time before resetting the knob
            float duration = AMMO_RELOAD_TIME[CurrentLevel];
            yield return new WaitForSeconds(duration);
			
			Vector3 pos = new Vector3(KNOB_START_POS[0], KNOB_START_POS[1], -0.2f);
            GHUtility.MoveTo(NailGunKnob, pos, 0.1f);
        }
    }

}
