/*
 * A revolver launcher that adds part animations to the base muzzle effect on each shot. Start
 * caches the cylinder, trigger and hammer children and records the launcher's x scale as
 * orientation. FireLauncherAction emits the base particles, then starts three coroutines that move
 * each part and return it a few hundredths of a second later. Each coroutine looks up its part
 * again if Start missed it, and skips the part if it is still absent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Each level of the Items have one of this script to make it work
/// </summary>
public class MagnumLauncherScript : LauncherScript
{
	protected GameObject magnumCylinder;
	protected GameObject magnumTrigger;
	protected GameObject magnumHammer;
    protected float orientation;

	
	protected override void Start()
	{
		base.Start();
		
		// magnumCylinder
		
		Transform magnumCylinderComp = gameObject.transform.FindChild("magnumCylinder");
		if (magnumCylinderComp != null)
			magnumCylinder = magnumCylinderComp.gameObject;		

        Transform magnumTriggerComp = gameObject.transform.FindChild("magnumTrigger");
		if (magnumTriggerComp != null)
			magnumTrigger = magnumTriggerComp.gameObject;

        Transform magnumHammerComp = gameObject.transform.FindChild("magnumHammer");
		if (magnumHammerComp != null)
			magnumHammer = magnumHammerComp.gameObject;

	    // Read once at Start. An x scale of exactly -1 selects mirrored angles below; any other
	    // value uses the default ones.
	    orientation = gameObject.transform.localScale.x;
	}

	protected override void Update()
	{
		base.Update();
	}
	
	public override void FireLauncherAction()
	{
		base.FireLauncherAction();
	    AnimateMagnum();
	}

    private void AnimateMagnum()
    {
        StartCoroutine(AnimateMagnumCylinder());
        StartCoroutine(AnimateMagnumTrigger());
        StartCoroutine(AnimateMagnumHammer());
    }

    private IEnumerator AnimateMagnumCylinder()
    {
        if (magnumCylinder == null)
        {
            Transform tempGO = gameObject.transform.FindChild("magnumCylinder");
            if (tempGO != null)
            {
                magnumCylinder = tempGO.gameObject;
            }
        }
		if (magnumCylinder != null)
        {
            // Scales to orientation and then, 0.02 s later, to -orientation, so each shot leaves
            // the cylinder mirrored relative to the launcher's facing.
            GHUtility.ScaleTo(magnumCylinder, new UnityEngine.Vector3(orientation, 1, 1), 0.1f);
            yield return new WaitForSeconds(0.02f);
			GHUtility.ScaleTo(magnumCylinder, new UnityEngine.Vector3(-orientation, 1, 1), 0.1f);
	   }
    }

    private IEnumerator AnimateMagnumTrigger()
    {
        if (magnumTrigger == null)
        {
            Transform tempGO = gameObject.transform.FindChild("magnumTrigger");
            if (tempGO != null)
            {
                magnumTrigger = tempGO.gameObject;
            }
        }
		if(magnumTrigger != null)
	    {
		    // The trigger swings to -40 degrees, or to 40 when mirrored, then returns to 0 after
		    // 0.02 s.
		    float rotateAmount = -40;
		    if(orientation == -1.0)
		    {
			    rotateAmount = 40;
		    }
		    GHUtility.RotateTo(magnumTrigger, new UnityEngine.Vector3(0,0, rotateAmount), 0.2f);
            yield return new WaitForSeconds(0.02f);
		    GHUtility.RotateTo(magnumTrigger, new UnityEngine.Vector3(0,0,0), 0.2f);
	    }
    }

    private IEnumerator AnimateMagnumHammer()
    {
        if (magnumHammer == null)
        {
            Transform tempGO = gameObject.transform.FindChild("magnumHammer");
            if (tempGO != null)
            {
                magnumHammer = tempGO.gameObject;
            }
        }
		if(magnumHammer != null)
        {
		    // The hammer goes to 40 degrees, or to 140 when mirrored, and returns to 0 after 0.03
		    // s.
		    float rotateAmount = 40;
		    if(orientation == -1.0)
		    {
			    rotateAmount = 140;
		    }
            GHUtility.RotateTo(magnumHammer, new UnityEngine.Vector3(0, 0, rotateAmount), 0.1f);
            yield return new WaitForSeconds(0.03f);
			GHUtility.RotateTo(magnumHammer, new UnityEngine.Vector3(0,0,0),0.1f);
        }
    }
}
