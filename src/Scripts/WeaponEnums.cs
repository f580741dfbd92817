// Every weapon. The save file keeps weapon levels by this number, and GHConst.WEAPON_COUNT
// (= count - 1) sizes the arrays indexed by it, so None has to stay last.
public enum WeaponType
{
	//Office
	Thumbtack,
	Pencil,
	Pen,
	Paper,
	PostIt,
	ChalkEraser,
	Scissors,
	ExactoKnife,
	Keyboard,
	TableLamp,
	Phone,
	Plates,
	Shaver,
	HairDryer,
	Feather,
	SlappingHand,
	BoxingGlove,
	CoinToss,
	Gum,
	Needle,
	Plunger,
	Dart,
	Arrow,
	
	//Food and thrown things
	Egg,
	Tomato,
	Watermelon,
	Apple,
	Pineapple,
	Kiwi,
	Cake,
	Kimchi,
	WaterBalloon,
	Pop,
	SnowBall,
	Ornaments,
	GiantPumpkin,
	Rock,
	Skull,
	Balls,
	BowlingBall,
	Bat,
	Club,
	
	//Knives
	ButcherKnife,
	Machete,
	SilverDagger,
	RedDagger,
	Mace,
	Chainsaw,
	EnergySword,
	Scythe,
	Pitchfork,
	Shuriken,
	GiantShuriken,
	Spear,
	VampireStake,
	Icicle,
	WoodenWheel,
	
	//Guns
	Pistol,
	Magnum,
	AK47,
	Shotgun,
	CandyCaneShotgun,
	Minigun,
	MP7,
	GatlingGun,
	SniperRifle,
	NailGun,
	PaintballGun,
	BeamGun,
	Crossbow,
	FireArrow,
	RPG,
	Rocket,
	HomingMissile,
	HoveringMissile,
	Flamethrower,
	Shockwave,
	GasGrenadeGun,
	
	//Explosives
	Grenade,
	Dynamite,
	StickyBomb,
	MiniBombs,
	PumpkinGrenade,
	Landmine,
	Firecracker,
	FlamingBottle,
	GasTank,
	
	//Misc
	Fart,
	Lightning,
	Storm,
	Ghost,
	Crows,
	Bees,
	FluVirus,
	Piranha,
	MarioPlant,
	Claw,
	ChargableFireball,
	Matches,
	Car,
	Tank,
	AirStrike,
	SantaStrike,
	AnnoyingWife,
	EvilSatoSan,
	Psy,
	
	//Pieces made by other weapons
	BowlingPin,
	ClubBall,
	Pinecone,
	PumpkinPiece,
	Shards,
	SmallRock,
	WatermelonPiece,
	
	Revive,
	None
}

// Order of the category buttons; Office is the default category.
public enum WeaponCategory
{
	Office,
	Gun,
	Knife,
	Food,
	Misc
}

public enum WeaponArray
{
	Projectile,
	Melee
}

public enum TouchType
{
	OnBegan,
	OnMoved,
	OnStationary,
	OnEnded,
	OnTouched,
	Rapid,
	Swipe
}

public enum AirStrikeAttackMode
{
	drop,
	straightShot,
	carpetBomb,
	homing
}

public enum StormType
{
	rain,
	snow,
	lightning
}

public enum HandType
{
	LeftHand,
	RightHand,
	BothHands
}
