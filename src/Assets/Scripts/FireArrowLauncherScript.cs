/*
 * Swaps two string sprites so the bowstring appears to release and then reset when the launcher
 * fires.
 */
using UnityEngine;
using System.Collections;

public class   FireArrowLauncherScript : LauncherScript {
	public GameObject 		stringRelaxed;
	public GameObject 		stringStretched;
	
	protected override void Start () {
		base.Start();
		// Strings that are not assigned are looked up by child name. The relaxed one is hidden at
		// start so only the stretched string shows.
		if(stringRelaxed==null){
			Transform child = gameObject.transform.FindChild("StringRelaxed");
			if(child!=null) {
				stringRelaxed = child.gameObject;
			}
		}
		if(stringStretched==null){
			Transform child = gameObject.transform.FindChild("StringStretched");
			if(child!=null) {
				stringStretched = child.gameObject;
			}
		}
		if(stringRelaxed!=null) {
			stringRelaxed.renderer.enabled = false;
		}
	}
	
	protected override void Update () {
		base.Update();
	}
	
	public override void FireLauncherAction() {
		// Shows the relaxed string for 0.1 seconds before ReloadArrowAnimation restores the
		// stretched one; both strings must have been found by Start.
		stringStretched.renderer.enabled = false;
		stringRelaxed.renderer.enabled = true;
		StartCoroutine(ReloadArrowAnimation());
	}
	
	protected IEnumerator ReloadArrowAnimation() {
		yield return new WaitForSeconds(0.1f);
		stringStretched.renderer.enabled = true;
		stringRelaxed.renderer.enabled = false;
	}
}
