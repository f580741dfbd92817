/*
 * Shows a random taunt on a post-it and plays an impact sound at start, then lets the post-it be
 * glued onto a target. GlueOnObject parents the post-it to the target and moves it slightly along
 * the target's local z axis. It also restarts the inherited AutoDestroyWeapon timer with
 * DESTROY_TIME_ON_BOSS. Targets tagged BodyPart also take boss damage after a tiny delay.
 * Collisions and InitialLaunch are left empty here, so only GlueOnObject attaches the post-it.
 */
using UnityEngine;
using System.Collections;

public class PostItWeaponScript : WeaponScript {

	public float[] COOL_DOWN_RAPID_CLICK = new float[] {0.4f, 0.35f, 0.3f};
	public float DESTROY_TIME_ON_BOSS = 10f;

	public SpriteText postItText;

	public bool postOnAnyObjects = true;

	bool isGluedOnObject = false;

	public PostItWeaponScript(){}

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();

		setRandomText();

		GHUtility.PlaySound (Sound.soundImpact9);
	}

	public void GlueOnObject(GameObject attachToObject){
		print ("AttachObj:" + attachToObject);

		if(attachToObject == null)
			return;

		// When postOnAnyObjects is false, only objects tagged BodyPart accept the post-it, and any
		// other object is ignored.
		if (postOnAnyObjects || attachToObject.tag == "BodyPart") {
						if (attachToObject.tag == "BodyPart") {
								StartCoroutine (SendBossDamageSoon (attachToObject));
						}

						isGluedOnObject = true;

						transform.parent = attachToObject.transform;

						Vector3 pos = transform.localPosition;
						pos.z = -0.2f;
						transform.localPosition = pos;

						// Stopping by name first cancels an earlier countdown, so gluing twice
						// leaves only one timer. The name form matters because StopCoroutine with
						// a string only stops coroutines that were also started by name.
						StopCoroutine ("AutoDestroyWeapon");
						StartCoroutine ("AutoDestroyWeapon", DESTROY_TIME_ON_BOSS);
				}
	}

	IEnumerator SendBossDamageSoon(GameObject bodyPart){
		//this must be called after glueOnObject is called
		yield return new WaitForSeconds(0.0001f);
		SendBossDamage (bodyPart.GetComponent<BodyPart> ());
	}

	public bool IsGluedOnObject(){
		return isGluedOnObject;
	}

	protected override void Update () {
		base.Update ();
	}

	protected override void OnCollisionEnter(Collision collision) {
		// you dont do anything here
	}

	public override void InitialLaunch(Vector3 aimPosition, float force) {
	}

	void setRandomText(){
		string[] texts = {
			"我很二", "踢我啊", "你放屁了", "闭嘴", "失败者", "肥佬", "笨蛋", "呆子", "秃驴", "去死", "反应迟钝","小乌龟",
			"我要妈妈","去你的","@$$","......"
		};
		int numOfTexts = texts.Length;
		// Level 0 draws from the first 5 texts, level 1 from the first 10, and any other level
		// from all 16. For example, level 1 calls Random.Range(0, 10), which gives an index from 0
		// to 9 because the int upper bound is exclusive.
		if (currentLevel == 0) {
			numOfTexts = 5;
		} else if (currentLevel == 1) {
			numOfTexts = 10;
		}
		int index = Random.Range(0, numOfTexts);
		
		postItText.Text = texts[index];
	}
	
}
