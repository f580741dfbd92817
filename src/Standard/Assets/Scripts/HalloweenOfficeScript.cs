/*
 * Loops a spider prop forever, easing the spider and its string down or up over 20 seconds,
 * holding, then dropping one coin at the spider and reversing direction. On iPad the RIP sprite is
 * also moved to a fixed position.
 */
using UnityEngine;
using System.Collections;

public class HalloweenOfficeScript : MonoBehaviour {
	
	public GameObject spiderSprite;
	public GameObject stringSprite;
	public GameObject RIPSprite;
	private bool isUp;
	float animationDur = 20f;	//Spider popping up and down
	float moveY = 0.2f;	
	float bigScale = 2f;
	/// <summary>
	/// The loop waits animationDur + stopWait = 25 s per move, so one full down-and-up cycle takes
	/// 50 s.
	/// </summary>
	float stopWait = 5f;
	
	
	// Use this for initialization
	void Start () {
		StartCoroutine(PlaySpiderAnimation());
		
		if(GameController.instance.deviceType == DeviceType.iPad)
		{
			RIPSprite.transform.position = new Vector3(-3.11f, -2.03f, 0f);
		}
	}
	
	private IEnumerator PlaySpiderAnimation()
	{	
		while(true)
		{
			// isUp starts false, so the first pass moves the spider down.
			if(isUp)
			{
				// Going up undoes the down step: spider +0.4, string +0.2, and the string's Y
				// scale goes back from 2 to 1.
				GHUtility.MoveBy(spiderSprite, new Vector3(0f, moveY*2, 0f), animationDur);
				GHUtility.MoveBy(stringSprite, new Vector3(0f, moveY, 0f), animationDur);
				GHUtility.ScaleTo(stringSprite, new Vector3(1f, 1f, 1f), animationDur);
			}
			else
			{
				GHUtility.MoveBy(spiderSprite, new Vector3(0f, -moveY*2, 0f), animationDur);
				GHUtility.MoveBy(stringSprite, new Vector3(0f, -moveY, 0f), animationDur);
				GHUtility.ScaleTo(stringSprite, new Vector3(1f, bigScale, 1f), animationDur);
			}
			
			//Wait
			yield return new WaitForSeconds(animationDur+stopWait);
			
			//Flip bool
			new MessageCreateCoins(1f, spiderSprite.transform);
			isUp = !isUp;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
