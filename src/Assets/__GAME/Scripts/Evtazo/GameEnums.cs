// Columns of every localized data file (Localization, BossText, hints, WeaponInfo, StoreInfo) follow this order.
public enum Language
{
	English,
	German,
	French,
	Swedish,
	Spanish,
	Japanese,
	Chinese_Trad,
	Chinese_Simp,
	Korean
}

// The game's own device kinds (not UnityEngine.DeviceType).
public enum DeviceType
{
	iPhone,
	iPhone4,
	iPad,
	Android
}

// Clips are loaded by name from Resources "Audio/<Sound>" (GHUtility.initAllSoundClips).
public enum Sound
{
	SoundPurchase,
	soundButtonClick1,
	soundPanel,
	soundFail,
	soundRevive1,
	soundDieAww1,
	soundDizzy,
	soundPuke,
	soundDrop1,
	soundPaper,
	soundSlap1,
	soundWind1,
	soundPopFly,
	soundGumEating,
	soundPhoneRing,
	soundCrow1,
	soundCrow2,
	soundCrow3,
	soundBowlingStrike,
	soundMetalHit1,
	soundExplosion1,
	soundLightning1,
	soundMissleFlying1,
	soundKnifeCreation1,
	soundKnifeCreation2,
	soundGunReload1,
	soundGunReload2,
	soundGunReload3,
	soundImpact9,
	soundImpact11,
	soundImpact14,
	soundImpact16,
	soundImpact20,
	soundImpact21
}

// Joe is 0, the office a new save starts in. Prefabs "Prefabs/Office/<Office>OfficePrefab".
public enum Office
{
	Joe,
	Dmitry,
	Sato,
	Rosenberg,
	Amber,
	AmberModern
}

// The save file keeps a count per tutorial by this number. The intro sequence shows, in turn,
// hints 0 Drag, 1 ChooseThumbtack, 2 AimWeapon, 3 Garbage, 4 BuyWeapon and ends when
// tutorialSave[3] > 0 (GameController.checkIfThereAreMoreSequenceTutorial), so the last step,
// IntroBuyWeapon, is number 3. Hints need at least 9 columns (one per language): count >= 9.
public enum TutorialType
{
	IntroDrag,
	IntroChooseThumbtack,
	IntroAimWeapon,
	IntroBuyWeapon,
	IntroGarbage,
	IntroRevive,
	IntroUpgrade,
	IntroResetBoss,
	IntroDart,
	IntroEgg,
	IntroGuns,
	IntroPlates,
	IntroGrenade,
	IntroSilverBlade,
	IntroRedDagger,
	IntroExactoKnife,
	IntroEraser,
	IntroPostIt,
	IntroTortureWheel,
	None
}

// Index 0 is the rate task (freeCoinsTasksShownCount[0]); index 5, the test-only task, is left
// out of GameController.GetFreeCoinsTaskCount.
public enum FreeCoinsTaskType
{
	appReview,
	facebook,
	ghWebsite,
	giftThisApp,
	twitter,
	postNewWeaponToFacebook
}

// Sent by the server as a number; 0 (the default) is Kick the Boss 2.
public enum GHAds
{
	KTB2,
	OfficeJerk
}

public enum PlayHavenPlacementType
{
	announcement,
	announcementAds,
	newUpdate,
	deathAds,
	freeCoinAds
}

// Sent by the server as onSaleItemType<n>: 1 weapon, 2 store item.
public enum SaleItemType
{
	None = 0,
	Weapon = 1,
	Store = 2
}
