/*
 * Turns the player's touch gestures into spawned weapon objects and keeps track of what it has
 * spawned. WeaponAction receives every touch phase together with the selected weapon type and the
 * boss positions. It filters on the drag and boss-touch flags, loads a prefab from Resources by
 * naming convention, and hands off to a per-family Create* method. That method applies tap, swipe,
 * hold or cooldown timing and then calls CreateWeapon, which instantiates the object, sets its
 * level and registers it either in an unbounded list of persistent weapons or in a 50-slot ring of
 * projectiles. The dedup, count-limit and cleanup checks all read those two collections. Update
 * counts down three timers that every weapon family shares, and debris spawning and outside
 * registration arrive as messages subscribed in Start.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Start reads Camera.main and MessageController.instance, so both must exist by then. Every public
/// entry point assumes Start has already allocated the arrays.
/// </summary>
public class WeaponController : MonoBehaviour 
{
	/// <summary>
	/// Cached main camera. GetWeaponPositionByClick converts every touch through it.
	/// </summary>
	Camera sceneCamera;
	
	/// <summary>
	/// Size of the projectile ring. It is also the modulus for currentProjectileCount and the scan
	/// length in DeleteExtraWeapons, GetPreviousPostIt and CurrentWeaponCountExistsLimit, so all of
	/// them must agree on it.
	/// </summary>
	int MAX_PROJECTILE_COUNT = 50;
	/// <summary>
	/// Ring of weapons that are not lastForever but live longer than MIN_TIME_FOR_PROJECTILE_ARRAY.
	/// Writing into an occupied slot destroys the older weapon. A slot whose weapon was destroyed
	/// elsewhere still holds a reference that compares equal to null under Unity's overload, which
	/// is why every scan skips nulls.
	/// </summary>
	GameObject[] allProjectiles;
	/// <summary>
	/// Next ring slot to write, always kept in 0..49. The slot just before it, modulo 50, holds the
	/// newest entry.
	/// </summary>
	int currentProjectileCount = 0;
	
	/// <summary>
	/// Minimum distance between touch start and touch end, in screen pixels, for a gesture to count
	/// as a swipe. The positions are screen coordinates because they are converted with
	/// ScreenToWorldPoint only later. Shorter gestures are treated as taps.
	/// </summary>
	float MIN_DISTANCE_TO_AIM = 20;
	/// <summary>
	/// Launch speed used for taps. CreateWeapon passes it with a zero swipe vector.
	/// </summary>
	float LAUNCH_WEAPON_FORCE = 20;
	/// <summary>
	/// Length of the swipe window that OnBegan opens in swipeTimer. CreateWeapon also divides by it
	/// to scale the swipe speed bonus.
	/// </summary>
	float MAX_SWIPE_TIME = 0.7f;
	
	/// <summary>
	/// Single cooldown shared by every weapon family. Most Create* methods refuse to fire while it
	/// is above zero and reset it after firing. Because only one timer exists, a newly selected
	/// weapon inherits whatever cooldown the previous weapon left behind.
	/// </summary>
	float coolDownTimer = 0;
	/// <summary>
	/// Has several meanings depending on the family. For auto-fire weapons it is the wait before
	/// holding starts auto-fire, and a positive value at release means the touch was a quick tap.
	/// For the chargeable fireball it is the charge countdown. For the giant shuriken it is a
	/// shared auto-fire period.
	/// </summary>
	float readyToAutoFireTimer = 0;
	/// <summary>
	/// Positive while the current swipe window is still open. Throw families require it above zero
	/// at OnEnded for a swipe, and CreateWeapon turns the remaining fraction into extra launch
	/// speed.
	/// </summary>
	float swipeTimer = 0;
	
	/// <summary>
	/// Lifetime threshold in seconds. Weapons with timeToDestroy at or below it that are not
	/// lastForever are never tracked, so limits and destroyAllWeapons do not see them.
	/// </summary>
	float MIN_TIME_FOR_PROJECTILE_ARRAY = 5.5f;
	
	/// <summary>
	/// Captured from isDragging at OnBegan. The throw families read it on every later phase of the
	/// same touch and drop the whole gesture if the touch began while dragging.
	/// </summary>
	bool touchStartedWithDrag = false;
	
	// Melee weapon arrays
	System.Collections.ArrayList allMeleeWeapons;                                  
	
	// Launchable bullets array
	GameObject currentLauncher;
	/// <summary>
	/// Ring of ejected shell casings. When a slot is reused, the older shell is destroyed first,
	/// which caps the shells on screen at MAX_BULLET_COUNT.
	/// </summary>
	GameObject[] allBullets;
	int MAX_BULLET_COUNT = 30;
	/// <summary>
	/// Next shell slot, wrapped modulo MAX_BULLET_COUNT.
	/// </summary>
	int currentBulletIndex = 0;
	
	// Use this for initialization
	void Start () 
    {
		// Allocation happens here rather than at the field declarations. Any call into
		// WeaponAction or the message handlers before Start would therefore hit null arrays.
		allBullets = new GameObject[MAX_BULLET_COUNT];
		allProjectiles = new GameObject[MAX_PROJECTILE_COUNT];
		allMeleeWeapons = new System.Collections.ArrayList();

		sceneCamera = Camera.main;

		// Weapon Listener
		MessageController.instance.Listen("MSG_CREATE_WEAPON", this);
		MessageController.instance.Listen("MSG_ADD_WEAPON_ARRAY", this);
	}
	
	// Update is called once per frame
	void Update () 
    {
		// Each timer is decremented only while it is positive. It therefore stops within one
		// frame's step at or just below zero instead of drifting further negative. For example, a
		// timer set to 0.7 at 60 fps reaches zero or below after 42 frames, and the auto-fire
		// tests for a value below zero pass from then on.
		if (coolDownTimer > 0)
		{
			coolDownTimer -= Time.deltaTime;
		}
		
		if (readyToAutoFireTimer > 0)
		{
			readyToAutoFireTimer -= Time.deltaTime;
		}
		
		if (swipeTimer > 0)
		{
			swipeTimer -= Time.deltaTime;
		}
    }
	
	void FixedUpdate () 
	{
	}
	
	/// <summary>
	/// Called when the player switches weapons. It closes the analytics timing for the old weapon
	/// and opens it for the new one, shows a first-time hint for the new weapon's family, and dims
	/// the background for Lightning and Ghost. It then tears down the old weapon with
	/// DeselectWeapon. Because the teardown runs last, switching directly between Lightning and
	/// Ghost ends with DeselectWeapon's background call of 0 after the new weapon's call of 0.8.
	/// </summary>
	public void SelectWeapon(WeaponType iWeapon, WeaponType iCurrentWeapon)
    {
		// Returning here also skips the analytics calls, so reselecting the current weapon does
		// not restart its timed event.
		if (iCurrentWeapon == iWeapon) return;
		
		// Flurry
		FlurryAndroid.endTimedEvent("WeaponSelected:" + iCurrentWeapon.ToString());
		FlurryAndroid.logEvent("WeaponSelected:" + iWeapon.ToString(), true);
		
		// Instructions
		if (iWeapon == WeaponType.Egg || iWeapon == WeaponType.Kiwi || iWeapon == WeaponType.Tomato)
		{
			// Each family shows its hint only while its stored tutorial count is below a
			// threshold: 2 for eggs, guns and darts, 1 for the others. The new MessageShowHint
			// expression is evaluated only for its side effect, and this method never increments
			// the counts itself.
			if (GameController.instance.GetTutorialCount(TutorialType.IntroEgg) < 2)
				new MessageShowHint(13, TutorialType.IntroEgg);
		}
		else if (iWeapon == WeaponType.Plates)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroPlates) < 1)
				new MessageShowHint(20, TutorialType.IntroPlates);
		}
		else if (iWeapon == WeaponType.Pistol || iWeapon == WeaponType.AK47 || iWeapon == WeaponType.Shotgun || iWeapon == WeaponType.NailGun)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroGuns) < 2)
				new MessageShowHint(14, TutorialType.IntroGuns);
		}
		else if (iWeapon == WeaponType.Grenade)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroGrenade) < 1)
				new MessageShowHint(21, TutorialType.IntroGrenade);
		}
		else if (iWeapon == WeaponType.SilverDagger)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroSilverBlade) < 1)
				new MessageShowHint(22, TutorialType.IntroSilverBlade);
		}
		else if (iWeapon == WeaponType.Dart || iWeapon == WeaponType.Pen || iWeapon == WeaponType.Pencil)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroDart) < 2)
				new MessageShowHint(2, TutorialType.IntroDart);
		}
		else if (iWeapon == WeaponType.RedDagger)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroRedDagger) < 1)
				new MessageShowHint(23, TutorialType.IntroRedDagger);
		}
		else if (iWeapon == WeaponType.ExactoKnife)
		{
			// ExactoKnife reuses the RedDagger hint number but checks its own tutorial counter, so
			// each can show once independently.
			if (GameController.instance.GetTutorialCount(TutorialType.IntroExactoKnife) < 1)
				new MessageShowHint(23, TutorialType.IntroExactoKnife);
		}				
		else if (iWeapon == WeaponType.ChalkEraser)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroEraser) < 1)
				new MessageShowHint(24, TutorialType.IntroEraser);
		}
		else if (iWeapon == WeaponType.PostIt)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroPostIt) < 1)
				new MessageShowHint(25, TutorialType.IntroPostIt);
		}
		else if (iWeapon == WeaponType.WoodenWheel)
		{
			if (GameController.instance.GetTutorialCount(TutorialType.IntroTortureWheel) < 1)
				new MessageShowHint(28, TutorialType.IntroTortureWheel);
		}
		else if (iWeapon == WeaponType.Lightning || iWeapon == WeaponType.Ghost)
		{
			// DeselectWeapon reverses this for Lightning and Ghost by calling ShowDarkBackground
			// with 0 as the first argument.
			GameController.instance.foregroundController.ShowDarkBackground(0.8f, 0.4f);
		}

		DeselectWeapon(iCurrentWeapon);

		Debug.Log("Weapon Selected:" + iWeapon);
	}
	
	/// <summary>
	/// Cleans up what the given weapon left in the scene. Gun types lose their launcher, and
	/// Lightning and Ghost restore the background. The sniper rifle and the listed melee types
	/// destroy the first tracked instance of that type, and every tracked Tank receives its
	/// deselect callback. Any type not listed is left untouched, so its spawned objects stay.
	/// </summary>
	public void DeselectWeapon(WeaponType iWeapon)
	{
		if (iWeapon == WeaponType.AK47 || iWeapon == WeaponType.Pistol || iWeapon == WeaponType.Shotgun ||
			iWeapon == WeaponType.Flamethrower || iWeapon == WeaponType.RPG || iWeapon == WeaponType.Magnum || 
			iWeapon == WeaponType.MP7 || iWeapon == WeaponType.BeamGun || iWeapon == WeaponType.GasGrenadeGun ||
			iWeapon == WeaponType.GatlingGun || iWeapon == WeaponType.NailGun || iWeapon == WeaponType.Minigun ||
			iWeapon == WeaponType.HairDryer)
		{	
			// Unity's Destroy takes effect at the end of the frame. Clearing the field right away
			// makes code running later in the same frame treat the launcher as gone.
			Destroy(currentLauncher);
			currentLauncher = null;
		}
		else if (iWeapon == WeaponType.Lightning || iWeapon == WeaponType.Ghost)
		{
			GameController.instance.foregroundController.ShowDarkBackground(0, 0.4f);
		}
		else if (iWeapon == WeaponType.SniperRifle)
		{
			// Only the first matching rifle is destroyed because of the break. The destroyed entry
			// stays in allMeleeWeapons and is skipped as null from the next frame on.
			foreach (GameObject weapon in allMeleeWeapons)
			{
				if (weapon == null) continue;
				WeaponScript script = weapon.GetComponent<WeaponScript>();
				if (script.weaponType == iWeapon)
				{
					Destroy(weapon);
					break;
				}
			}

			// Turns the sniper zoom off, passing this controller's transform.
			// CreateSniperRifleWeapon sends the matching true message with the rifle's transform.
			new MessageSniperZoom(transform, false);
		}
		else if (iWeapon == WeaponType.Shaver || iWeapon == WeaponType.Scissors ||
				iWeapon == WeaponType.ExactoKnife || iWeapon == WeaponType.SlappingHand ||
				iWeapon == WeaponType.RedDagger || iWeapon == WeaponType.AirStrike ||
				iWeapon == WeaponType.SantaStrike || iWeapon == WeaponType.Car ||
				iWeapon == WeaponType.EnergySword || iWeapon == WeaponType.Matches ||
				iWeapon == WeaponType.Pitchfork || iWeapon == WeaponType.Feather ||
				iWeapon == WeaponType.BoxingGlove || iWeapon == WeaponType.Scythe)
		{
			// Same first-match destruction for single-instance melee and slash types. The break
			// means a second instance of the same type, if one exists, survives.
			foreach (GameObject weapon in allMeleeWeapons)
			{
				if (weapon == null)
					continue;
				WeaponScript script = weapon.GetComponent<WeaponScript>();
				if (script != null && script.weaponType == iWeapon)
				{
					Destroy(weapon);
					break;
				}
			}
		}
		else if (iWeapon == WeaponType.Tank)
		{
			// There is no break here, so every tracked Tank gets WeaponDeselectAction. None are
			// destroyed, which leaves their fate to TankWeaponScript.
			foreach (GameObject weapon in allMeleeWeapons)
			{
				if (weapon == null)
					continue;
				WeaponScript script = weapon.GetComponent<WeaponScript>();
				if (script.weaponType == WeaponType.Tank)
				{
					weapon.GetComponent<TankWeaponScript>().WeaponDeselectAction();
				}
			}
		}
	}
	
	/// <summary>
	/// Handles a dragged weapon being released on the menu button. Every tracked instance of the
	/// type gets DragEndedOnMenuButton, because the loop has no break. A rifle is first passed
	/// through DeselectWeapon, which destroys the first rifle in the list and turns off the zoom.
	/// Any launcher is removed afterwards, whatever the type.
	/// </summary>
	public void WeaponDragEndedOnMenuButton(WeaponType iWeapon)
	{
		foreach (GameObject weapon in allMeleeWeapons)
		{
			if (weapon == null) continue;
			WeaponScript script = weapon.GetComponent<WeaponScript>();
			if (script != null && script.weaponType == iWeapon)
			{
				// Destroy is deferred, so the DragEndedOnMenuButton call on the next line still
				// reaches the rifle's component in this frame.
				if (iWeapon == WeaponType.SniperRifle)
					DeselectWeapon(WeaponType.SniperRifle);

				weapon.GetComponent<WeaponScript>().DragEndedOnMenuButton();
			}
		}

		// A launcher is removed even when no tracked melee weapon matched the type.
		if (currentLauncher != null)
		{
			Destroy(currentLauncher);
			currentLauncher = null;
		}
	}
	
	/// <summary>
	/// The single entry point for each touch phase. It bumps the Thumbtack tutorial, records
	/// whether the touch began with a drag, and exits on None or when the projectile ring already
	/// holds the type's maximum count. It then runs two independent if/else chains, one for
	/// projectile, melee, slash, gun and throw families and one for the remaining types. A type
	/// listed in both chains gets both handlers for the same touch; MarioPlant is in the fruit list
	/// and also has its own branch.
	/// </summary>
	public void WeaponAction(WeaponType iWeapon, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isTouchingBoss, BodyPart touchedBoss, bool isDragging)
	{
		// The nested if has no braces. It raises the choose-thumbtack tutorial count from 0 to 1
		// on the first Thumbtack touch and runs even before the None check.
		if (iWeapon == WeaponType.Thumbtack)
		if (GameController.instance.GetTutorialCount(TutorialType.IntroChooseThumbtack) < 1)
			GameController.instance.IncrementTutorialCount(TutorialType.IntroChooseThumbtack);

		// If user is holding weapon first, then ignore the click
		if (iTouchType == TouchType.OnBegan)
		{
			// Recorded before the None exit, so even a None touch sets it. Later phases of the
			// same touch keep the value captured at OnBegan.
			touchStartedWithDrag = isDragging;
		}

		// Check if weapon is not None, exit early if None
		if (iWeapon == WeaponType.None)
			return;
		
		// Check if number of the same weapons exceed the limit
		if (CurrentWeaponCountExistsLimit(iWeapon))
		{
			return;
		}
			
		// Projectile weapons (paralleled moving with gravity not supported yet. (thrown with velocity?))
		if ((iWeapon == WeaponType.Arrow || iWeapon == WeaponType.Thumbtack || iWeapon == WeaponType.Pencil ||
			iWeapon == WeaponType.Pen || iWeapon == WeaponType.Dart || iWeapon == WeaponType.Rocket ||
			iWeapon == WeaponType.Spear || iWeapon == WeaponType.Needle || iWeapon == WeaponType.Plunger || 
			iWeapon == WeaponType.VampireStake || iWeapon == WeaponType.Icicle) && !isDragging)
		{	
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateArrowWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Mace || iWeapon == WeaponType.ButcherKnife || 
					iWeapon == WeaponType.SilverDagger || iWeapon == WeaponType.TableLamp || 
					iWeapon == WeaponType.Keyboard || iWeapon == WeaponType.Chainsaw || 
					iWeapon == WeaponType.WoodenWheel || iWeapon == WeaponType.Storm) && !isDragging)
		{	
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateMeleeWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Feather || iWeapon == WeaponType.AirStrike || iWeapon == WeaponType.SantaStrike ||  
					iWeapon == WeaponType.Car || iWeapon == WeaponType.Scissors ||
					iWeapon == WeaponType.Shaver || iWeapon == WeaponType.RedDagger ||
					iWeapon == WeaponType.ExactoKnife || iWeapon == WeaponType.SlappingHand) && !isTouchingBoss)
		{
			GameObject weaponPrefab = null;
			
			if (iWeapon == WeaponType.RedDagger)
			{
				// The level-based lookup appends the level, so RedDagger at level 2 loads
				// "RedDagger2Prefab".
				weaponPrefab = GetWeaponPrefab(iWeapon, true);
				
			}
			else if (iWeapon == WeaponType.ExactoKnife)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
			}
			else if (iWeapon == WeaponType.SlappingHand)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
			}
			else if (iWeapon == WeaponType.Shaver)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
			}
			else if (iWeapon == WeaponType.Car || iWeapon == WeaponType.AirStrike ||
					 iWeapon == WeaponType.SantaStrike)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
			}
			else if (iWeapon == WeaponType.Feather)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
			}
			else if (iWeapon == WeaponType.Scissors)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);			
			}
			
			CreateSlashWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if ((iWeapon == WeaponType.SniperRifle || iWeapon == WeaponType.BoxingGlove || iWeapon == WeaponType.Claw ||
					 iWeapon == WeaponType.Lightning) && !isDragging)
		{
			GameObject weaponPrefab = null;
			if (iWeapon == WeaponType.Claw)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
				CreateClawWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
			}
			else if (iWeapon == WeaponType.Lightning)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
				CreateLightningWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
			}
			else if (iWeapon == WeaponType.SniperRifle)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
				CreateSniperRifleWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
			}
			else if (iWeapon == WeaponType.BoxingGlove)
			{
				weaponPrefab = GetWeaponPrefab(iWeapon);
				CreateBoxingGloveWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
			}	
		}
		else if ((iWeapon == WeaponType.AK47 || iWeapon == WeaponType.Shotgun || iWeapon == WeaponType.Magnum || 
				iWeapon == WeaponType.BeamGun ||  iWeapon == WeaponType.RPG || iWeapon == WeaponType.Crossbow ||
			    iWeapon == WeaponType.NailGun || iWeapon == WeaponType.Pistol || iWeapon == WeaponType.FireArrow ||
				iWeapon == WeaponType.Shockwave || iWeapon == WeaponType.Minigun || 
				iWeapon == WeaponType.HairDryer || iWeapon == WeaponType.CandyCaneShotgun) && 
				!isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			GameObject launcherPrefab = GetLauncherPrefab(iWeapon);
			CreateLauncherAndBulletWeapon(iWeapon, launcherPrefab, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Egg || iWeapon == WeaponType.Tomato || iWeapon == WeaponType.Watermelon ||
				  iWeapon == WeaponType.Apple || iWeapon == WeaponType.Pineapple || iWeapon == WeaponType.Kiwi ||
				  iWeapon == WeaponType.WaterBalloon || iWeapon == WeaponType.GasTank || iWeapon == WeaponType.Balls ||
				  iWeapon == WeaponType.Piranha || iWeapon == WeaponType.Skull || iWeapon == WeaponType.MarioPlant ||
				  iWeapon == WeaponType.GiantPumpkin ||  iWeapon == WeaponType.Gum || iWeapon == WeaponType.SnowBall ||
				  iWeapon == WeaponType.Ornaments || iWeapon == WeaponType.Kimchi) && 
				  !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateFruitWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Cake && !isTouchingBoss && !isDragging)
		{
			CreateDessertWeapon(iWeapon, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.HomingMissile && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateHomingMissileWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Bees || iWeapon == WeaponType.FluVirus) && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateFluVirusWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Paper || iWeapon == WeaponType.ChalkEraser) && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateChalkWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		
		// Non-Projectile weapons
		if (iWeapon == WeaponType.Landmine && !isTouchingBoss && !isDragging && iTouchType == TouchType.OnBegan)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateLandmineWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if ((iWeapon == WeaponType.Grenade || iWeapon == WeaponType.Dynamite || iWeapon == WeaponType.StickyBomb ||
				 iWeapon == WeaponType.MiniBombs) && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateGrenadeWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.PumpkinGrenade && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreatePumpkinGrenadeWeapon(iWeapon, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Machete && !isDragging && iTouchType == TouchType.OnBegan)
		{
			// Counts the tracked machetes, stopping at 3, and creates one more while the count
			// does not exceed the level. At level 1, counts 0 and 1 allow a new machete and a
			// count of 2 blocks it, so level n permits n+1 machetes. Because the count stops at 3,
			// a level of 3 or more never blocks.
			int count = 0;
			foreach (GameObject weapon in allMeleeWeapons)
			{
				if (weapon == null)
					continue;
				WeaponScript script = weapon.GetComponent<WeaponScript>();
				if (script.weaponType == iWeapon )
				{
					count++;
					if (count>=3)
						break;
				}
			}
			
			print ("weapon count:" + count);
			int numAvailable = GetWeaponLevel(iWeapon);
			if (count <= numAvailable)
			{
				GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
				CreateWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
		}
		else if (iWeapon == WeaponType.CoinToss && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateCoinWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Pop && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreatePopWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Club && !isDragging && iTouchType == TouchType.OnBegan)
		{
			GameObject weaponPrefab = null;
			CreateClubWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Phone && !isDragging)
		{
			GameObject weaponPrefab = null;
			CreatePhoneWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.FlamingBottle && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateFlamingBottleWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Plates && !isTouchingBoss && !isDragging)
		{
			// Random.value lies in [0,1), split into quarters, so each plates prefab has equal
			// odds. For example, 0.6 selects Plates3Prefab.
			GameObject weaponPrefab = null;
			float randWeight = UnityEngine.Random.value;
			if (randWeight < 0.25f)
				weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/Plates1Prefab") as GameObject;
			else if (randWeight < 0.5f)
				weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/Plates2Prefab") as GameObject;
			else if (randWeight < 0.75f)
				weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/Plates3Prefab") as GameObject;
			else
				weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/Plates4Prefab") as GameObject;
			
			CreatePlatesWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.BowlingBall && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateBowlingBallWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.AnnoyingWife && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateAnnoyingWife(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.EvilSatoSan && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateEvilSatoSan(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else  if (iWeapon == WeaponType.Psy && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreatePsy(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Shuriken && !isTouchingBoss && !isDragging && iTouchType == TouchType.OnEnded)
		{
			GameObject weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/ShurikenPrefab") as GameObject;
			CreateWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else if (iWeapon == WeaponType.Bat && !isTouchingBoss && !isDragging && iTouchType == TouchType.OnEnded)
		{
			GameObject weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/BatPrefab") as GameObject;
			CreateBatWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Rock && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = Resources.Load("Prefabs/Weapon Prefabs/RockPrefab") as GameObject;
			CreatePlatesWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.PostIt)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreatePostItWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isTouchingBoss, touchedBoss);
		}
		
		else if (iWeapon == WeaponType.Fart)
		{
			// Fart loads a level-suffixed prefab, for example "Fart1Prefab" at level 1.
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon, true);
			CreateFartWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Ghost)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon, false);
			CreateGhostWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.PaintballGun)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon, false);
			CreatePaintballGunWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Crows)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon, false);
			CreateCrowsWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Matches && !isTouchingBoss)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateSlashWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Flamethrower && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			GameObject launcherPrefab = GetLauncherPrefab(iWeapon, GetWeaponLevel(iWeapon));
			CreateLauncherAndBulletWeapon(iWeapon, launcherPrefab, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Firecracker && !isTouchingBoss && !isDragging && iTouchType != TouchType.OnBegan)
		{
			GameObject weaponPrefab = GetWeaponPrefab("FirecrackerHandlePrefab");
			if (weaponPrefab != null)
				CreateFirecrackerWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.MarioPlant && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = null;
			CreateMarioPlantWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.EnergySword && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateEnergySwordWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Scythe && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateEnergySwordWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.HoveringMissile && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateHoveringMissileWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.GiantShuriken && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateGiantShurikenWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.ChargableFireball && !isTouchingBoss && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateChargableFireBall(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		else if (iWeapon == WeaponType.Pitchfork && !isDragging)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreatePitchforkWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}
		else if (iWeapon == WeaponType.Tank && !isTouchingBoss)
		{
			GameObject weaponPrefab = GetWeaponPrefab(iWeapon);
			CreateTankWeapon(iWeapon, weaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType, isDragging);
		}


	}
	
	/// <summary>
	/// Tap-versus-hold state machine shared by the projectile family, HomingMissile, FluVirus and
	/// HoveringMissile. OnBegan arms readyToAutoFireTimer with AUTO_FIRE_WAIT and creates nothing.
	/// While the touch is held, a shot fires once that wait has run out and the cooldown has
	/// elapsed, and the cooldown is then set to the auto-fire interval. On OnEnded, a shot fires
	/// only if the wait is still positive, which means a quick release. If AUTO_FIRE_WAIT were 0.3,
	/// releasing at 0.2 s fires one rapid shot, while holding 1 s fires from about 0.3 s onward and
	/// fires nothing on release.
	/// </summary>
	GameObject CreateArrowWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		ArrowWeaponScript weaponScript = iWeaponPrefab.GetComponent<ArrowWeaponScript>();
		int iLevel = GetWeaponLevel(iWeapon);
		// GetWeaponLevel can return -1, and the prefab's own currentLevel is then used instead.
		// Whichever level results indexes the cooldown arrays directly, so it must fall inside
		// their bounds.
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenRapidClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		float timeBetweenFirstAutoClicks = weaponScript.AUTO_FIRE_WAIT;
		float timeBetweenAutoClicks = weaponScript.COOL_DOWN_AUTO_FIRE[iLevel];

		if (iTouchType == TouchType.OnBegan)
		{
			// Only the wait is armed here. OnBegan is not gated by the cooldown, so every new
			// touch restarts the tap window.
			readyToAutoFireTimer = timeBetweenFirstAutoClicks;
		}
		else
		{	
			// Checked before the phase logic, so neither auto-fire nor a rapid click can fire
			// while another shot's cooldown is running.
			if (coolDownTimer > 0)
				return null;

			// check whether to create a weapon
			bool willCreateWeapon = false;
			if (iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary)
			{
				// auto fire mode
				if (readyToAutoFireTimer < 0)
				{
					willCreateWeapon = true;
					coolDownTimer = timeBetweenAutoClicks;
				}		
			}
			else if (iTouchType == TouchType.OnEnded)
			{
				// if auto fire was not used, that's a rapid click
				if (readyToAutoFireTimer > 0)
				{ 
					willCreateWeapon = true;
					coolDownTimer = timeBetweenRapidClicks;
				}
			}

			if (willCreateWeapon)
			{
				// Passing both touch points lets CreateWeapon spawn at the end point and launch
				// along the swipe when the gesture exceeded MIN_DISTANCE_TO_AIM.
				GameObject weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
				return weapon;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Creates the weapon only when no tracked instance of the type exists. Only lastForever
	/// weapons enter allMeleeWeapons, so a prefab without that flag would never be found and would
	/// be created again on every call.
	/// </summary>
	GameObject CreateMeleeWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		bool weaponAlreadyExisted = false;
		foreach (GameObject weapon in allMeleeWeapons)
		{
			if (weapon == null)
				continue;
			WeaponScript script = weapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				break;
			}
		}
		
		if (!weaponAlreadyExisted)
		{
			GameObject weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			return weapon;
		}
		return null;
	}
	
	/// <summary>
	/// Builds an artificial swipe that ends at the touch. The start is the touch mirrored through
	/// the screen origin, (-x, -y), then moved 3000 px against a random direction within ±90° of
	/// screen up. With Random.value 0.5 the angle is 0 and the start becomes (-x, -y-3000).
	/// CreateWeapon then spawns at the touch and launches along this long vector, so the speed is
	/// roughly 3000 plus the swipe bonus. Timing still follows CreateArrowWeapon.
	/// </summary>
	GameObject CreateFluVirusWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{	
		GameObject weapon = null;
		Vector3 position = GetWeaponPositionByClick(iTouchEndedPosition);
		Vector3 aimPosition = iTouchEndedPosition;
		Vector3 newStartPosition = new Vector3(-iTouchEndedPosition.x, -iTouchEndedPosition.y, iTouchEndedPosition.z);
		
		float size = 3000;
		// AngleAxis(180*(r-0.5)) covers -90° to +90° around the view axis as r runs over [0,1).
		Quaternion rotation = Quaternion.AngleAxis(180*(UnityEngine.Random.value-0.5f), Vector3.forward);
		Vector3 offset = Vector3.up * size;
		offset = rotation * offset;
		newStartPosition -= offset;
		weapon = CreateArrowWeapon(iWeapon, iWeaponPrefab, newStartPosition, aimPosition, iBodyPosition, iHeadPosition, iTouchType);

		return weapon;
	}
	
	/// <summary>
	/// Fires one missile through the tap/hold timing. When that missile is actually created, it
	/// adds up to two flankers that bypass the timing but each recheck the type limit. The main
	/// missile's artificial start is x=30, or x=200 when the head lies right of the touch in world
	/// space, with y mirrored. The flankers spawn 30 px diagonally either side of the touch start.
	/// The offset signs flip so that they sit on the side away from the head.
	/// </summary>
	GameObject CreateHomingMissileWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{	
		GameObject weapon = null;
		Vector3 position = GetWeaponPositionByClick(iTouchEndedPosition);
		Vector3 aimPosition = iTouchEndedPosition;
		Vector3 newStartPosition = new Vector3(30, -iTouchEndedPosition.y, iTouchEndedPosition.z);
		
		float offsetX = 30;
		float offsetY = 30;
		
		if (iHeadPosition.x > position.x)
		{
			newStartPosition = new Vector3(200, -iTouchEndedPosition.y, iTouchEndedPosition.z);
			offsetX *= -1;
		}		
		
		if (iHeadPosition.y > position.y)
		{
			offsetY *= -1;
		}
		
		weapon = CreateArrowWeapon(iWeapon, iWeaponPrefab, newStartPosition, aimPosition, iBodyPosition, iHeadPosition, iTouchType);
		
		if (weapon != null)
		{
			// For a flanker, CreateWeapon receives the touch end as its start and this offset
			// point as its end. The flanker therefore spawns at the offset point and is launched
			// along (offset point − touch end). On a plain tap that vector is (-offsetX,
			// +offsetY), about 42 px long, so it still counts as a swipe.
			newStartPosition = new Vector3(iTouchBeganPosition.x - offsetX, iTouchBeganPosition.y + offsetY, iTouchBeganPosition.z);
			
			if (!CurrentWeaponCountExistsLimit(WeaponType.HomingMissile))
			CreateWeapon(iWeapon, iWeaponPrefab, aimPosition, newStartPosition, iHeadPosition, iBodyPosition);
			
			newStartPosition = new Vector3(iTouchBeganPosition.x + offsetX, iTouchBeganPosition.y - offsetY, iTouchBeganPosition.z);
			
			if (!CurrentWeaponCountExistsLimit(WeaponType.HomingMissile))
			CreateWeapon(iWeapon, iWeaponPrefab, aimPosition, newStartPosition, iHeadPosition, iBodyPosition);
			
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Sticks a post-it on OnBegan only, and only once the cooldown has elapsed. The post-it is
	/// glued to whatever object is picked under the touch, or otherwise pulled to z = -0.01. It is
	/// then tilted randomly by up to ±20° and pushed 0.0025 past the most recent post-it with the
	/// same glued state, so stacked notes never share a depth. The boss flags take the same depth
	/// path either way.
	/// </summary>
	GameObject CreatePostItWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isTouchingBoss, BodyPart touchedBody)
	{
		GameObject weapon = null;
		PostItWeaponScript weaponScript = iWeaponPrefab.GetComponent<PostItWeaponScript>();
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan && coolDownTimer <= 0)
		{
			coolDownTimer = timeBetweenClicks;
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			if (weapon == null)
				return null;
			
			// Try to glue the post-it to something it touches
			GameObject pickedObject = PlaySceneController.PickObject(Camera.main, iTouchBeganPosition);

			if (pickedObject != null)
				weapon.GetComponent<PostItWeaponScript>().GlueOnObject(pickedObject);
			else
			{
				// Just set the post-it in the 'foreground'
				Vector3 pos = weapon.transform.position;
				pos.z = -0.01f;
				weapon.transform.position = pos;
			}

			// Rotate post it
			float maxRotation = 20;
			Vector3 postItRotation = Vector3.zero;
			postItRotation.z = UnityEngine.Random.Range(-maxRotation, maxRotation);
			weapon.transform.eulerAngles = postItRotation;
			
			// change post it z-plane as seen in the scene
			PostItWeaponScript script = weapon.GetComponent<PostItWeaponScript>();
			
			// GetPreviousPostIt skips the ring slot that was just filled, so when this post-it
			// entered the ring the lookup finds an earlier one rather than itself.
			GameObject prevPostIt = GetPreviousPostIt(script.IsGluedOnObject());
			if (prevPostIt != null)
			{
				Vector3 position = weapon.transform.position;
				if (isTouchingBoss)
				{
					weapon.transform.position = new Vector3(position.x, position.y, prevPostIt.transform.position.z-0.0025f);
				}
				else
				{	
					weapon.transform.position = new Vector3(position.x, position.y, prevPostIt.transform.position.z-0.0025f);
			
				}
			}
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Creates the lightning weapon once and then forwards every touch phase, including the one
	/// that created it, to its script. willFire ends up true on both paths, so the forwarding is
	/// unconditional.
	/// </summary>
	GameObject CreateLightningWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		
		bool willFire = false;
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			willFire = true;
		}
		else
		{
			willFire = true;
		}
		
		if (willFire)
		{
			weapon.GetComponent<LightningWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
		}

		return weapon;
	}
	
	/// <summary>
	/// Same single-instance pattern as lightning. Creating the rifle also switches the sniper zoom
	/// on against the rifle's transform, and the first touch is forwarded as well.
	/// </summary>
	GameObject CreateSniperRifleWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}

		bool willFire = false;
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			new MessageSniperZoom(weapon.transform, true);

			Debug.Log("Creating Sniper Rifle");

			willFire = true;
		}
		else
		{
			willFire = true;
		}

		if (willFire)	
		{
			weapon.GetComponent<SniperRifleWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
		}

		return weapon;
	}
	
	/// <summary>
	/// No tap or hold distinction. Any phase that arrives after the cooldown has elapsed spawns a
	/// crow and forwards the touch to it, so holding spawns one crow per COOL_DOWN_RAPID_CLICK
	/// interval.
	/// </summary>
	GameObject CreateCrowsWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		CrowsWeaponScript weaponScript = iWeaponPrefab.GetComponent<CrowsWeaponScript>();

		GameObject weapon = null;

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (coolDownTimer <= 0)
		{
			coolDownTimer = timeBetweenClicks;
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			CrowsWeaponScript script = weapon.GetComponent<CrowsWeaponScript>();
			script.WeaponAction(iTouchEndedPosition, iTouchType);
			if (weapon == null)
				return null;
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Same tap/hold machine as CreateArrowWeapon, but with a fixed 0.3 s hold threshold and
	/// COOL_DOWN_HOLD as the auto-fire interval. Every shot picks the object under the touch end
	/// and passes it, possibly null, to SplashOnObject.
	/// </summary>
	GameObject CreatePaintballGunWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{   
		PaintballGunWeaponScript weaponScript = iWeaponPrefab.GetComponent<PaintballGunWeaponScript>();

		GameObject weapon = null;

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		if (iTouchType == TouchType.OnBegan)
		{
			readyToAutoFireTimer = 0.3f;
		}
		else
		{
			if (coolDownTimer > 0)
				return null;

			// check whether to create a weapon
			bool willCreateWeapon = false;
			if (iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary)
			{
				// auto fire mode
				if (readyToAutoFireTimer < 0)
				{
					willCreateWeapon = true;
					coolDownTimer = weaponScript.COOL_DOWN_HOLD[iLevel];
				}		
			}
			else if (iTouchType == TouchType.OnEnded)
			{
				// if auto fire was not used, that's a rapid click
				if (readyToAutoFireTimer > 0)
				{ 
					willCreateWeapon = true;
					coolDownTimer = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
				}
			}

			if (willCreateWeapon)
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);

				if (weapon == null)
					return null;

				// Try to splash the paint on something it touches
				GameObject pickedObject = PlaySceneController.PickObject(Camera.main, iTouchEndedPosition);

				weapon.GetComponent<PaintballGunWeaponScript>().SplashOnObject(pickedObject);
			}

		}
		
		return weapon;
	}
	
	/// <summary>
	/// One fart per touch, on OnBegan only, gated by the shared cooldown. Later phases return null.
	/// </summary>
	GameObject CreateFartWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{	
		FartWeaponScript weaponScript = iWeaponPrefab.GetComponent<FartWeaponScript>();

		GameObject weapon = null;

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan && coolDownTimer <= 0)
		{
			coolDownTimer = timeBetweenClicks;
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			if (weapon == null)
				return null;
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Same OnBegan-plus-cooldown gating as the fart, with the ghost's own cooldown table.
	/// </summary>
	GameObject CreateGhostWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{	
		GhostWeaponScript weaponScript = iWeaponPrefab.GetComponent<GhostWeaponScript>();

		GameObject weapon = null;

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan && coolDownTimer <= 0)
		{
			coolDownTimer = timeBetweenClicks;
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			if (weapon == null)
				return null;
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Single-instance claw. Both the creating touch and every later touch go to
	/// ClawWeaponScript.WeaponAction; the two branches differ only in whether the instance is
	/// created first.
	/// </summary>
	GameObject CreateClawWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			weapon.GetComponent<ClawWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType); 
		}
		else
		{
			weapon.GetComponent<ClawWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);		
		}

		return weapon;
	}
	
	/// <summary>
	/// Same single-instance forwarding as the claw, for the boxing glove.
	/// </summary>
	GameObject CreateBoxingGloveWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			weapon.GetComponent<BoxingGloveWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType); 
		}
		else
		{
			weapon.GetComponent<BoxingGloveWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);		
		}

		return weapon;
	}
	
	/// <summary>
	/// The touch that creates the weapon is not forwarded. Later touches reach SlashWeaponScript
	/// only when not dragging, so a drag can create the weapon but never trigger it.
	/// </summary>
	GameObject CreateSlashWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else
		{
			if (!isDragging)
				weapon.GetComponent<SlashWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Single-instance like the slash path, but the touch end is raised 300 px first. The weapon
	/// therefore spawns above the touch and the swipe vector changes with it. On every call,
	/// whether creating or forwarding, both hands get a horizontal push of +500 or -500 with even
	/// odds.
	/// </summary>
	GameObject CreateAnnoyingWife(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		// Vector3 is a value type, so this changes only the local copy used below.
		iTouchEndedPosition.y += 300;
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else
		{
			if (!isDragging)
				weapon.GetComponent<SlashWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			
		}
		
		//randomize dir
		if (UnityEngine.Random.Range(0,100) < 50)
		{
			weapon.GetComponent<AnnoyingWifeWeaponScript>().rightHandRef.GetComponent<Rigidbody>().AddForce(500, 0, 0);
			weapon.GetComponent<AnnoyingWifeWeaponScript>().leftHandRef.GetComponent<Rigidbody>().AddForce(500, 0, 0);
		}
		else
		{
			weapon.GetComponent<AnnoyingWifeWeaponScript>().rightHandRef.GetComponent<Rigidbody>().AddForce(-500, 0, 0);
			weapon.GetComponent<AnnoyingWifeWeaponScript>().leftHandRef.GetComponent<Rigidbody>().AddForce(-500, 0, 0);
		}
	
		return weapon;
	}
	
	/// <summary>
	/// Creates a new instance on every call that reaches it, with no cooldown or tap/swipe check.
	/// </summary>
	GameObject CreateEvilSatoSan(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		return weapon;
	}
	
	GameObject CreatePsy(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		return weapon;
	}
	
	/// <summary>
	/// Same as the slash path, with TankWeaponScript receiving the forwarded non-drag touches.
	/// </summary>
	GameObject CreateTankWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		
		if (!weaponAlreadyExisted)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else
		{
			if (!isDragging)
				weapon.GetComponent<TankWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Manages up to three forks, told apart by the subType on their PitchforkWeaponScript (0, 1 or
	/// 2). pitchfork0..2 are keyed by that subType, not by creation order. The weapon level decides
	/// which subType the next fork gets and how many may coexist. A priority chain then either
	/// triggers a stabbed fork that was clicked, creates a fork in a free slot, or forwards the
	/// touch to select one.
	/// </summary>
	GameObject CreatePitchforkWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		int iLevel = GetWeaponLevel(iWeapon);
		GameObject weapon = null;
		
		GameObject pitchfork0 = null, pitchfork1 = null, pitchfork2 = null;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();

			if (script.weaponType == WeaponType.Pitchfork)
			{
				if(meleeWeapon.GetComponent<PitchforkWeaponScript>().subType== 0 )
				{
					pitchfork0 = meleeWeapon;
				}
				else if (meleeWeapon.GetComponent<PitchforkWeaponScript>().subType == 1)
				{
					pitchfork1 = meleeWeapon;
				}
				else if (meleeWeapon.GetComponent<PitchforkWeaponScript>().subType == 2)
				{
					pitchfork2 = meleeWeapon;
				}
			}
		}
		
		// These flags are sampled once from the forks' current state. Actions taken later in this
		// call do not update them.
		bool isPitchfork0Stabbing = pitchfork0 != null && pitchfork0.GetComponent<PitchforkWeaponScript>().isBossStabbed();
		bool isPitchfork1Stabbing = pitchfork1 != null && pitchfork1.GetComponent<PitchforkWeaponScript>().isBossStabbed();
		bool isPitchfork2Stabbing = pitchfork2 != null && pitchfork2.GetComponent<PitchforkWeaponScript>().isBossStabbed();
		
		bool isPitchfork0HoldingPitchfork = pitchfork0!=null && pitchfork0.GetComponent<PitchforkWeaponScript>().isHoldingPitchfork();
		bool isPitchfork1HoldingPitchfork = pitchfork1!=null && pitchfork1.GetComponent<PitchforkWeaponScript>().isHoldingPitchfork();
		bool isPitchfork2HoldingPitchfork = pitchfork2!=null && pitchfork2.GetComponent<PitchforkWeaponScript>().isHoldingPitchfork();
		
		bool isPitchfork0Selected = pitchfork0!=null && pitchfork0.GetComponent<PitchforkWeaponScript>().isPitchforkSelected();
		bool isPitchfork1Selected = pitchfork1!=null && pitchfork1.GetComponent<PitchforkWeaponScript>().isPitchforkSelected();
		bool isPitchfork2Selected = pitchfork2!=null && pitchfork2.GetComponent<PitchforkWeaponScript>().isPitchforkSelected();
		
		
		// Equivalent to pitchfork0, pitchfork1 or pitchfork2 being non-null respectively, because
		// each variable was filled only for its own subType.
		bool isPitchforkInGame = ( pitchfork0 != null && pitchfork0.GetComponent<PitchforkWeaponScript>().subType == 0) 
			|| ( pitchfork1 != null && pitchfork1.GetComponent<PitchforkWeaponScript>().subType == 0) 
			|| ( pitchfork2 != null && pitchfork2.GetComponent<PitchforkWeaponScript>().subType == 0);
		
		bool isClubInGame = ( pitchfork0 != null && pitchfork0.GetComponent<PitchforkWeaponScript>().subType == 1) 
			|| ( pitchfork1 != null && pitchfork1.GetComponent<PitchforkWeaponScript>().subType == 1) 
			|| ( pitchfork2 != null && pitchfork2.GetComponent<PitchforkWeaponScript>().subType == 1);
		
		bool isShurikenInGame = ( pitchfork0 != null && pitchfork0.GetComponent<PitchforkWeaponScript>().subType == 2) 
			|| ( pitchfork1 != null && pitchfork1.GetComponent<PitchforkWeaponScript>().subType == 2) 
			|| ( pitchfork2 != null && pitchfork2.GetComponent<PitchforkWeaponScript>().subType == 2);
		
		int subType = 0;
		
		// Level 1: with no fork present, Random.Range(0,2) picks 0 or 1; otherwise the missing one
		// of the two is chosen. Level 2: a random 0..2 is rerolled away from an existing subType
		// toward a missing one. For example, with subtypes 0 and 2 present, a roll of 0 becomes 1.
		// Any other level keeps subType 0.
		if (iLevel == 1)
		{
			//Two forks game
			if (!isPitchforkInGame && !isClubInGame) // No forks in the game
				subType = UnityEngine.Random.Range(0,2);
			else if (isPitchforkInGame) // Only club
				subType = 1;
			else if (isClubInGame) // Only pitchfork
				subType = 0;
		} 
		else if (iLevel == 2)
		{
			//Three forks
			subType = UnityEngine.Random.Range(0,3);
			if (isPitchforkInGame && subType == 0) // Pitchfork exists. Create club or shuriken 
			{
				if (isShurikenInGame) // Shuriken exits. Create Club
					subType = 1;
				else // Shuriken does not exist. Create shuriken
					subType = 2;
			} 
			else if (isClubInGame && subType == 1)
			{
				if (isShurikenInGame) // Shuriken exits. Create pitchfork
					subType = 0;
				else // Shuriken does not exist. Create shuriken
					subType = 2;
			}
			else if (isShurikenInGame && subType == 2)
			{
				if (isClubInGame) // Club exists. Create pitchfork
					subType = 0;
				else // Club does not exist. Create club
					subType = 1;
			}
		}
		
		// If user clicks on existing fork
		// if boss is stabbed, and none of the forks are held
		if (iTouchType == TouchType.OnBegan && pitchfork0 != null && isPitchfork0Stabbing && !isPitchfork0HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork2HoldingPitchfork &&
			pitchfork0.GetComponent<PitchforkWeaponScript>().isClickOnFork(iTouchEndedPosition)) // boss is stabbed & pitchfork0 not held
		{
			// Stab and destroy pitchfork0
			pitchfork0.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
		}
		else if (iTouchType == TouchType.OnBegan && pitchfork1 != null && isPitchfork1Stabbing && !isPitchfork0HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork2HoldingPitchfork  &&
				pitchfork1.GetComponent<PitchforkWeaponScript>().isClickOnFork(iTouchEndedPosition))
		{
			// Stab and destroy pitchfork1
			pitchfork1.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
		}
		else if (iTouchType == TouchType.OnBegan && pitchfork2 != null && isPitchfork2Stabbing && !isPitchfork0HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork2HoldingPitchfork &&
				pitchfork2.GetComponent<PitchforkWeaponScript>().isClickOnFork(iTouchEndedPosition))
		{
			// Stab and destroy pitchfork2
			pitchfork2.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
		}
		// If player hasn't created any stab
		else if (pitchfork0==null && !isPitchfork1HoldingPitchfork&& !isPitchfork2HoldingPitchfork && !isPitchfork1Selected && !isPitchfork2Selected)
		{			
			// Create stab
			weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/Pitchfork" + subType + "Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			// The subType is stamped after creation so that later scans can classify this fork.
			weapon.GetComponent<PitchforkWeaponScript>().subType = subType;
		}
		else // If stab already exists, hold or deselect pitchfork
		{
			// Player already has stab0
			if (pitchfork0 != null && (!isPitchfork0Stabbing || isPitchfork0HoldingPitchfork) && !isPitchfork1HoldingPitchfork && !isPitchfork2HoldingPitchfork
				 && !isPitchfork1Selected && !isPitchfork2Selected)
			{
				// Select stab0
				if (!isDragging)
					pitchfork0.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			}
			// Player has the chance to have stab1
			else if (pitchfork1 == null && iLevel >= 1 && !isPitchfork2HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork0Selected	&& !isPitchfork2Selected)
			{
				// Create stab1
				weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/Pitchfork" + subType + "Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
				weapon.GetComponent<PitchforkWeaponScript>().subType = subType;
			}
			else if (pitchfork1 != null && (!isPitchfork1Stabbing || isPitchfork1HoldingPitchfork) && !isPitchfork0HoldingPitchfork && !isPitchfork2HoldingPitchfork && !isPitchfork0Selected && !isPitchfork2Selected)
			{
				// Select stab1
				if (!isDragging)
					pitchfork1.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			}
			// Player has the chance to have stab2
			else if (pitchfork2 == null && iLevel >= 2 && !isPitchfork0HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork0Selected && !isPitchfork1Selected)
			{
				// Create stab2
				weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/Pitchfork" + subType + "Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
				weapon.GetComponent<PitchforkWeaponScript>().subType = subType;
			}
			else if (pitchfork2 != null && (!isPitchfork2Stabbing || isPitchfork2HoldingPitchfork) && !isPitchfork0HoldingPitchfork && !isPitchfork1HoldingPitchfork && !isPitchfork0Selected && !isPitchfork1Selected
					&& !isDragging)
			{
				// Select stab2
				pitchfork2.GetComponent<PitchforkWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			}
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Places a landmine on every call. WeaponAction already restricts this to OnBegan.
	/// </summary>
	GameObject CreateLandmineWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		GameObject weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		return weapon;
	}
	
	/// <summary>
	/// Gesture throw used by several families. OnBegan opens the swipe window. At OnEnded, a
	/// movement over MIN_DISTANCE_TO_AIM within MAX_SWIPE_TIME throws along the swipe and ignores
	/// the cooldown. Anything else is a tap that drops the weapon at the end point, only once the
	/// cooldown has elapsed. For example, begin (100,100), end (160,180) after 0.4 s gives distance
	/// 100 with 0.3 s of window left, so it is a swipe.
	/// </summary>
	GameObject CreatePopWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		GameObject weapon = null;
		PopWeaponScript weaponScript = iWeaponPrefab.GetComponent<PopWeaponScript>();

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];

		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				coolDownTimer = timeBetweenClicks;
				// Passing the end point as both positions gives CreateWeapon zero distance, so it
				// uses a zero vector and LAUNCH_WEAPON_FORCE.
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}

		}
		
		return weapon;
	}
	
	/// <summary>
	/// Same gesture rules as the pop, but each gesture creates level+1 coins; level 2 gives 3
	/// coins. The tap cooldown is a fixed 0.15 s, and only the last coin created is returned.
	/// </summary>
	GameObject CreateCoinWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		GameObject weapon = null;
		FruitWeaponScript weaponScript = iWeaponPrefab.GetComponent<FruitWeaponScript>();
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = 0.15f;
		
		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				for (int i=0; i<=iLevel; i++)
					weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				coolDownTimer = timeBetweenClicks;

				for (int i=0; i<=iLevel; i++)
					weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			
		}
		
		return weapon;
	}
	
	GameObject CreateDessertWeapon(WeaponType iWeapon, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		GameObject weapon = null;
		// The upper bound of the integer Random.Range is exclusive, so this draws 0..level. At
		// level 0 it is always pie, level 1 gives pie or cupcake, and level 2 gives each of the
		// three with 1/3 odds. Higher levels favour cake because every roll of 2 or more selects
		// it.
		int chance = UnityEngine.Random.Range(0, GetWeaponLevel(WeaponType.Cake) + 1);
		if (chance == 0)
			weapon = Resources.Load("Prefabs/Weapon Prefabs/PiePrefab") as GameObject;
		else if (chance == 1)
			weapon = Resources.Load("Prefabs/Weapon Prefabs/cupcakePrefab") as GameObject;
		else
			weapon = Resources.Load("Prefabs/Weapon Prefabs/CakePrefab") as GameObject;
		
		if (weapon != null)
		{
			// The dessert is thrown as Cake. Its level comes from the Cake entry, and its cooldown
			// comes from whichever dessert prefab was rolled for this phase.
			return CreateFruitWeapon(iWeapon, weapon, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		}
		return null;
	}
	
	/// <summary>
	/// The standard throw: a quick swipe throws along the swipe, and a slow tap drops at the end
	/// point under the prefab's rapid-click cooldown. A drag that started at OnBegan voids the
	/// gesture.
	/// </summary>
	GameObject CreateFruitWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;
		
		GameObject weapon = null;
		FruitWeaponScript weaponScript = iWeaponPrefab.GetComponent<FruitWeaponScript>();
		
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		
		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				coolDownTimer = timeBetweenClicks;
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			
		}
		
		return weapon;
		
	}
	
	/// <summary>
	/// Same rules as the fruit throw, except that the tap branch still passes both points. A slow
	/// drag longer than MIN_DISTANCE_TO_AIM is therefore thrown along the drag, under the cooldown.
	/// </summary>
	GameObject CreateGrenadeWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;
		GameObject weapon = null;
		GrenadeWeaponScript weaponScript = iWeaponPrefab.GetComponent<GrenadeWeaponScript>();
		
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;

		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				coolDownTimer = timeBetweenClicks;
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
		}
		
		return weapon;
	}
	
	/// <summary>
	/// A missing level counts as 0. At level 2 or above, each call has an 8% chance of the
	/// alternate prefab. The cooldown is read from whichever prefab was chosen, and the gesture
	/// rules match the grenade's.
	/// </summary>
	GameObject CreatePumpkinGrenadeWeapon(WeaponType iWeapon, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		GameObject weapon = null;

		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = 0;
		
		
		
		GameObject prefab = null;
		if (iLevel >= 2 && UnityEngine.Random.value < 0.08f)
			prefab = Resources.Load("Prefabs/Weapon Prefabs/PumpkinGrenade2Prefab") as GameObject;
		else
			prefab = Resources.Load("Prefabs/Weapon Prefabs/PumpkinGrenadePrefab") as GameObject;

		GrenadeWeaponScript weaponScript = prefab.GetComponent<GrenadeWeaponScript>();
		float timeBetweenClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				weapon = CreateWeapon(iWeapon, prefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				coolDownTimer = timeBetweenClicks;
				weapon = CreateWeapon(iWeapon, prefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Swipe or tap, with no cooldown at all, so every non-drag touch end spawns a bottle. The
	/// local weapon is never assigned, so the method returns null in every case, even when a bottle
	/// is created.
	/// </summary>
	GameObject CreateFlamingBottleWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;
		GameObject weapon = null;

		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
				
			}
			else // Rapid click if slow tap
			{
				CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Only a quick swipe creates anything; slow taps and long holds produce nothing. The result is
	/// not assigned to weapon, so null is always returned.
	/// </summary>
	GameObject CreatePlatesWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;
		
		GameObject weapon = null;

		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Bats spawn from a coroutine on this component, so this returns before any bat exists and
	/// always returns null.
	/// </summary>
	GameObject CreateBatWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		StartCoroutine(CreateBatWeaponHelper(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType));

		GameObject weapon = null;
		return weapon;
	}

	/// <summary>
	/// Spawns three bats 0.5 s apart, each scaled uniformly between 0.4 and 1. The end point is
	/// multiplied by fresh random factors each time, so the changes compound and later bats tend
	/// toward the screen origin. For example, end (800,400) with factors 0.5 becomes (400,200) and
	/// then (200,100).
	/// </summary>
	IEnumerator CreateBatWeaponHelper(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		int numBats = 3;
		for(int i = 0; i < numBats; i++)
		{
			float randomScale = UnityEngine.Random.Range(0.4f,1f);
			iTouchEndedPosition.x *= UnityEngine.Random.value;
			iTouchEndedPosition.y *= UnityEngine.Random.value;
			GameObject weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			weapon.transform.localScale = new Vector3(randomScale,randomScale,randomScale);
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Throw rules like the fruit, but the tap branch only checks the cooldown and never sets it.
	/// Taps are therefore held back only by a cooldown left over from another weapon.
	/// </summary>
	GameObject CreateChalkWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		GameObject weapon = null;
		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = MAX_SWIPE_TIME;
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && swipeTimer > 0) // Swipe if quick gesture
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
				
			}
			else if (coolDownTimer <= 0) // Rapid click if slow tap
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			}
			
		}
		
		return weapon;

	}
	
	/// <summary>
	/// Uses its own 1.5 s window. At the end, any movement beyond MIN_DISTANCE_TO_AIM creates a
	/// phone once swipeTimer has dropped below 1.5, which happens after a single Update. Phones
	/// fill the first free slot: slot 0 always, slot 1 from level 1, and slot 2 only at level 2.
	/// With all allowed slots full, nothing is created.
	/// </summary>
	GameObject CreatePhoneWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		if (touchStartedWithDrag)
			return null;

		GameObject weapon = null;
		float maxSwipeTime = 1.5f;

		if (iTouchType == TouchType.OnBegan)
		{
			swipeTimer = maxSwipeTime;
		}
		else if (iTouchType == TouchType.OnStationary || 
				iTouchType == TouchType.OnMoved)
		{
		}
		else if (iTouchType == TouchType.OnEnded) 
		{
			float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
			
			if (distance > MIN_DISTANCE_TO_AIM && 
				swipeTimer < maxSwipeTime) // Create a phone if the gesture was held for long enough
			{
				bool phone1existed = false;
				bool phone2existed = false;
				bool phone3existed = false;
				foreach (GameObject meleeWeapon in allMeleeWeapons)
				{
					if (meleeWeapon == null)
						continue;
					WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
					if (script.weaponType == WeaponType.Phone)
					{
						// Existing phones are classified through MeleeWeaponScript.subType, while
						// new ones are tagged through PhoneWeaponScript.setSubType below.
						if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 0)
						{
							print ("phone1existed");
							phone1existed = true;
						}
						else if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 1)
						{
							phone2existed = true;
						}
						else if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 2)
						{
							phone3existed = true;
						}
					}
				}
				
				print ("touch begain:" + iTouchBeganPosition);
				print ("touch ended:" + iTouchEndedPosition);
				int iLevel = GetWeaponLevel(iWeapon);
				if (!phone1existed)
				{
					weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/PhonePrefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
					weapon.GetComponent<PhoneWeaponScript>().setSubType(0);
				}
				else if (!phone2existed && iLevel >= 1)
				{
					weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/PhonePrefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
					weapon.GetComponent<PhoneWeaponScript>().setSubType(1);
				}
				else if (!phone3existed && iLevel == 2)
				{
					weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/PhonePrefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
					weapon.GetComponent<PhoneWeaponScript>().setSubType(2);
				}
			}
		}
		
		
		return weapon;
	}
	
	/// <summary>
	/// Fills the first free club slot among GolfClub0, 1 and 2, gated by level as for the phones.
	/// This method never sets subType, so the scan can only tell the clubs apart through the value
	/// each instance's MeleeWeaponScript already carries.
	/// </summary>
	GameObject CreateClubWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{	
		bool did0Exist = false;
		bool did1Exist = false;
		bool did2Exist = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();

			if (script.weaponType == WeaponType.Club)
			{
				if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 0)
				{
					did0Exist = true;
				}
				else if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 1)
				{
					did1Exist = true;
				}
				else if (meleeWeapon.GetComponent<MeleeWeaponScript>().subType == 2)
				{
					did2Exist = true;
				}
			}
		}

		GameObject weapon = null;
		int iLevel = GetWeaponLevel(iWeapon);
		if (!did0Exist)
		{
			weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/GolfClub0Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else if (!did1Exist && iLevel >= 1)
		{
			weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/GolfClub1Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		else if (!did2Exist && iLevel == 2)
		{
			weapon = CreateWeapon(iWeapon, Resources.Load("Prefabs/Weapon Prefabs/GolfClub2Prefab") as GameObject, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Throws the ball through the single-instance melee path. When no pin is tracked, it creates
	/// three pins, forces them to level 0, hands them to the ball script and starts
	/// PlaceNewPins(0). That coroutine is started once per pin inside the loop.
	/// </summary>
	GameObject CreateBowlingBallWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		bool bowlingPinExists = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == WeaponType.BowlingPin)
			{
				bowlingPinExists = true;
				break;
			}
		}
		
		int NUM_PINS = 3;
		
		Vector2 screenCenter = GameController.instance.GetCenterPointOfScreen();
		Vector3 ballTargetPos = new Vector3(screenCenter.x * 0.4f, screenCenter.y * 0.75f, 0);
		if (iTouchEndedPosition.x < screenCenter.x)
			ballTargetPos.x += screenCenter.x;
		
		GameObject weapon = CreateMeleeWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);
		BowlingBallWeaponScript weaponScript = weapon.GetComponent<BowlingBallWeaponScript>();
		
		// Only x and y reach GetWeaponPositionByClick, so the -1000 depth has no effect. Pins
		// first appear at the world point of the screen origin at the standard spawn depth.
		Vector3 initPos = new Vector3(0, 0, -1000);
		if (!bowlingPinExists)
		{
			GameObject pinPrefab = Resources.Load("Prefabs/Weapon Prefabs/BowlingPinPrefab") as GameObject;
			
			for (int i=0; i<NUM_PINS; i++)
			{
				GameObject pin = CreateWeapon(WeaponType.BowlingPin, pinPrefab, initPos, initPos, iBodyPosition, iHeadPosition);
				pin.name = "BowlingPin";
				WeaponScript script = pin.GetComponent<WeaponScript>();
				script.SetLevel(0); // start at level 0 always so that it gets destroyed afterwards

				weaponScript.AddPin(pin);

				StartCoroutine(weaponScript.PlaceNewPins(0));
			}
		}
		
		
		return weapon;
	}
	
	GameObject CreateFirecrackerWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		// Firecracker handle touch is different
		// Firecracker handle touch is done outside this, because we need it to check for releasing within the unity action only
		
		GameObject weapon = null;
		// Creation waits for the touch to end.
		if (iTouchType == TouchType.OnEnded)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Creates nothing and returns null for every input.
	/// </summary>
	GameObject CreateMarioPlantWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		return null;
	}
	
	/// <summary>
	/// A held weapon. It is created on the first phase other than OnEnded, receives every non-drag
	/// phase, including the creating one, through SlashWeaponScript, and is destroyed with
	/// DestroyWeapon when the touch ends.
	/// </summary>
	GameObject CreateEnergySwordWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType, bool isDragging)
	{
		GameObject weapon = null;
		bool weaponAlreadyExisted = false;
		foreach (GameObject meleeWeapon in allMeleeWeapons)
		{
			if (meleeWeapon == null)
				continue;
			WeaponScript script = meleeWeapon.GetComponent<WeaponScript>();
			if (script.weaponType == iWeapon)
			{
				weaponAlreadyExisted = true;
				weapon = meleeWeapon;
				break;
			}
		}
		
		if (iTouchType == TouchType.OnEnded)
		{
			if (weaponAlreadyExisted)
			{
				weapon.GetComponent<WeaponScript>().DestroyWeapon();	
			}
		}
		else
		{
			if (!weaponAlreadyExisted)
			{
				weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);
			
			}
			
			if (!isDragging)
			{
				weapon.GetComponent<SlashWeaponScript>().WeaponAction(iTouchEndedPosition, iTouchType);
			}
		}
		return weapon;
	}
	
	/// <summary>
	/// Counts the hovering missiles in the projectile ring against maximumCount[level]. While under
	/// the cap, a missile fires with the tap/hold timing. Once at the cap, a fresh touch launches
	/// every hovering missile found. The level from GetWeaponLevel indexes maximumCount directly.
	/// </summary>
	GameObject CreateHoveringMissileWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		GameObject weapon = null;
		if (iWeaponPrefab == null)
			return null;
		
		WeaponScript prefabScript = iWeaponPrefab.GetComponent<HoveringMissileWeaponScript>();

		HoveringMissileWeaponScript[] hoverMissileArray = GetHoverMissiles ();
		int iLevel = GetWeaponLevel(iWeapon);
		int missileCount = hoverMissileArray.Length;
		int defaultMaxCount = prefabScript.maximumCount[iLevel];

		if (missileCount < defaultMaxCount)
		{
			weapon = CreateArrowWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition, iTouchType);	
		}
		else if (iTouchType == TouchType.OnBegan)
		{
			foreach (HoveringMissileWeaponScript script in hoverMissileArray)
			{
				script.LaunchHoveringMissile();
			}
		}
		
		
		return weapon;
	}
	
	/// <summary>
	/// Creates a shuriken on OnEnded and then syncs readyToAutoFireTimer with the new instance. The
	/// count is taken before the creation. The shared timer restarts from the instance's
	/// COOL_DOWN_AUTO_FIRE value when none existed, when the count was at the cap, or when the
	/// timer had run out. Otherwise the new shuriken inherits the remaining time; for example, two
	/// existing and 1.2 s left gives the third one 1.2.
	/// </summary>
	GameObject CreateGiantShurikenWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		GameObject weapon = null;
		if (iWeaponPrefab == null)
			return null;
		
		WeaponScript prefabScript = iWeaponPrefab.GetComponent<GiantShurikenWeaponScript>();
		
		GiantShurikenWeaponScript[] GiantShurikenArray = GetGiantShurikens ();
		int iLevel = GetWeaponLevel(iWeapon);
		int missileCount = GiantShurikenArray.Length;
		int defaultMaxCount = prefabScript.maximumCount[iLevel];
		
		
		if (iTouchType == TouchType.OnEnded)
		{
			weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iHeadPosition, iBodyPosition);	
		}
		
		// Get current cool down timer
		// If there already exists Giant Shuriken supported by that cool down timer, use that one
		// else create a new timer
		if (weapon != null)
		{
			GiantShurikenWeaponScript script = weapon.GetComponent<GiantShurikenWeaponScript>();
			if (missileCount == 0 || missileCount == defaultMaxCount || readyToAutoFireTimer <= 0)
			{
				readyToAutoFireTimer = script.COOL_DOWN_AUTO_FIRE[script.currentLevel];	
			}

			// Writes the shared remaining time back into the instance's own cooldown entry, so the
			// new shuriken fires on the same schedule as the ones already out.
			script.COOL_DOWN_AUTO_FIRE[script.currentLevel] = readyToAutoFireTimer;		
		}
		
		
		return weapon;
	}
	
	/// <summary>
	/// Charge-and-release fireball. OnBegan clears the timer, and the first held phase starts it at
	/// chargeTime. While the touch is held, elapsed time is chargeTime minus the timer. Another
	/// unlaunched fireball is added when elapsed reaches chargeTimeToNextLevel×count +
	/// minChargeTime, up to countPerLevel. With a step of 0.5 and a minimum of 0.2, fireballs
	/// appear at 0.2, 0.7 and 1.2 s. Each gets chargeLevel equal to its index and the first
	/// fireball's angle.
	/// </summary>
	GameObject CreateChargableFireBall(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		ChargableWeaponScript weaponPrefabScript = iWeaponPrefab.GetComponent<ChargableWeaponScript>();
		ChargableWeaponScript[] chargableArray = GetChargableWeapon();
		int chargableCount = chargableArray.Length;
		float swipeDistance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
		
		GameObject weapon = null;
		if (iWeaponPrefab == null)
			return null;
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponPrefabScript.currentLevel;
		float chargeTime = weaponPrefabScript.chargeTime[iLevel];
		float timeBetweenRapidClicks = weaponPrefabScript.COOL_DOWN_RAPID_CLICK[iLevel];
		
		if (iTouchType == TouchType.OnBegan)
		{
			readyToAutoFireTimer = 0;
		}
		else if (iTouchType == TouchType.OnStationary || iTouchType == TouchType.OnMoved)
		{
			if (readyToAutoFireTimer <= 0)
			{
				readyToAutoFireTimer = chargeTime;
			}
			else if (chargableCount < weaponPrefabScript.countPerLevel[iLevel] &&
				chargeTime-readyToAutoFireTimer >= weaponPrefabScript.chargeTimeToNextLevel[iLevel]*chargableCount +
					weaponPrefabScript.minChargeTime)
			{
				
				weapon = CreateChargingWeapon(iWeapon, iWeaponPrefab, iTouchBeganPosition, iTouchEndedPosition, iBodyPosition, iHeadPosition);
				weapon.GetComponent<ChargableWeaponScript>().chargeLevel = chargableCount;
				
				if (chargableCount > 0)
					weapon.GetComponent<ChargableWeaponScript>().firstAngle = chargableArray[0].Angle;
			}
			
			// The array was taken before any fireball created this frame, so a new fireball gets
			// its rotation point on the next held phase.
			foreach (ChargableWeaponScript chargable in chargableArray)
			{
				chargable.rotationPoint = GetWeaponPositionByClick(iTouchEndedPosition);
			}
			
		}
		else if (iTouchType == TouchType.OnEnded)
		{
			// Release launches all pending fireballs when any exist, when a cooldown is running,
			// or when the swipe is short but nonzero (75 px or less). With zero fireballs the loop
			// does nothing.
			if (chargableCount != 0 || coolDownTimer > 0 || (swipeDistance <= 75 && swipeDistance != 0))
			{
				foreach (ChargableWeaponScript chargable in chargableArray)
				{
					chargable.LaunchFireBall();	
				}
			}
		}

		return weapon;
	}
	
	/// <summary>
	/// Spawns a fireball at the touch end with the standard depth rules and registration, but never
	/// calls InitialLaunch. The fireball stays put until LaunchFireBall moves it.
	/// </summary>
	GameObject CreateChargingWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBossHeadPosition, Vector3 iBossBodyPosition)
	{
		GameObject weapon = null;

		float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
		Vector3 swipeVector = Vector3.zero;
		float speed = LAUNCH_WEAPON_FORCE;

		// Check for swipe 
		if (distance > MIN_DISTANCE_TO_AIM) // Swipe if quick gesture
		{
			swipeVector = iTouchEndedPosition - iTouchBeganPosition;
			
			float swipeTime = swipeTimer/MAX_SWIPE_TIME;
			speed = swipeVector.magnitude + swipeTime * 50;
		}

		Vector3 position = GetWeaponPositionByClick(iTouchEndedPosition);
		
		weapon = CreateWeapon(iWeapon, iWeaponPrefab, position);	
		
		WeaponScript weaponScript = weapon.GetComponent<WeaponScript>();
		if (!weaponScript.weaponInFrontOfBoss)
		{
			Vector3 weaponPos = weapon.transform.position;
			weapon.transform.position = new Vector3(weaponPos.x, weaponPos.y, -0.48f);
		}
		
		return weapon;
	}

	// Create dummy weapon for just displaying on scene.
	GameObject CreateChargingWeapon(GameObject iWeaponPrefab, Vector3 iTouchBeganPosition)
	{
		if (currentLauncher != null)
		{
			Destroy(currentLauncher);
			currentLauncher = null;
		}

		Vector3 position = GetWeaponPositionByClick(iTouchBeganPosition);
		GameObject dummy = (GameObject)Instantiate(iWeaponPrefab, position, Quaternion.identity);
		dummy.name = iWeaponPrefab.name;

		return dummy;
	}
	
	/// <summary>
	/// The common spawn. A gesture longer than MIN_DISTANCE_TO_AIM launches along end − begin at
	/// speed |vector| + (swipeTimer/MAX_SWIPE_TIME)×50. For example, (100,100) to (160,180) with
	/// 0.35 s of window left gives 100 + 0.5×50 = 125. A shorter gesture launches with a zero
	/// vector at LAUNCH_WEAPON_FORCE. Families that never open the swipe window get whatever
	/// swipeTimer the last throw left, usually zero or below, so their bonus is roughly nil.
	/// </summary>
	GameObject CreateWeapon(WeaponType iWeapon, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBossHeadPosition, Vector3 iBossBodyPosition)
	{
		GameObject weapon = null;

		float distance = Vector3.Distance(iTouchBeganPosition, iTouchEndedPosition);
		Vector3 swipeVector = Vector3.zero;
		float speed = LAUNCH_WEAPON_FORCE;
		
		// Check for swipe 
		if (distance > MIN_DISTANCE_TO_AIM) // Swipe if quick gesture
		{
			swipeVector = iTouchEndedPosition - iTouchBeganPosition;
			
			float swipeTime = swipeTimer/MAX_SWIPE_TIME;
			speed = swipeVector.magnitude + swipeTime * 50;
		}
		
		// The weapon always spawns at the touch end, even for swipes. The swipe start only shapes
		// the launch vector.
		Vector3 position = GetWeaponPositionByClick(iTouchEndedPosition);
		
		weapon = CreateWeapon(iWeapon, iWeaponPrefab, position);	
		
		WeaponScript weaponScript = weapon.GetComponent<WeaponScript>();
		// Weapons not flagged to be in front of the boss move from -0.54 to -0.48, the other side
		// of the standard spawn depth.
		if (!weaponScript.weaponInFrontOfBoss)
		{
			Vector3 weaponPos = weapon.transform.position;
			weapon.transform.position = new Vector3(weaponPos.x, weaponPos.y, -0.48f);
		}

		weaponScript.InitialLaunch(swipeVector, speed);
		return weapon;
	}
	
	/// <summary>
	/// Instantiates, applies the level and registers the weapon. The level comes from
	/// GetWeaponLevel, or from the instance's own currentLevel when that returns -1. lastForever
	/// weapons go to allMeleeWeapons, and long-lived ones go to the projectile ring. Short-lived
	/// weapons are not tracked and escape every limit and cleanup.
	/// </summary>
	GameObject CreateWeapon(WeaponType iWeaponType, GameObject iWeaponPrefab, Vector3 iPosition)
	{
		GameObject weapon = null;
		
		weapon = (GameObject)Instantiate(iWeaponPrefab, iPosition, Quaternion.identity);
		WeaponScript weaponScript = weapon.GetComponent<WeaponScript>();

		int iLevel = GetWeaponLevel(iWeaponType);
		if (iLevel == -1 && weaponScript != null)
			iLevel = weaponScript.currentLevel;
		weaponScript.SetLevel(iLevel);
			
		// First add weapon to array
		if (weaponScript.lastForever)
		{
			AddWeaponToMeleeArray(weapon);
		}
		else if (weaponScript.timeToDestroy > MIN_TIME_FOR_PROJECTILE_ARRAY)
		{
			AddWeaponToProjectileArray(weapon);
		}
			
		return weapon;
	}
	
	/// <summary>
	/// Spawns the launcher at the touch start after destroying any previous one, and sets its
	/// level. It aims from a random point on the segment between body and head toward that spot,
	/// then mirrors it horizontally when the launcher sits right of the body. Returns null without
	/// touching currentLauncher when no prefab was found.
	/// </summary>
	GameObject CreateLauncher(GameObject iLauncherPrefab, int iLevel, Vector3 iTouchBeganPosition, Vector3 iBodyPosition, Vector3 iHeadPosition)
	{
		if (iLauncherPrefab == null)
			return null;
		
		if (currentLauncher != null)
		{
			Destroy(currentLauncher);
			currentLauncher = null;
		}
		
		Vector3 position = GetWeaponPositionByClick(iTouchBeganPosition);
		
		GameObject weapon = (GameObject)Instantiate(iLauncherPrefab, position, Quaternion.identity);
		weapon.name = iLauncherPrefab.name;
		
		LauncherScript launcherScript = weapon.GetComponent<LauncherScript>();
		launcherScript.CurrentLevel = iLevel;
		
		// Random.value picks where along the body-to-head segment the launcher appears to be held:
		// 0 is the body and 1 is the head.
		Vector3 launcherHolderPosition = (iHeadPosition - iBodyPosition) * UnityEngine.Random.value + iBodyPosition;
		
		Vector3 direction = GetWeaponPositionByClick(iTouchBeganPosition) - launcherHolderPosition;
		
		Quaternion rotation = Quaternion.LookRotation(direction, new Vector3(0,0,-1));
		// Only the z and w components of the look rotation are kept, so the launcher turns only
		// within the screen plane.
		rotation.x = 0;
		rotation.y = 0;
		weapon.transform.rotation = rotation;
		
		if (iBodyPosition.x < position.x)
		{
			Vector3 scale = weapon.transform.localScale;
			weapon.transform.localScale = new Vector3(-1*scale.x,scale.y, scale.z);
		}
			
			
		return weapon;
	}
	
	/// <summary>
	/// Gun state machine. OnBegan spawns the launcher and arms the auto-fire wait. While held, it
	/// creates a launcher if none exists, or rotates the existing one along the swipe and
	/// auto-fires when the wait, the cooldown and reloading all allow. A quick release fires one
	/// rapid shot. Every shot spawns bullets parented to the launcher and ejects one shell. The
	/// launcher is destroyed at OnEnded, so each gesture gets its own.
	/// </summary>
	GameObject CreateLauncherAndBulletWeapon(WeaponType iWeapon, GameObject iLauncherPrefab, GameObject iWeaponPrefab, Vector3 iTouchBeganPosition, Vector3 iTouchEndedPosition, Vector3 iBodyPosition, Vector3 iHeadPosition, TouchType iTouchType)
	{
		GameObject weapon = null;		
		
		ArrowWeaponScript weaponScript = iWeaponPrefab.GetComponent<ArrowWeaponScript>();
		
		int iLevel = GetWeaponLevel(iWeapon);
		if (iLevel == -1)
			iLevel = weaponScript.currentLevel;
		
		float timeBetweenRapidClicks = weaponScript.COOL_DOWN_RAPID_CLICK[iLevel];
		float timeBetweenFirstAutoClicks = weaponScript.AUTO_FIRE_WAIT;
		float timeBetweenAutoClicks = weaponScript.COOL_DOWN_AUTO_FIRE[iLevel];
		
		bool willFire = false;
		
		if (iTouchType == TouchType.OnBegan)
		{
			// A null launcher prefab leaves currentLauncher null, and the firing block below then
			// does nothing for the whole gesture.
			currentLauncher = CreateLauncher(iLauncherPrefab, iLevel, iTouchBeganPosition, iBodyPosition, iHeadPosition);
			readyToAutoFireTimer = timeBetweenFirstAutoClicks;
		}
		else if (iTouchType == TouchType.OnMoved || iTouchType == TouchType.OnStationary)
		{
			// Create a launcher, if none exists
			if (currentLauncher == null)
			{
				currentLauncher = CreateLauncher(iLauncherPrefab, iLevel, iTouchBeganPosition, iBodyPosition, iHeadPosition);
				Debug.Log("No Launcher. Just create one");
			}
			else
			{
				// Check how I should rotate the Launcher compared to current Position
				Vector3 swipeVector = iTouchEndedPosition - iTouchBeganPosition;

				LauncherScript script = currentLauncher.GetComponent<LauncherScript>();
				script.RotateLauncher(swipeVector);
				
				
				// auto fire mode
				if (readyToAutoFireTimer <= 0 && coolDownTimer <= 0 && !script.IsReloadingAmmo())
				{
					willFire = true;
					coolDownTimer = timeBetweenAutoClicks;
				}
			}
		}
		else if (iTouchType == TouchType.OnEnded)
		{
			// if auto fire was not used, that's a rapid click
			if (readyToAutoFireTimer > 0 && coolDownTimer <= 0)
			{ 
				willFire = true;
				coolDownTimer = timeBetweenRapidClicks;
			}
			
		}
		
		if (willFire)
		{	
			if (currentLauncher != null)
			{
				LauncherScript launcherScript = currentLauncher.GetComponent<LauncherScript>();
				 
				if (iWeapon == WeaponType.Shotgun)
				{
					// Pellet count grows with level: (level+1)×3, so level 1 fires 6. Each pellet
					// calls DecrementAmmoAndReload, so one blast uses that many rounds.
					int numBullets = (iLevel+1) * 3;
					for (int i=0; i<numBullets; i++)
					{
						// The touch points are swapped, so CreateWeapon spawns the bullet at the
						// touch start, where the launcher stands. The bullet scripts then set the
						// direction through FireShotgunBullet or FireBullet.
						weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchBeganPosition, iHeadPosition, iBodyPosition);
						weapon.transform.parent = currentLauncher.transform;
						GunWeaponScript script = weapon.GetComponent<GunWeaponScript>();
						script.FireShotgunBullet(i, numBullets);
						script.FireBulletAction();
                        		
						launcherScript.FireLauncherAction();
						launcherScript.DecrementAmmoAndReload();
					}

					
				}
				else if (iWeapon == WeaponType.CandyCaneShotgun)
				{
					int numBullets = (iLevel+1) * 3;
					for (int i=0; i<numBullets; i++)
					{
						weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchBeganPosition, iHeadPosition, iBodyPosition);
						weapon.transform.parent = currentLauncher.transform;
						GunWeaponScript script = weapon.GetComponent<GunWeaponScript>();
						script.FireShotgunBullet(i, numBullets);
						script.FireBulletAction();
						
						launcherScript.FireLauncherAction();
						launcherScript.DecrementAmmoAndReload();
					}
					
					
				}
				else
				{
					weapon = CreateWeapon(iWeapon, iWeaponPrefab, iTouchEndedPosition, iTouchBeganPosition, iHeadPosition, iBodyPosition);
					weapon.transform.parent = currentLauncher.transform;

					GunWeaponScript script = weapon.GetComponent<GunWeaponScript>();
					script.FireBullet();
					script.FireBulletAction();
                   		
					launcherScript.FireLauncherAction();
					launcherScript.DecrementAmmoAndReload();
				}
				
				// One shell per firing event, not per pellet. The shell takes the next ring slot,
				// and the shell already in that slot is destroyed first.
				if (weapon != null && currentLauncher != null)
				{
					GameObject bullet = launcherScript.PopBulletShell(currentLauncher.transform.position);
					if (bullet != null)
					{
						GameObject previousBullet = allBullets[currentBulletIndex];
						if (previousBullet != null)
						{
							Destroy(allBullets[currentBulletIndex]);
						}
						
						allBullets[currentBulletIndex] = bullet;
						currentBulletIndex++;
						// Wraps 29 back to 0, so the 31st shell replaces the 1st.
						currentBulletIndex = currentBulletIndex%MAX_BULLET_COUNT;
						
					}
				}
			}
		}
		
		// Runs after firing, so the release shot leaves through the launcher before it is torn
		// down.
		if (currentLauncher != null && iTouchType == TouchType.OnEnded)
		{
			DestroyObject(currentLauncher);	
			currentLauncher = null;
		}
		
		if (currentLauncher != null && iWeapon == WeaponType.HairDryer)
		{	
			// The launcher sprite depends on the save file's last-used office and is reapplied on
			// every held call while the launcher exists.
			Office lastUsedOffice = GameController.instance.saveFile.lastUsedOffice;
			if (lastUsedOffice == Office.AmberModern)
				currentLauncher.GetComponent<HairDryerLauncherScript>().ChangeSprite("hairDryer2");
		}
		
		return weapon;
	}
	
	/// <summary>
	/// Spawns NUM_SHARDS rocks spread ±0.3 in x and 0 to 0.6 above the source, at the spawn depth.
	/// Each gets an explosion force of 500 to 1000 from the source point with radius 2.5, and a
	/// random spin within ±180°. They go through the three-argument CreateWeapon, so registration
	/// follows each prefab's flags.
	/// </summary>
	void CreateSmallRocks(Vector3 iPosition, int NUM_SHARDS)
	{
		for (int i=0; i<NUM_SHARDS; i++)
		{
			GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/SmallRockPrefab") as GameObject;
			
			if (prefab != null)
			{
				Vector3 position = iPosition;
				float offset = 0.6f;
				position.x += (UnityEngine.Random.value - 0.5f) * offset;
				position.y += (UnityEngine.Random.value) * offset;
				position.z = -0.54f; 
				
				GameObject shards = CreateWeapon(WeaponType.SmallRock, prefab, position);
				if (shards != null)
				{
					shards.rigidbody.AddExplosionForce(1000 * (UnityEngine.Random.value*0.5f + 0.5f), iPosition, 2.5f);

					float maxRotation = 180;
					Vector3 postItRotation = Vector3.zero;
					postItRotation.z = UnityEngine.Random.Range(-maxRotation, maxRotation);
					shards.transform.eulerAngles = postItRotation;
				}
				
			}
			else
			{
				Debug.LogError("Can't find rock prefab!");
			}
		}
	}
	
	/// <summary>
	/// Like the rocks, but picks one of Shard1 to Shard4 (the integer upper bound is exclusive),
	/// with a weaker force of 50 to 100. Each shard's colour channels are jittered by up to ±0.125
	/// at alpha 0.7. The default branch applies the same jitter to all three channels, so its
	/// shards stay neutral.
	/// </summary>
	void CreateSmallShards(Vector3 iPosition, int NUM_SHARDS, int subType)
	{
		for (int i=0; i<NUM_SHARDS; i++)
		{
			GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/Shard" + UnityEngine.Random.Range(1,5) + "Prefab") as GameObject;
			
			if (prefab != null)
			{
				Vector3 position = iPosition;
				float offset = 0.6f;
				position.x += (UnityEngine.Random.value - 0.5f) * offset;
				position.y += (UnityEngine.Random.value) * offset;
				position.z = -0.54f; 
				
				GameObject shards = CreateWeapon(WeaponType.Shards, prefab, position);
				if (shards != null)
				{
					shards.rigidbody.AddExplosionForce(100 * (UnityEngine.Random.value*0.5f + 0.5f), iPosition, 2.5f);

					float maxRotation = 180;
					Vector3 postItRotation = Vector3.zero;
					postItRotation.z = UnityEngine.Random.Range(-maxRotation, maxRotation);
					shards.transform.eulerAngles = postItRotation;

					float distortionX = (UnityEngine.Random.value - 0.5f) * 0.25f;
					float distortionY = (UnityEngine.Random.value - 0.5f) * 0.25f;
					float distortionZ = (UnityEngine.Random.value - 0.5f) * 0.25f;
					if (subType == 1) // clear color
						shards.GetComponent<ShardsWeaponScript>().setColor(new Vector4(0.36f + distortionX, 0.65f + distortionY, 0.37f + distortionZ, 0.7f));
					else if (subType == 2) //yellow color
						shards.GetComponent<ShardsWeaponScript>().setColor(new Vector4(0.756862745098039f + distortionX, 0.70196078431372f + distortionY, 0.101960784313725f + distortionZ, 0.7f));
					else
						shards.GetComponent<ShardsWeaponScript>().setColor(new Vector4(1f - distortionX, 1f - distortionX, 1f - distortionX,0.7f));
				}
				
			}
			else
			{
				Debug.LogError("Can't find shard prefab!");
			}
		}
	}
	
	/// <summary>
	/// Only subType 2 selects the right half; every other value gives the left half. One piece is
	/// created per call.
	/// </summary>
	void CreateWatermelonPieces(int subType, Vector3 iPosition)
	{
		string name = "WatermelonLeftHalfPrefab";
		if (subType == 2)
		{
			
			name = "WatermelonRightHalfPrefab";
		}
		
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + name) as GameObject;
		
		if (prefab != null)
		{
			Vector3 position = iPosition;
			float offset = 0.6f;
			position.x += (UnityEngine.Random.value - 0.5f) * offset;
			position.y += (UnityEngine.Random.value) * offset;
			position.z = -0.54f; 
			
			CreateWeapon(WeaponType.WatermelonPiece, prefab, position);
		}
		else
		{
			Debug.LogError("Can't find watermelon half piece prefab!");
		}
	}
	
	/// <summary>
	/// Drops a jittered pinecone and a grenade at the exact source point. The grenade is registered
	/// as WeaponType.Grenade, so it takes the grenade level and counts toward grenade limits in the
	/// ring.
	/// </summary>
	void CreatePineapplePieces(int subType, Vector3 iPosition)
	{

		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/PineconePrefab") as GameObject;
			
		if (prefab != null)
		{
			Vector3 position = iPosition;
			float offset = 0.6f;
			position.x += (UnityEngine.Random.value - 0.5f) * offset;
			position.y += (UnityEngine.Random.value) * offset;
			position.z = -0.54f; 
			
			CreateWeapon(WeaponType.Pinecone, prefab, position);
		}
		else
		{
			Debug.LogError("Can't find pineapple cone prefab!");
		}

		prefab = Resources.Load("Prefabs/Weapon Prefabs/PineappleGrenadePrefab") as GameObject;
		if (prefab != null)
		{
			CreateWeapon(WeaponType.Grenade, prefab, iPosition);
		}
		else
		{
			Debug.LogError("Can't find pineapple cone prefab!");
		}
	
	}
	
	/// <summary>
	/// Random.Range(1,4) over integers yields 1 to 3 balls, launched from a coroutine so they come
	/// out spaced in time.
	/// </summary>
	void CreateClubBall(int subType, Vector3 iPosition)
	{
		int numBalls = UnityEngine.Random.Range(1,4);
		StartCoroutine(CreateClubBallAndWait(subType, iPosition, numBalls));
	}
	
	/// <summary>
	/// SubTypes 0 and 2 shoot golf balls with force 170, and any other subtype shoots baseballs
	/// with force 300. Every ball in a burst starts from the same randomly chosen world-space
	/// corner and heads to its own random middle target. The force is multiplied by mass, so the
	/// resulting acceleration does not depend on the prefab's mass. For example, corner (3.5,-2.2)
	/// to middle (0.3,-2.3) gives aim (-3.2,-0.1).
	/// </summary>
	IEnumerator CreateClubBallAndWait(int subType, Vector3 iPosition, int numBalls)
	{
		float waitTime = 0.5f;
		float zVal = iPosition.z;
		
		GameObject prefab;
		float force;
		if (subType == 0 || subType == 2)
		{
			prefab = Resources.Load("Prefabs/Weapon Prefabs/golfBallPrefab") as GameObject;
			force = 170;
		}		
		else
		{
			prefab = Resources.Load("Prefabs/Weapon Prefabs/baseballPrefab") as GameObject;
			force = 300;
		}
		
		if (prefab != null)
		{
			Vector3[] corners = new Vector3[4];
			corners[0] = new Vector3(3.5f,-2.2f, zVal);
			corners[1] = new Vector3(3.5f,2.2f, zVal);
			corners[2] = new Vector3(-3.5f,2.1f, zVal);
			corners[3] = new Vector3(-3.5f,-2.1f, zVal);
			
			Vector3[] middle = new Vector3[4];
			middle[0] = new Vector3(0.3f,-2.3f, zVal);
			middle[1] = new Vector3(0.3f,2.3f, zVal);
			middle[2] = new Vector3(0.1f,-3.7f, zVal);
			middle[3] = new Vector3(-0.1f,-3.7f, zVal);

			int randCorner = UnityEngine.Random.Range(0, corners.Length);

			for (int i = 0; i < numBalls; i++)
			{
				int randMiddle = UnityEngine.Random.Range(0, middle.Length);
			
				Vector3 startPos = corners[randCorner];
				Vector3 endPos = middle[randMiddle];
				Vector3 aimPosition = endPos - startPos;

				GameObject clubBall = CreateWeapon(WeaponType.ClubBall, prefab, startPos);
				clubBall.rigidbody.AddForce(aimPosition * force * clubBall.rigidbody.mass);
				yield return new WaitForSeconds(waitTime);
			}
		}
	}
	

	/// <summary>
	/// Only subType 2 gives the bottom half; every other value gives the top half. Placement jitter
	/// matches the watermelon pieces.
	/// </summary>
	void CreatePumpkinPieces(int subType, Vector3 iPosition)
	{
		
		string name = "GiantPumpkinTopHalfPrefab";
		if (subType == 2)
		{
			
			name = "GiantPumpkinBottomHalfPrefab";
		}
		
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + name) as GameObject;
		
		if (prefab != null)
		{
			Vector3 position = iPosition;
			float offset = 0.6f;
			position.x += (UnityEngine.Random.value - 0.5f) * offset;
			position.y += (UnityEngine.Random.value) * offset;
			position.z = -0.54f; 
			
			CreateWeapon(WeaponType.PumpkinPiece, prefab, position);
		}
		else
		{
			Debug.LogError("Can't find pumpkin half piece prefab!");
		}
	}
	
	// Adding Weapons
	void _CreateWeapon(MessageCreateWeapon msg)
	{
		if (msg.weaponType == WeaponType.Shards)
		{
			CreateSmallShards(msg.position, msg.createCount, msg.subType);
		}
		else if (msg.weaponType == WeaponType.SmallRock)
		{
			CreateSmallRocks(msg.position, msg.createCount);
		}
		else if (msg.weaponType == WeaponType.WatermelonPiece)
		{
			CreateWatermelonPieces(msg.subType, msg.position);
		}
		else if (msg.weaponType == WeaponType.Pinecone)
		{
			CreatePineapplePieces(msg.subType, msg.position);
		}
		else if (msg.weaponType == WeaponType.ClubBall)
		{
			CreateClubBall(msg.subType, msg.position);
		}
		else if (msg.weaponType == WeaponType.PumpkinPiece)
		{
			CreatePumpkinPieces(msg.subType, msg.position);
		}
		

	}
	
	/// <summary>
	/// Appends without a duplicate check. Adding the same object twice makes every scan of the list
	/// see it twice.
	/// </summary>
	void AddWeaponToMeleeArray(GameObject iWeaponGO)
	{
		allMeleeWeapons.Add(iWeaponGO);
		
	}
	
	/// <summary>
	/// Writes into the next ring slot. An occupant that is still alive is first destroyed through
	/// its own DestroyWeapon. The index then advances modulo 50, so slot 49 wraps to 0. Last, the
	/// ring is trimmed to the new weapon's maximum count for its type.
	/// </summary>
	void AddWeaponToProjectileArray(GameObject iWeaponGO)
	{
		GameObject weapon = allProjectiles[currentProjectileCount];
		if (weapon != null)
		{
			allProjectiles[currentProjectileCount].GetComponent<WeaponScript>().DestroyWeapon();
		}
		
		allProjectiles[currentProjectileCount] = iWeaponGO;
		currentProjectileCount++;
		currentProjectileCount = currentProjectileCount % MAX_PROJECTILE_COUNT;

		// Project the max number of weapons if maximum count is defined in prefab
		WeaponScript projectileScript = iWeaponGO.GetComponent<WeaponScript>();
		if (projectileScript != null)
		{
			// Uses this instance's GetMaximumCount. A result of zero or below means no trimming.
			DeleteExtraWeapons(projectileScript.weaponType, iWeaponGO.GetComponent<WeaponScript>().GetMaximumCount());
		}
	}
	
	void _AddWeaponToArray(MessageAddWeaponToArray msg)
	{
		if (msg.theArray == WeaponArray.Melee )
		{
			AddWeaponToMeleeArray(msg.weaponGameObject);
		}
		else if (msg.theArray == WeaponArray.Projectile)
		{
			AddWeaponToProjectileArray(msg.weaponGameObject);
		}
	}
	
	/// <summary>
	/// Keeps at most maxCount ring entries of the type and destroys the rest. With
	/// currentProjectileCount 10 the visit order is 10, 9, 8 … 0, 49 … 11. Slot 10, the next one to
	/// be overwritten, comes first, then the rest run from newest back to oldest. The first
	/// maxCount matches met are kept.
	/// </summary>
	void DeleteExtraWeapons(WeaponType iWeaponType, int maxCount)
	{
		if (maxCount <= 0)
			return;
		
		int count = 0;
		for (int i = MAX_PROJECTILE_COUNT; i > 0; i--)
		{
			int iIndex = (currentProjectileCount + i) % MAX_PROJECTILE_COUNT;
			
			if (allProjectiles[iIndex] == null)
				continue;
			
			WeaponScript weaponScript = allProjectiles[iIndex].GetComponent<WeaponScript>();
			if (weaponScript != null && weaponScript.weaponType == iWeaponType)
			{
				if (count >= maxCount)
				{
					weaponScript.DestroyWeapon();
				}
				else
				{	
					count++;
				}
			}
		}
	}
	
	/// <summary>
	/// Finds a post-it in the ring with the same glued state, scanning in the same order as
	/// DeleteExtraWeapons. The slot before currentProjectileCount, the one just filled by the
	/// post-it being placed, is skipped. Returns null when nothing matches.
	/// </summary>
	GameObject GetPreviousPostIt(bool isGluedOnObject)
	{
		for (int i = MAX_PROJECTILE_COUNT; i > 0; i--)
		{
			int iIndex = (currentProjectileCount + i) % MAX_PROJECTILE_COUNT;
			
			if (allProjectiles[iIndex] == null)
				continue;
			
			
			if ((iIndex+1) == currentProjectileCount)
				continue;
			
			PostItWeaponScript weaponScript = allProjectiles[iIndex].GetComponent<PostItWeaponScript>();
			if (weaponScript != null && weaponScript.weaponType == WeaponType.PostIt)
			{
				if ((isGluedOnObject && weaponScript.IsGluedOnObject()) ||
					(!isGluedOnObject && !weaponScript.IsGluedOnObject()))
					return allProjectiles[iIndex];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Collects the fireballs in the ring that have not launched yet, in slot order.
	/// CreateChargableFireBall uses the length of this result as the current charge count.
	/// </summary>
	ChargableWeaponScript[] GetChargableWeapon()
	{
		System.Collections.Generic.List<ChargableWeaponScript> weaponsArrayList = new System.Collections.Generic.List<ChargableWeaponScript>();
		
		foreach (GameObject projectile in allProjectiles)
		{
			if (projectile == null)
				continue;
			ChargableWeaponScript weaponScript = projectile.GetComponent<ChargableWeaponScript>();
			if (weaponScript != null)
			{
				if (!weaponScript.isLaunched)
				{
					weaponsArrayList.Add(weaponScript);
				}
			}
		}
		
		ChargableWeaponScript[] weaponsArray = weaponsArrayList.ToArray();
		return weaponsArray;
	}
	
	
	/// <summary>
	/// Callers read -1 as a signal to fall back to the prefab's own currentLevel.
	/// </summary>
	int GetWeaponLevel(WeaponType iWeaponType)
	{
		return GameController.instance.GetWeaponLevel(iWeaponType);
	}
	
	GameObject GetWeaponPrefab(WeaponType iWeapon)
	{
		return GetWeaponPrefab(iWeapon, false);
	}
	
	/// <summary>
	/// Prefabs follow the path "Prefabs/Weapon Prefabs/&lt;EnumName&gt;[level]Prefab", so Fart at
	/// level 2 is "Fart2Prefab". Resources.Load gives null for a missing path, and the as-cast
	/// gives null for a non-GameObject asset, so callers receive null either way.
	/// </summary>
	GameObject GetWeaponPrefab(WeaponType iWeapon, bool isLevelBased)
	{
		String weaponName = Enum.GetName(typeof(WeaponType), iWeapon);
		GameObject prefab = null;
		if (isLevelBased)
		{
			int iLevel = GetWeaponLevel(iWeapon);
			prefab = Resources.Load("Prefabs/Weapon Prefabs/" + weaponName + iLevel + "Prefab") as GameObject;
		}
		else
		{
			prefab = Resources.Load("Prefabs/Weapon Prefabs/" + weaponName + "Prefab") as GameObject;
		}
		return prefab;
	}
	
	/// <summary>
	/// Same lookup with the level given explicitly instead of read from GetWeaponLevel.
	/// </summary>
	GameObject GetWeaponPrefab(WeaponType iWeapon, int iLevel)
	{
		String weaponName = Enum.GetName(typeof(WeaponType), iWeapon);
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + weaponName + iLevel + "Prefab") as GameObject;
		return prefab;
	}
	
	GameObject GetWeaponPrefab(string prefabName)
	{
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + prefabName) as GameObject;
		return prefab;
	}
	
	/// <summary>
	/// Launchers follow "&lt;EnumName&gt;LauncherPrefab", for example "ShotgunLauncherPrefab".
	/// </summary>
	GameObject GetLauncherPrefab(WeaponType iWeapon)
	{
		String weaponName = Enum.GetName(typeof(WeaponType), iWeapon);
		
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + weaponName + "LauncherPrefab") as GameObject;
		return prefab;
	}
	
	/// <summary>
	/// Level-based launcher name, with the level before "Launcher", for example
	/// "Flamethrower1LauncherPrefab".
	/// </summary>
	GameObject GetLauncherPrefab(WeaponType iWeapon, int iLevel)
	{
		String weaponName = Enum.GetName(typeof(WeaponType), iWeapon);
		
		GameObject prefab = Resources.Load("Prefabs/Weapon Prefabs/" + weaponName + iLevel + "LauncherPrefab") as GameObject;
		return prefab;
	}
	
	/// <summary>
	/// Collects every giant shuriken in the ring, launched or not, in slot order 0..49 rather than
	/// by age.
	/// </summary>
	GiantShurikenWeaponScript[] GetGiantShurikens()
	{
		System.Collections.Generic.List<GiantShurikenWeaponScript> weaponsArrayList = new System.Collections.Generic.List<GiantShurikenWeaponScript>();
		
		for (int i=0; i<allProjectiles.Length; i++)
		{
			GameObject projectile = allProjectiles[i];
			if (projectile == null)
				continue;
			GiantShurikenWeaponScript weaponScript = projectile.GetComponent<GiantShurikenWeaponScript>();
			if (weaponScript != null)
			{
				weaponsArrayList.Add(weaponScript);
			}
		}
		
		GiantShurikenWeaponScript[] weaponsArray = weaponsArrayList.ToArray();
		return weaponsArray;
	}
	
	/// <summary>
	/// Collects every hovering missile in the ring in slot order. Its length is the count compared
	/// with maximumCount.
	/// </summary>
	HoveringMissileWeaponScript[] GetHoverMissiles()
	{
		System.Collections.Generic.List<HoveringMissileWeaponScript> weaponsArrayList = new System.Collections.Generic.List<HoveringMissileWeaponScript>();
		
		for (int i=0; i<allProjectiles.Length; i++)
		{
			GameObject projectile = allProjectiles[i];
			if (projectile == null)
				continue;
			HoveringMissileWeaponScript weaponScript = projectile.GetComponent<HoveringMissileWeaponScript>();
			if (weaponScript != null)
			{
				weaponsArrayList.Add(weaponScript);
			}
		}
		
		HoveringMissileWeaponScript[] weaponsArray = weaponsArrayList.ToArray();
		return weaponsArray;
	}
	
	/// <summary>
	/// Clears the scene of everything this controller tracks. The list is walked backwards so that
	/// RemoveAt never shifts an unvisited entry. Only live entries are removed, so already
	/// destroyed entries stay in the list. Ring slots and shell slots are not cleared and their
	/// indices are not reset; the destroyed objects then compare as null.
	/// </summary>
	public void destroyAllWeapons()
	{
		//Destroy melee weapons
		for (int i = allMeleeWeapons.Count -1; i >= 0; i-- ) 
		{
			GameObject obj = allMeleeWeapons [i] as GameObject;
			if (obj != null)
			{
				WeaponScript script = obj.GetComponent<WeaponScript>();
				if (script != null) {
					script.DestroyWeapon();
				}
				allMeleeWeapons.RemoveAt(i);
			}
		}
		
		//Destroy projecteile list weapons
		for(int i = 0; i < MAX_PROJECTILE_COUNT; i++)
		{
			if (allProjectiles[i] != null)
			{
				WeaponScript script = allProjectiles[i].GetComponent<WeaponScript>();
				if (script != null)
				{
					script.DestroyWeapon();
				}
			}
		}
		
		//Destroy Bullets
		for(int i = 0; i < allBullets.Length; i++)
		{
			if (allBullets[i] != null)
			{
				Destroy(allBullets[i]);
			}
		}
	}
	
	/// <summary>
	/// Projects a screen point onto the world plane z = 0 by solving origin.z + t·direction.z = 0.
	/// For example, a ray starting at z = -10 with direction z = 1 gives t = 10.
	/// </summary>
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float t = -ray.origin.z/ray.direction.z;
		return ray.GetPoint(t);
	}
	
	/// <summary>
	/// Converts a screen-space touch to a world position with depth 0 passed to the camera, then
	/// pins z to -0.54, the spawn depth that CreateWeapon may later change to -0.48.
	/// </summary>
	Vector3 GetWeaponPositionByClick(Vector3 iClickPosition)
	{
		Vector3 position = sceneCamera.ScreenToWorldPoint(new Vector3(iClickPosition.x, iClickPosition.y, 0));
		position.z = -0.54f;
		
		return position;
	}

	/// <summary>
	/// Returns true when the ring already holds as many weapons of the type as its maximum. The
	/// first instance found, scanning slots 0..49, decides whether the limit applies at all
	/// (maxCountPreventsCreation) and what the maximum is. With a maximum of 3, the third instance
	/// found returns true. A first instance whose maximum is 0 or less blocks creation as soon as
	/// it is counted.
	/// </summary>
	bool CurrentWeaponCountExistsLimit(WeaponType iWeaponType)
	{
		int count = 0;
		int maxCount = 0;
		bool maxCountDefined = false;

		for (int i=0; i<MAX_PROJECTILE_COUNT; i++)
		{
			if (allProjectiles[i] == null)
				continue;
		
			WeaponScript weaponScript = allProjectiles[i].GetComponent<WeaponScript>();
			if (weaponScript != null && weaponScript.weaponType == iWeaponType)
			{
				count++;
				if (!maxCountDefined)
				{
					if (!weaponScript.maxCountPreventsCreation)
						return false;

					maxCount = weaponScript.GetMaximumCount();
					maxCountDefined = true;
				}

				if (count >= maxCount)
					return true;
			}
		}

		return false;
	}

}
