/*
 * Runs the main play scene. On start it spawns the first boss, sets the HUD and main camera sizes
 * for the device, restores the saved weapon and subscribes to scene messages. Touches go to the
 * HUD first, then to office weapons and draggable objects, and finally to the weapon controller as
 * touch phases with the boss's body and head positions. A 0.2-second coroutine drives tutorial
 * hints, which share one display slot guarded by isDisplayingHint. Zoom and follow flags set by
 * the message handlers are applied to the camera in Update, and device tilt sets physics gravity
 * in FixedUpdate.
 */
using System;
using System.Collections;
using UnityEngine;
public class PlaySceneController : GHTouchableScene
{
	private const float SLOW_UPDATE_FREQUENCY = 5f;

	/// <summary>
	/// Hint indices for ShowOneHint(int). DoTutorials passes the same numbers as literals: 0 drag,
	/// 1 thumbtack, 2 aim, 3 garbage, 4 buy, 5 upgrade and 6 revive.
	/// </summary>
	private const int HINT_DRAG = 0;

	private const int HINT_THUMBTACK = 1;

	private const int HINT_AIM = 2;

	private const int HINT_GARBAGE = 3;

	private const int HINT_BUY = 4;

	private const int HINT_UPGRADE = 5;

	private const int HINT_REVIVE = 6;

	private Camera HUDCamera;

	private Camera MainCamera;

	private WeaponController weaponController;

	private OfficeController officeController;

	public BossController bossRef;

	private GameObject halloweenOfficeDeco;

	public GameObject halloweenOfficeDecoPrefab;

	/// <summary>
	/// Holds the dragged object for each touch index and is sized maxFingers + 1 in Start. A null
	/// slot means that touch is not dragging anything.
	/// </summary>
	private GHDraggableObject[] allGHDraggableObjects;

	private SpriteText hintText;

	private TextMesh hintTextTTF;

	private WeaponType currentWeapon = WeaponType.None;

	private WeaponType previousWeapon = WeaponType.None;

	/// <summary>
	/// Sets the strength of the downward pull, and FixedUpdate also scales the sideways tilt by it.
	/// </summary>
	public float GRAVITY_FORCE = 39.8f;

	private float slowMotionTimer;

	private float SLOW_MOTION_RATE = 0.2f;

	private float SLOW_MOTION_COOL_DOWN = 0.4f;

	/// <summary>
	/// Seconds between SlowUpdate calls, set to 0.2 in Start.
	/// </summary>
	private float SLOW_DELTA;

	/// <summary>
	/// Starts at -1 so the first spawned boss gets ID 0, and each spawn adds one.
	/// </summary>
	private int currentBossIndex = -1;

	/// <summary>
	/// Orthographic sizes for the normal view and the follow zoom, chosen per device in Start.
	/// </summary>
	private float ZOOM_OUT_SIZE;

	private float ZOOM_IN_SIZE;

	/// <summary>
	/// Stays false for the first 0.5 seconds after Start. touchBegan, touchMoved, touchStationary
	/// and touchEnded all return early until AllowTouchingSoon sets it.
	/// </summary>
	private bool canTouchNow;

	private bool needToDisplayHint = true;

	private float currentCameraSize;

	/// <summary>
	/// Orthographic size change per second, so a full zoom between the two sizes takes
	/// ZOOM_CAMERA_DUR seconds.
	/// </summary>
	private float zoomSpeed;

	private bool cameraIsOnPlayer;

	private Transform cameraFollowedPlayerTransform;

	/// <summary>
	/// While true, UpdateCamera keeps the black circle scaled and centred on the camera. It stays
	/// true for ZOOM_CAMERA_DUR after a follow ends, so the circle tracks the zoom-out.
	/// </summary>
	private bool needToMoveBlackCircle;

	/// <summary>
	/// True while a sniper zoom is active. It blocks boss zooms, and the same switch turns off tilt
	/// gravity.
	/// </summary>
	private bool needToMoveSniperCircle;

	private bool useGravity = true;

	/// <summary>
	/// Lets the first SelectWeapon call skip CheckAndHideWeapon.
	/// </summary>
	private bool isInitialWeaponSelect = true;

	/// <summary>
	/// Starts true so no tutorial hint appears until BeginTutorialSoon clears it after 5 seconds.
	/// After that, ShowOneHint sets it and HideHint clears it.
	/// </summary>
	private bool isDisplayingHint = true;

	/// <summary>
	/// Remaining-amount thresholds above which CreateCoinsIEnum picks the Coin2 or Coin3 prefab.
	/// </summary>
	private float coin2Amount = 10f;

	private float coin3Amount = 100f;

	/// <summary>
	/// Seconds for a camera zoom in or out, also used as the black-circle fade time.
	/// </summary>
	private float ZOOM_CAMERA_DUR = 0.8f;

	protected override void Start()
	{
		base.Start();
		// The boss is spawned first because CheckForHalloweenDeco below reads GameController's
		// current boss.
		SpawnBoss(CostumeType.BossJoe);
		hintText = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/MISC/HintTextPrefab") as GameObject, new Vector3(0f, 0.34f, 0f), Quaternion.identity) as GameObject).GetComponent<SpriteText>();
		allGHDraggableObjects = new GHDraggableObject[maxFingers + 1];
		weaponController = GameObject.Find("Controllers/PlaySceneController").GetComponent<WeaponController>();
		officeController = GameObject.Find("Controllers/PlaySceneController").GetComponent<OfficeController>();
		officeController.ChangeOffice(Office.Joe, false);
		CheckForHalloweenDeco();
		if (GameController.instance.deviceType == DeviceType.iPhone)
		{
			HUDCamera = GameObject.Find("HUD Camera_IPHONE").GetComponent<Camera>();
		}
		else if (GameController.instance.deviceType == DeviceType.iPad)
		{
			HUDCamera = GameObject.Find("HUD Camera_IPAD").GetComponent<Camera>();
		}
		else if (GameController.instance.deviceType == DeviceType.Android)
		{
			HUDCamera = GameObject.Find("HUD Camera_IPHONE").GetComponent<Camera>();
		}
		// The HUD camera keeps this size for good; only the main camera zooms later.
		float orthographicSize = 0f;
		MainCamera = Camera.main;
		if (GameController.instance.deviceType == DeviceType.iPhone)
		{
			ZOOM_OUT_SIZE = 2.680391f;
			ZOOM_IN_SIZE = 1.8f;
			orthographicSize = 2.680391f;
		}
		else if (GameController.instance.deviceType == DeviceType.iPad)
		{
			ZOOM_OUT_SIZE = 3.01f;
			ZOOM_IN_SIZE = 2.4f;
			orthographicSize = 3.01f;
		}
		else if (GameController.instance.deviceType == DeviceType.Android)
		{
			ZOOM_OUT_SIZE = 2.680391f;
			ZOOM_IN_SIZE = 1.8f;
			orthographicSize = 2.680391f;
		}
		HUDCamera.orthographicSize = orthographicSize;
		MainCamera.orthographicSize = ZOOM_OUT_SIZE;
		// Example on iPhone: (2.680391 - 1.8) / 0.8 ≈ 1.10 size units per second. On iPad: (3.01 -
		// 2.4) / 0.8 = 0.7625.
		zoomSpeed = (ZOOM_OUT_SIZE - ZOOM_IN_SIZE) / ZOOM_CAMERA_DUR;
		// Restores the saved weapon, but falls back to None when it is one of the current office's
		// own weapons.
		SelectWeapon(GameController.instance.CurrentWeapon);
		if (officeController != null && officeController.currentOffice.GetOfficeWeaponByType(currentWeapon) != null)
		{
			SelectWeapon(WeaponType.None);
		}
		SLOW_DELTA = 0.2f;
		// Tutorial checks run every SLOW_DELTA seconds rather than every frame.
		StartCoroutine(SlowUpdateIEnum(5f));
		MessageController.instance.Listen("MSG_SPAWN_BOSS", this);
		MessageController.instance.Listen("MSG_SELECT_WEAPON", this);
		MessageController.instance.Listen("MSG_SHOW_HINT", this);
		MessageController.instance.Listen("MSG_CREATE_COINS", this);
		MessageController.instance.Listen("MSG_CREATE_DIAMONDS", this);
		MessageController.instance.Listen("MSG_CHANGE_OFFICE", this);
		MessageController.instance.Listen("MSG_ZOOM_ON_BOSS", this);
		MessageController.instance.Listen("MSG_SNIPER_ZOOM", this);
		// Three timers: hints unlock after 5 seconds, while the boss's start-up remark and touch
		// input arrive after 0.5 seconds.
		StartCoroutine("BeginTutorialSoon");
		StartCoroutine(ShowStartComment());
		StartCoroutine(AllowTouchingSoon());
		// Seeds UpdateCamera's zoom state with the zoomed-out size.
		currentCameraSize = MainCamera.orthographicSize;
	}

	private IEnumerator ShowStartComment()
	{
		yield return new WaitForSeconds(0.5f);
		// The start-up remark is skipped in super mode.
		if (!GameController.instance.isSuperMode)
		{
			new MessageMakeBossTalk(BossText.StartUpComment, BossSound.None, BossExpression.Mad);
		}
	}

	private IEnumerator BeginTutorialSoon()
	{
		yield return new WaitForSeconds(5f);
		isDisplayingHint = false;
	}

	private IEnumerator AllowTouchingSoon()
	{
		yield return new WaitForSeconds(0.5f);
		canTouchNow = true;
	}

	/// <summary>
	/// Keyboard shortcuts checked every frame, without the test-mode check that guards the keys in
	/// Update. The 'h' key goes through the normal hint gate, so it shows nothing while another
	/// hint holds the slot.
	/// </summary>
	private void testInputs()
	{
		if (Input.GetKeyDown("c"))
		{
			SpawnBoss(CostumeType.BossHeather);
		}
		if (Input.GetKeyDown("v"))
		{
			print(DateTime.Now - DateTime.Today);
			print("day:" + DateTime.Now.Day);
		}
		if (Input.GetKeyDown("o"))
		{
			print("test o: test free coin task");
			GameController.instance.ShowFreeCoinsTasks(false);
		}
		if (Input.GetKeyDown("u"))
		{
			print("test u: accept free coin task");
			GameController.instance.AcceptFreeCoinTask(true);
		}
		if (Input.GetKeyDown("i"))
		{
			print("test i: reject free coin task");
			GameController.instance.AcceptFreeCoinTask(false);
		}
		if (Input.GetKeyDown("f"))
		{
			print("test f: set expression angry");
			bossRef.SetBossExpression(BossExpression.Mad);
		}
		if (Input.GetKeyDown("h"))
		{
			print("test h: hint on wall");
			ShowOneHint(3);
		}
		if (Input.GetKeyDown("s"))
		{
			GameController.instance.ghTool.PlaySlowMotion(2f);
		}
	}

	/// <summary>
	/// Calls SlowUpdate, then waits SLOW_DELTA seconds, for as long as the game object is active.
	/// </summary>
	private IEnumerator SlowUpdateIEnum(float frequency)
	{
		while (gameObject.active)
		{
			SlowUpdate();
			yield return new WaitForSeconds(SLOW_DELTA);
		}
	}

	private void SlowUpdate()
	{
		DoTutorials();
	}

	protected override void Update()
	{
		base.Update();
		testInputs();
		UpdateCamera();
		// Test-mode keys. Key 0 is checked on its own, but only one of the other keys is handled
		// per frame because of the else-if chain.
		if (GameController.instance.isTestMode)
		{
			if (Input.GetKeyDown("0"))
			{
				print("testing 0: test crazy hair ");
				GameController.instance.currentBossRef.head.SetHairStyle(HairStyle.ShavedHair);
			}
			if (Input.GetKeyDown("1"))
			{
				print("testing 1: selecting weapon shaver");
				SelectWeapon(WeaponType.Minigun);
			}
			else if (Input.GetKeyDown("2"))
			{
				print("testing 2: test crazy hair");
				GameController.instance.currentBossRef.head.SetHairStyle(HairStyle.Afro);
			}
			else if (Input.GetKeyDown("3"))
			{
				print("testing 3: get some coins");
				new MessageCreateCoins(18f);
			}
			else if (Input.GetKeyDown("4"))
			{
				print("testing 4: make boss talk");
				new MessageMakeBossTalk(BossText.StartUpComment, BossSound.None, BossExpression.Mad, 1f);
			}
			else if (Input.GetKeyDown("7"))
			{
				print("testing 5: post weapons");
				GameController.instance.ShowFreeCoinsTask("Do fb weapon!", FreeCoinsTaskType.postNewWeaponToFacebook);
			}
			else if (Input.GetKeyDown("6"))
			{
				print("testing 6: show black foreground");
				GameController.instance.foregroundController.ShowDarkBackground(0.8f, 1f, 1f, 1f);
			}
		}
	}

	/// <summary>
	/// Eases currentCameraSize toward the follow size or the normal size at zoomSpeed. It moves the
	/// camera only while following, and then pins the black circle to the camera if needed.
	/// </summary>
	private void UpdateCamera()
	{
		float targetSize;
		Vector3 cameraPos = Vector3.zero;
		if (cameraIsOnPlayer)
		{
			targetSize = ZOOM_IN_SIZE;
			if (cameraFollowedPlayerTransform == null)
			{
				// Falls back to the boss's head when no follow transform was given.
				cameraFollowedPlayerTransform = GameController.instance.currentBossRef.head.transform;
			}
			cameraPos = cameraFollowedPlayerTransform.position;
			// Fixed camera depth, the same value SetCameraFollowPlayer and SetCameraFollowSniper
			// use when resetting.
			cameraPos.z = -12.32508f;
			// Steps down by zoomSpeed per second and snaps to the target once it reaches or passes
			// it.
			if (currentCameraSize > targetSize)
			{
				currentCameraSize -= Time.deltaTime * zoomSpeed;
			}
			else
			{
				currentCameraSize = targetSize;
			}
			// The clamp grows as the view zooms in. Example on iPhone at full zoom: 2.680391 ×
			// (2.680391 / 1.8 − 1) ≈ 1.311 horizontally, and 1.311 × 640 / 960 ≈ 0.874 vertically.
			// At ZOOM_OUT_SIZE both are 0, which keeps the camera centred.
			float maxOffsetX = 0f;
			float maxOffsetY = 0f;
			if (GameController.instance.deviceType == DeviceType.iPhone)
			{
				maxOffsetX = ZOOM_OUT_SIZE * (ZOOM_OUT_SIZE / currentCameraSize - 1f);
				maxOffsetY = maxOffsetX * 640f / 960f;
			}
			else if (GameController.instance.deviceType == DeviceType.iPad)
			{
				maxOffsetX = ZOOM_OUT_SIZE * (ZOOM_OUT_SIZE / currentCameraSize - 1f);
				maxOffsetY = maxOffsetX * 768f / 1024f;
			}
			else if (GameController.instance.deviceType == DeviceType.Android)
			{
				maxOffsetX = ZOOM_OUT_SIZE * (ZOOM_OUT_SIZE / currentCameraSize - 1f);
				maxOffsetY = maxOffsetX * 640f / 960f;
			}
			if (cameraPos.x < 0f - maxOffsetX)
			{
				cameraPos.x = 0f - maxOffsetX;
			}
			else if (cameraPos.x > maxOffsetX)
			{
				cameraPos.x = maxOffsetX;
			}
			if (cameraPos.y < 0f - maxOffsetY)
			{
				cameraPos.y = 0f - maxOffsetY;
			}
			else if (cameraPos.y > maxOffsetY)
			{
				cameraPos.y = maxOffsetY;
			}
			MainCamera.transform.position = cameraPos;
		}
		else
		{
			// When not following, the position is left as is. The two follow setters move the
			// camera back to the origin when following stops.
			targetSize = ZOOM_OUT_SIZE;
			if (currentCameraSize < targetSize)
			{
				currentCameraSize += Time.deltaTime * zoomSpeed;
			}
			else
			{
				currentCameraSize = targetSize;
			}
		}
		MainCamera.orthographicSize = currentCameraSize;
		// The circle's scale equals the current orthographic size, so it shrinks and grows with
		// the zoom.
		if (needToMoveBlackCircle)
		{
			GameObject blackCircle = GameController.instance.foregroundController.blackCircle;
			blackCircle.transform.localScale = new Vector3(currentCameraSize, currentCameraSize, currentCameraSize);
			Vector3 position = MainCamera.transform.position;
			position.z = blackCircle.transform.position.z;
			blackCircle.transform.position = position;
		}
	}

	protected override void FixedUpdate()
	{
		// Tilt gravity: the sideways pull is −accelY × GRAVITY_FORCE, with accelY's sign flipped
		// when accelX is positive. Example: accelX −0.3 and accelY 0.5 give (−19.9, −39.8, 0).
		if (useGravity)
		{
			float accelX = Input.acceleration.x;
			float accelY = Input.acceleration.y;
			if (accelX > 0f)
			{
				accelY *= -1f;
			}
			Physics.gravity = new Vector3((0f - accelY) * GRAVITY_FORCE, 0f - GRAVITY_FORCE, 0f);
		}
		// Counts down in physics time and stops decreasing once it is at or below zero.
		if (slowMotionTimer > 0f)
		{
			slowMotionTimer -= Time.fixedDeltaTime;
		}
	}

	public GameObject SpawnBoss(CostumeType iCostumeType)
	{
		return SpawnBoss(iCostumeType, GHConst.BOSS_SPAWN_POS);
	}

	/// <summary>
	/// Shows the decoration only for the vampire costume in Joe's office. It creates the decoration
	/// once and reuses it while that condition holds, and destroys it otherwise.
	/// </summary>
	private void CheckForHalloweenDeco()
	{
		bool showDeco = false;
		if (GameController.instance.currentBossRef != null && GameController.instance.currentBossRef.costumeType == CostumeType.BossVampireJoe && officeController != null && officeController.GetCurrentOfficeID() == Office.Joe)
		{
			showDeco = true;
		}
		if (showDeco)
		{
			if (halloweenOfficeDeco == null)
			{
				halloweenOfficeDeco = UnityEngine.Object.Instantiate(halloweenOfficeDecoPrefab, new Vector3(0f, 0f, 0.9148846f), Quaternion.identity) as GameObject;
			}
		}
		else
		{
			UnityEngine.Object.Destroy(halloweenOfficeDeco);
		}
	}

	/// <summary>
	/// Replaces the boss with the given costume. Unless forced, it returns null while the current
	/// boss is dead or recovering, before anything is destroyed. Otherwise it can carry over limb
	/// positions (unless iResetPosition), current HP (unless forced), and a non-shaved hairstyle
	/// when the costume is unchanged.
	/// </summary>
	public GameObject SpawnBoss(CostumeType iCostumeType, Vector3 iPosition, bool iForceSpawn, bool iResetPosition)
	{
		GameObject crazyHair = null;
		bool isDifferentCostume = true;
		int deathsSinceHairChange = 0;
		// A freshly changed hairstyle restarts its death count at 1. Otherwise each respawn adds
		// one, and past 3 the hair flies off and is not copied; for example, a count of 3 becomes
		// 4 and the hair is dropped.
		if (bossRef != null)
		{
			if (bossRef.head.hairStyle != HairStyle.ShavedHair)
			{
				crazyHair = bossRef.head.crazyHairGO;
				if (bossRef.head.hairstyleChanged)
				{
					deathsSinceHairChange = 1;
				}
				else
				{
					bossRef.head.deathsSinceHairStyleChange++;
					deathsSinceHairChange = bossRef.head.deathsSinceHairStyleChange;
					if (bossRef.head.deathsSinceHairStyleChange > 3)
					{
						if (bossRef.head.crazyHairGO != null)
						{
							bossRef.head.GetComponent<BodyPartHead>().flyCrazyHairOut();
						}
						crazyHair = null;
					}
				}
			}
			isDifferentCostume = iCostumeType != bossRef.costumeType;
		}
		// A value of -1 means no HP to carry over, which is the case for the first boss or a
		// forced spawn.
		float lastBossHP = -1f;
		bool isFirstBoss = false;
		if (bossRef == null)
		{
			isFirstBoss = true;
		}
		if (!iForceSpawn && !isFirstBoss)
		{
			lastBossHP = bossRef.currentHP;
			if (bossRef.bossState == BossState.Dead || bossRef.bossState == BossState.Recovering)
			{
				print("Can't switch boss while he's dead.");
				return null;
			}
		}
		Vector3 leftHandPos = Vector3.zero;
		Vector3 leftFootPos = Vector3.zero;
		Vector3 rightHandPos = Vector3.zero;
		Vector3 rightFootPos = Vector3.zero;
		// Limb positions are read here because the old boss is destroyed before the new one is
		// created.
		if (!isFirstBoss && !iResetPosition)
		{
			leftHandPos = bossRef.leftHand.transform.position;
			leftFootPos = bossRef.leftFoot.transform.position;
			rightHandPos = bossRef.rightHand.transform.position;
			rightFootPos = bossRef.rightFoot.transform.position;
		}
		GameObject bossPrefab = null;
		if (iCostumeType == CostumeType.BossJoe)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Joe_McLovin") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossDavid)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/David_Yamamoto") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossDmitry)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Dmitry") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossRosenberg)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Rosenberg") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossAmber)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Amber") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossJin)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Jin") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossHeather)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Heather") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossVampireJoe)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/VampireJoe") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossSantaJoe)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/SantaJoe") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossOfficeJerk)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/OfficeJerk") as GameObject);
		}
		else if (iCostumeType == CostumeType.BossAnBei)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/AnBei") as GameObject);
		}
		if (!isFirstBoss)
		{
			UnityEngine.Object.Destroy(bossRef.gameObject);
		}
		// Costumes without a matching prefab fall back to Joe's prefab.
		if (bossPrefab == null)
		{
			bossPrefab = (Resources.Load("Prefabs/Boss/Joe_McLovin") as GameObject);
		}
		// The new boss is placed at the requested x and y, at a fixed depth of -0.5.
		bossRef = (UnityEngine.Object.Instantiate(bossPrefab, new Vector3(iPosition.x, iPosition.y, -0.5f), Quaternion.identity) as GameObject).GetComponent<BossController>();
		if (!isFirstBoss && !iResetPosition)
		{
			bossRef.leftHand.transform.position = leftHandPos;
			bossRef.leftFoot.transform.position = leftFootPos;
			bossRef.rightHand.transform.position = rightHandPos;
			bossRef.rightFoot.transform.position = rightFootPos;
		}
		currentBossIndex++;
		bossRef.setBossID(currentBossIndex);
		GameController.instance.currentBossRef = bossRef;
		if (lastBossHP != -1f)
		{
			// HP is applied through a coroutine after a short wait, instead of right after
			// Instantiate.
			StartCoroutine(SetBossHP(bossRef, lastBossHP));
		}
		// The hair is copied only when the costume is the same. hairstyleChanged is cleared so the
		// next respawn counts it as a death, not a fresh change.
		if (crazyHair != null && !isDifferentCostume)
		{
			bossRef.head.SetHairStyle(crazyHair);
			bossRef.head.hairstyleChanged = false;
			bossRef.head.deathsSinceHairStyleChange = deathsSinceHairChange;
		}
		CheckForHalloweenDeco();
		return bossRef.gameObject;
	}

	public GameObject SpawnBoss(CostumeType iCostumeType, Vector3 iPosition)
	{
		return SpawnBoss(iCostumeType, iPosition, false, false);
	}

	private IEnumerator SetBossHP(BossController iBossRef, float iLastBossHP)
	{
		yield return new WaitForSeconds(0.001f);
		bossRef.currentHP = iLastBossHP;
	}

	private IEnumerator ShowReviveTextSoon()
	{
		yield return new WaitForSeconds(0.2f);
		new MessageMakeBossTalk(BossText.Revived, BossSound.None, BossExpression.Laugh);
	}

	/// <summary>
	/// Revive is handled as an action, not a weapon. For a dead or recovering boss it revives him,
	/// spends a heart, hides the revive button and counts the use. Otherwise the boss says he is
	/// not dead. In both cases currentWeapon is left unchanged.
	/// </summary>
	public void SelectWeapon(WeaponType iWeapon)
	{
		if (iWeapon == WeaponType.Revive)
		{
			if (bossRef.bossState == BossState.Dead || bossRef.bossState == BossState.Recovering)
			{
				bossRef.ReviveBoss();
				new MessageAddHeart(-1);
				new MessageBringInReviveButton(false);
				GameController.instance.saveFile.revivesUsed++;
				StartCoroutine(ShowReviveTextSoon());
			}
			else
			{
				new MessageMakeBossTalk(BossText.NotDead, BossSound.None, BossExpression.Surprised);
			}
			return;
		}
		// Deselects the outgoing office weapon and, after the first call, lets the office hide the
		// incoming one.
		officeController.DeselectOfficeWeapon(currentWeapon);
		if (!isInitialWeaponSelect)
		{
			officeController.CheckAndHideWeapon(iWeapon);
		}
		else
		{
			isInitialWeaponSelect = false;
		}
		weaponController.SelectWeapon(iWeapon, currentWeapon);
		// previousWeapon records the outgoing weapon only when it differs from the new one and is
		// not one of the current office's weapons, or when there is no office. Example: Pistol to
		// Shotgun sets it to Pistol, while Pistol to Pistol leaves it unchanged.
		if (officeController != null && officeController.currentOffice != null && officeController.currentOffice.GetOfficeWeaponByType(currentWeapon) == null)
		{
			if (currentWeapon != iWeapon)
			{
				previousWeapon = currentWeapon;
			}
		}
		else if (!(officeController != null) || !(officeController.currentOffice != null))
		{
			if (currentWeapon != iWeapon)
			{
				previousWeapon = currentWeapon;
			}
		}
		GameController.instance.PreviousWeapon = previousWeapon;
		currentWeapon = iWeapon;
		// Only the weapons listed below play a selection sound.
		switch (iWeapon)
		{
		case WeaponType.None:
			break;
		case WeaponType.Paper:
			GHUtility.PlaySound(Sound.soundPaper);
			break;
		case WeaponType.Phone:
			GHUtility.PlaySound(Sound.soundPhoneRing);
			break;
		case WeaponType.Pistol:
		case WeaponType.Magnum:
			GHUtility.PlaySound(Sound.soundGunReload1);
			break;
		case WeaponType.AK47:
			GHUtility.PlaySound(Sound.soundGunReload2);
			break;
		case WeaponType.Shotgun:
			GHUtility.PlaySound(Sound.soundGunReload3);
			break;
		}
		GameController.instance.CurrentWeapon = currentWeapon;
	}

	public WeaponType GetCurrentWeapon()
	{
		return currentWeapon;
	}

	/// <summary>
	/// Waits the hint's duration, fades the text out over 1 second (English only), then keeps the
	/// slot blocked for 3 more seconds. Example: a 7-second hint frees the slot 10 seconds after it
	/// appeared.
	/// </summary>
	private IEnumerator HideHint(object iDur)
	{
		yield return new WaitForSeconds((float)iDur);
		if (GameController.instance.playerLanguage == Language.English)
		{
			Color color = new Color(hintText.Color.r, hintText.Color.g, hintText.Color.b, 0f);
			FadeTextAlpha.Do(hintText, EZAnimation.ANIM_MODE.To, color, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1f, 0f, null, null);
		}
		yield return new WaitForSeconds(3f);
		isDisplayingHint = false;
	}

	/// <summary>
	/// Returns false and shows nothing while another hint holds the slot. Callers use the result to
	/// decide whether to count a tutorial step.
	/// </summary>
	private bool ShowOneHint(string iText, float iDur)
	{
		if (isDisplayingHint)
		{
			return false;
		}
		isDisplayingHint = true;
		Color color = new Color(hintText.Color.r, hintText.Color.g, hintText.Color.b, 1f);
		FadeTextAlpha.Do(hintText, EZAnimation.ANIM_MODE.To, color, EZAnimation.GetInterpolator(EZAnimation.EASING_TYPE.Linear), 1f, 0f, null, null);
		FontController fontController = GameController.instance.fontController;
		hintText.SetFont(fontController.GetHintFont(), fontController.GetHintMaterial());
		hintText.SetCharacterSize(fontController.GetHintFontSize());
		hintText.Text = iText;
		// HideHint is always started by name, which is what lets it be stopped by name here.
		StopCoroutine("HideHint");
		StartCoroutine("HideHint", iDur);
		return true;
	}

	private bool ShowOneHint(int hintIndex)
	{
		// Looks up the text for the index and shows it for 7 seconds.
		return ShowOneHint(GameController.instance.GetHint(hintIndex), 7f);
	}

	private void DoTutorials()
	{
		if (isDisplayingHint)
		{
			return;
		}
		GameController instance = GameController.instance;
		// During the tutorial sequence, the first intro step whose count is below 1 is offered.
		// Drag, aim and buy counts rise as soon as their hint is attempted. Thumbtack and garbage
		// counts are not raised here, so their hint is offered again each time the slot frees
		// while the count stays below 1.
		if (instance.IsInTutorialSequence())
		{
			if (instance.GetTutorialCount(TutorialType.IntroDrag) < 1)
			{
				instance.IncrementTutorialCount(TutorialType.IntroDrag);
				ShowOneHint(0);
			}
			else if (instance.GetTutorialCount(TutorialType.IntroChooseThumbtack) < 1)
			{
				ShowOneHint(1);
			}
			else if (instance.GetTutorialCount(TutorialType.IntroAimWeapon) < 1)
			{
				instance.IncrementTutorialCount(TutorialType.IntroAimWeapon);
				ShowOneHint(2);
			}
			else if (instance.GetTutorialCount(TutorialType.IntroGarbage) < 1)
			{
				ShowOneHint(3);
			}
			else if (instance.GetTutorialCount(TutorialType.IntroBuyWeapon) < 1)
			{
				instance.IncrementTutorialCount(TutorialType.IntroBuyWeapon);
				ShowOneHint(4);
			}
		}
		else if (bossRef.bossState == BossState.Dead || bossRef.bossState == BossState.Recovering)
		{
			if (instance.GetTutorialCount(TutorialType.IntroRevive) < 1 && ShowOneHint(6))
			{
				instance.IncrementTutorialCount(TutorialType.IntroRevive);
			}
		}
		else if (instance.GetTutorialCount(TutorialType.IntroUpgrade) < 1 && instance.Coins > 1000f && ShowOneHint(5))
		{
			instance.IncrementTutorialCount(TutorialType.IntroUpgrade);
		}
	}

	/// <summary>
	/// The HUD is checked first and ends handling. Next, a tap on an office weapon selects it and
	/// returns. Otherwise a drag may start, and the OnBegan phase goes to the weapon controller.
	/// </summary>
	protected override void touchBegan(int touchIndex, Vector3 touchPosition)
	{
		if (!canTouchNow || GameController.instance.ghTool.isInSlowMotion)
		{
			return;
		}
		GameObject hudObject = ScanHUDTouched(touchPosition);
		if (hudObject != null)
		{
			GameController.instance.hud.TouchBegan(touchIndex, touchPosition, hudObject);
			return;
		}
		bool draggable = false;
		GameObject pickedObject = PickObject(MainCamera, touchPosition);
		// Office weapons cannot be tapped while the current weapon blocks dragging.
		if (pickedObject != null && !weaponPreventsDragging())
		{
			OfficeWeaponScript officeWeapon = pickedObject.GetComponent<OfficeWeaponScript>();
			if (officeWeapon != null)
			{
				officeWeapon.OfficeWeaponAction();
				SelectWeapon(officeWeapon.weaponType);
				return;
			}
		}
		if (isObjectDraggable(pickedObject) && !weaponPreventsDragging())
		{
			draggable = true;
			GHDraggableObject draggableObject = pickedObject.GetComponent("GHDraggableObject") as GHDraggableObject;
			// An object already held by another touch is not taken over.
			if (!draggableObject.isBeingDragged)
			{
				// Each touch index owns at most one dragged object, so any previous one in this
				// slot has its dragger destroyed first.
				if (allGHDraggableObjects[touchIndex] != null)
				{
					allGHDraggableObjects[touchIndex].destryoDragger();
				}
				draggableObject.touchBegan(touchPosition);
				allGHDraggableObjects[touchIndex] = draggableObject;
			}
		}
		WeaponType weaponType = currentWeapon;
		Vector3 v = touchBeganPositions[touchIndex];
		Vector3 v2 = touchPosition;
		Vector3 bodyPosition = bossRef.GetBodyPosition();
		Vector3 headPosition = bossRef.GetHeadPosition();
		TouchType touchType = TouchType.OnBegan;
		bool isDraggingBodyPart = false;
		BodyPart iBodyPart = null;
		// Body-part drags pass the picked BodyPart. The two WeaponAction calls differ only in
		// those arguments.
		if (allGHDraggableObjects[touchIndex] != null && allGHDraggableObjects[touchIndex].tag == "BodyPart")
		{
			isDraggingBodyPart = true;
			if (pickedObject != null)
			{
				iBodyPart = pickedObject.GetComponent<BodyPart>();
			}
			weaponController.WeaponAction(weaponType, v, v2, bodyPosition, headPosition, touchType, isDraggingBodyPart, iBodyPart, draggable);
		}
		else
		{
			weaponController.WeaponAction(weaponType, v, v2, bodyPosition, headPosition, touchType, isDraggingBodyPart, iBodyPart, draggable);
		}
	}

	/// <summary>
	/// The paintball gun, boxing glove and sniper rifle disable both dragging and office-weapon
	/// taps in touchBegan.
	/// </summary>
	protected bool weaponPreventsDragging()
	{
		if (currentWeapon == WeaponType.PaintballGun || currentWeapon == WeaponType.BoxingGlove || currentWeapon == WeaponType.SniperRifle)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The dragged object follows the finger even when the touch is over the HUD. Only moves off
	/// the HUD reach the weapon controller.
	/// </summary>
	protected override void touchMoved(int touchIndex, Vector3 touchPosition)
	{
		if (!canTouchNow || GameController.instance.ghTool.isInSlowMotion)
		{
			return;
		}
		bool draggable = false;
		if (allGHDraggableObjects[touchIndex] != null)
		{
			allGHDraggableObjects[touchIndex].touchMoved(touchPosition);
			draggable = true;
		}
		GameObject hudObject = ScanHUDTouched(touchPosition);
		if (hudObject != null)
		{
			GameController.instance.hud.TouchMoved(touchIndex, touchPosition, hudObject);
		}
		else if (allGHDraggableObjects[touchIndex] != null && allGHDraggableObjects[touchIndex].tag == "BodyPart")
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnMoved, true, allGHDraggableObjects[touchIndex].gameObject.GetComponent<BodyPart>(), draggable);
		}
		else
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnMoved, false, null, draggable);
		}
	}

	/// <summary>
	/// Slow motion does not block this handler, so drags started earlier still end. Ending on the
	/// HUD releases every dragged object rather than only this touch's, and skips the weapon
	/// action.
	/// </summary>
	protected override void touchEnded(int touchIndex, Vector3 touchPosition)
	{
		if (!canTouchNow)
		{
			return;
		}
		GameObject hudObject = ScanHUDTouched(touchPosition);
		if (hudObject != null)
		{
			GameController.instance.hud.TouchEnded(touchIndex, touchPosition, hudObject);
			for (int i = 0; i < maxFingers + 1; i++)
			{
				weaponController.WeaponDragEndedOnMenuButton(currentWeapon);
				if (allGHDraggableObjects[i] != null)
				{
					allGHDraggableObjects[i].touchEnded(touchPosition);
					allGHDraggableObjects[i] = null;
				}
			}
			return;
		}
		bool draggable = false;
		if (allGHDraggableObjects[touchIndex] != null)
		{
			draggable = true;
		}
		if (allGHDraggableObjects[touchIndex] != null && allGHDraggableObjects[touchIndex].tag == "BodyPart")
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnEnded, true, allGHDraggableObjects[touchIndex].gameObject.GetComponent<BodyPart>(), draggable);
		}
		else
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnEnded, false, null, draggable);
		}
		// The object is released after the weapon action, so WeaponAction still sees the dragged
		// body part.
		if (allGHDraggableObjects[touchIndex] != null)
		{
			allGHDraggableObjects[touchIndex].touchEnded(touchPosition);
			RemoveObjectFromArray(touchIndex);
		}
	}

	/// <summary>
	/// Clears the slot and moves each later non-null entry down one place. Example: [A, null, B, C]
	/// with index 0 becomes [null, B, C, null].
	/// </summary>
	protected virtual void RemoveObjectFromArray(int iIndex)
	{
		allGHDraggableObjects[iIndex] = null;
		for (int i = iIndex + 1; i < maxFingers + 1; i++)
		{
			if (allGHDraggableObjects[i] != null)
			{
				allGHDraggableObjects[i - 1] = allGHDraggableObjects[i];
				allGHDraggableObjects[i] = null;
			}
		}
	}

	/// <summary>
	/// Same routing as touchMoved but with the OnStationary phase, and the dragged object is not
	/// moved.
	/// </summary>
	protected override void touchStationary(int touchIndex, Vector3 touchPosition)
	{
		if (!canTouchNow || GameController.instance.ghTool.isInSlowMotion)
		{
			return;
		}
		bool draggable = false;
		if (allGHDraggableObjects[touchIndex] != null)
		{
			draggable = true;
		}
		GameObject hudObject = ScanHUDTouched(touchPosition);
		if (hudObject != null)
		{
			GameController.instance.hud.TouchStationary(touchIndex, touchPosition, hudObject);
		}
		else if (allGHDraggableObjects[touchIndex] != null && allGHDraggableObjects[touchIndex].tag == "BodyPart")
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnStationary, true, allGHDraggableObjects[touchIndex].gameObject.GetComponent<BodyPart>(), draggable);
		}
		else
		{
			weaponController.WeaponAction(currentWeapon, touchBeganPositions[touchIndex], touchPosition, bossRef.GetBodyPosition(), bossRef.GetHeadPosition(), TouchType.OnStationary, false, null, draggable);
		}
	}

	/// <summary>
	/// Handlers for the messages subscribed to in Start; this one forwards the spawn message's
	/// fields to SpawnBoss.
	/// </summary>
	private void _SpawnBoss(MessageSpawnBoss msg)
	{
		SpawnBoss(msg.costumeType, msg.spawnPosition, msg.forceSpawn, msg.resetPosition);
	}

	private void _SelectWeapon(MessageSelectWeapon msg)
	{
		SelectWeapon(msg.weaponType);
	}

	/// <summary>
	/// Drops a weapon belonging to the old office before switching, then rechecks the Halloween
	/// decoration for the new office.
	/// </summary>
	private void _ChangeOffice(MessageChangeOffice msg)
	{
		if (officeController.currentOffice.GetOfficeWeaponByType(currentWeapon) != null)
		{
			SelectWeapon(WeaponType.None);
		}
		officeController.ChangeOffice(msg.storeItem);
		CheckForHalloweenDeco();
	}

	/// <summary>
	/// A hintID of -1 means show msg.hintString instead. The tutorial count rises only if the hint
	/// actually showed and a tutorial type was given.
	/// </summary>
	private void _ShowHint(MessageShowHint msg)
	{
		if (msg.hintID == -1)
		{
			if (ShowOneHint(msg.hintString, 7f) && msg.tutorialType != TutorialType.None)
			{
				GameController.instance.IncrementTutorialCount(msg.tutorialType);
			}
		}
		else if (ShowOneHint(msg.hintID) && msg.tutorialType != TutorialType.None)
		{
			GameController.instance.IncrementTutorialCount(msg.tutorialType);
		}
	}

	/// <summary>
	/// Spills one coin every 0.1 seconds, subtracting each prefab's CoinScript.coinAmount until
	/// nothing remains. The first six coins are Coin1. After that, a remainder above 100 picks
	/// Coin3, above 10 picks Coin2, and anything else picks Coin1. The last coin can overshoot,
	/// leaving the remainder at or below zero.
	/// </summary>
	private IEnumerator CreateCoinsIEnum(MessageCreateCoins msg)
	{
		float coinAmountStillNeed = msg.coinAmount;
		GameObject coin1Prefab = Resources.Load("Prefabs/Weapon Prefabs/Coin1") as GameObject;
		GameObject coin2Prefab = Resources.Load("Prefabs/Weapon Prefabs/Coin2") as GameObject;
		GameObject coin3Prefab = Resources.Load("Prefabs/Weapon Prefabs/Coin3") as GameObject;
		int currentCoinCount = 0;
		while (coinAmountStillNeed > 0f)
		{
			GameObject randomPrefab = null;
			if (currentCoinCount < 6)
			{
				randomPrefab = coin1Prefab;
			}
			else if (coinAmountStillNeed > coin3Amount)
			{
				randomPrefab = coin3Prefab;
			}
			else if (coinAmountStillNeed > coin2Amount)
			{
				randomPrefab = coin2Prefab;
			}
			else
			{
				randomPrefab = coin1Prefab;
			}
			currentCoinCount++;
			CoinScript coinScript = randomPrefab.GetComponent<CoinScript>();
			GHUtility.PlaySound(Sound.soundImpact16);
			// The spawn point is fromTransform if set, else the boss head if a boss exists, else
			// msg.position. It is then raised by 0.8 and set to a depth of -0.7.
			Vector3 newPos = msg.position;
			if (msg.fromTransform == null)
			{
				if (bossRef != null)
				{
					newPos = bossRef.head.transform.position;
				}
			}
			else
			{
				newPos = msg.fromTransform.position;
			}
			newPos.y += 0.8f;
			newPos.z = -0.7f;
			GameObject oneCoin = UnityEngine.Object.Instantiate(randomPrefab, newPos, Quaternion.identity) as GameObject;
			// The explosion force ranges from 200 to 400, because Random.value × 0.5 + 0.5 lies
			// between 0.5 and 1.
			oneCoin.rigidbody.AddExplosionForce(400f * (UnityEngine.Random.value * 0.5f + 0.5f), newPos, 2f, 2f);
			coinAmountStillNeed -= coinScript.coinAmount;
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void _CreateCoins(MessageCreateCoins msg)
	{
		StartCoroutine(CreateCoinsIEnum(msg));
	}

	/// <summary>
	/// Same spill as the coins, using one diamond prefab and subtracting DiamondScript.coinAmount
	/// per diamond.
	/// </summary>
	private IEnumerator CreateDiamondsIEnum(MessageCreateDiamonds msg)
	{
		float amountStillNeed = msg.diamondAmount;
		GameObject diamondPrefab = Resources.Load("Prefabs/Weapon Prefabs/DiamondPrefab") as GameObject;
		while (amountStillNeed > 0f)
		{
			DiamondScript diamondScript = diamondPrefab.GetComponent<DiamondScript>();
			GHUtility.PlaySound(Sound.soundImpact21);
			Vector3 newPos = msg.position;
			if (msg.fromTransform == null)
			{
				if (bossRef != null)
				{
					newPos = bossRef.head.transform.position;
				}
			}
			else
			{
				newPos = msg.fromTransform.position;
			}
			newPos.y += 0.8f;
			newPos.z = -0.7f;
			GameObject oneCoin = UnityEngine.Object.Instantiate(diamondPrefab, newPos, Quaternion.identity) as GameObject;
			oneCoin.rigidbody.AddExplosionForce(400f * (UnityEngine.Random.value * 0.5f + 0.5f), newPos, 2f, 2f);
			amountStillNeed -= diamondScript.coinAmount;
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void _CreateDiamonds(MessageCreateDiamonds msg)
	{
		StartCoroutine(CreateDiamondsIEnum(msg));
	}

	/// <summary>
	/// Turning follow on sets the target and fades the black circle in to 0.8, and UpdateCamera
	/// does the zoom. Turning it off moves the camera back to the origin, fades the circle out and
	/// keeps it tracking for ZOOM_CAMERA_DUR.
	/// </summary>
	public void SetCameraFollowPlayer(bool iFollow, Transform iTransform)
	{
		cameraIsOnPlayer = iFollow;
		if (!iFollow)
		{
			Vector3 toPos = Vector3.zero;
			toPos.z = -12.32508f;
			GHUtility.MoveTo(MainCamera.gameObject, toPos, ZOOM_CAMERA_DUR);
			GameController.instance.FadeBlackCircle(0f, ZOOM_CAMERA_DUR);
			// Restarting StopBlackCircle cancels an earlier pending stop, so the circle tracks for
			// a full duration.
			StopCoroutine("StopBlackCircle");
			StartCoroutine("StopBlackCircle");
		}
		else
		{
			cameraFollowedPlayerTransform = iTransform;
			needToMoveBlackCircle = true;
			GameController.instance.FadeBlackCircle(0.8f, ZOOM_CAMERA_DUR);
		}
	}

	private IEnumerator StopBlackCircle()
	{
		yield return new WaitForSeconds(ZOOM_CAMERA_DUR);
		needToMoveBlackCircle = false;
	}

	/// <summary>
	/// Ignored during a sniper zoom. A new message restarts the timer, so following ends
	/// msg.duration after the latest message.
	/// </summary>
	public void _ZoomOnBoss(MessageZoomOnBoss msg)
	{
		if (!needToMoveSniperCircle)
		{
			SetCameraFollowPlayer(true, msg.followTransform);
			StopCoroutine("StopFollowing");
			StartCoroutine("StopFollowing", msg.duration);
		}
	}

	private IEnumerator StopFollowing(float iDuration)
	{
		yield return new WaitForSeconds(iDuration);
		SetCameraFollowPlayer(false, null);
	}

	public void _SniperZoom(MessageSniperZoom msg)
	{
		if (msg.zoomIn)
		{
			print("Sniper Rifle Zoom In!");
		}
		else
		{
			print("Sniper Rifle Zoom Out!");
		}
		SetCameraFollowSniper(msg.zoomIn, msg.followTransform);
	}

	/// <summary>
	/// Works like SetCameraFollowPlayer but without the black circle, and tilt gravity is off while
	/// zoomed in.
	/// </summary>
	public void SetCameraFollowSniper(bool iFollow, Transform iTransform)
	{
		cameraIsOnPlayer = iFollow;
		if (!iFollow)
		{
			Vector3 toPos = Vector3.zero;
			toPos.z = -12.32508f;
			GHUtility.MoveTo(MainCamera.gameObject, toPos, ZOOM_CAMERA_DUR);
			useGravity = true;
			needToMoveSniperCircle = false;
		}
		else
		{
			cameraFollowedPlayerTransform = iTransform;
			useGravity = false;
			needToMoveSniperCircle = true;
		}
	}

	/// <summary>
	/// Returns true only when the object has a GHDraggableObject whose isDraggable is set; a null
	/// object gives false.
	/// </summary>
	private bool isObjectDraggable(GameObject iObject)
	{
		if (iObject == null)
		{
			return false;
		}
		bool result = false;
		GHDraggableObject draggableObject = iObject.GetComponent("GHDraggableObject") as GHDraggableObject;
		if (draggableObject != null && draggableObject.isDraggable)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Returns the point where the camera ray through screenPos crosses the z = 0 plane, at
	/// distance −origin.z / direction.z. Example: an origin z of −12.32508 and a direction z of 1
	/// give a distance of 12.32508.
	/// </summary>
	public Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = MainCamera.ScreenPointToRay(screenPos);
		float distance = (0f - ray.origin.z) / ray.direction.z;
		return ray.GetPoint(distance);
	}

	/// <summary>
	/// Casts through every layer except those in the mask. The first hit is returned only if it has
	/// GHDraggableObject or OfficeWeaponScript or is on layer 8; anything else gives null.
	/// </summary>
	public static GameObject PickObject(Camera iCamera, Vector2 screenPos)
	{
		Ray ray = iCamera.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		LayerMask layerMask = 524288;
		if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, ~(int)layerMask))
		{
			GameObject hitObject = hitInfo.collider.gameObject;
			GHDraggableObject draggable = hitObject.GetComponent<GHDraggableObject>();
			OfficeWeaponScript officeWeapon = hitObject.GetComponent<OfficeWeaponScript>();
			if (draggable != null)
			{
				return hitObject;
			}
			if (officeWeapon != null)
			{
				return hitObject;
			}
			if (hitObject.layer == 8)
			{
				return hitObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Uses the HUD camera and accepts only layer-8 hits, so a draggable seen by the HUD camera
	/// does not count as a HUD press.
	/// </summary>
	private GameObject ScanHUDTouched(Vector3 touchedPos)
	{
		GameObject result = null;
		GameObject hitObject = PickObject(HUDCamera, touchedPos);
		if (hitObject != null && hitObject.layer == 8)
		{
			result = hitObject;
		}
		return result;
	}
}
