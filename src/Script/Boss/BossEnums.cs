// The bosses. BossJoe is 0: Santa Joe borrows Joe's expression sprites "Expression_0_..."
// (BodyPartHead.GetExpressionByLevel); the save file keeps die counts by this number.
public enum CostumeType
{
	BossJoe,
	BossDavid,
	BossDmitry,
	BossRosenberg,
	BossAmber,
	BossJin,
	BossHeather,
	BossVampireJoe,
	BossSantaJoe,
	BossOfficeJerk,
	BossAnBei,
	BossDavidChon
}

public enum BossState
{
	Uninitialized,
	None,
	Idle,
	Stand,
	JumpLeft,
	JumpRight,
	Entering,
	Dead,
	Recovering
}

public enum BossExpression
{
	None,
	Normal,
	Mad,
	Sad,
	Laugh,
	Surprised,
	Taunt,
	Puke,
	Dizzy,
	Dead
}

// Clips are loaded by name from Resources "Audio/<boss folder>/<BossSound>".
public enum BossSound
{
	None,
	Ouch0,
	Ouch1,
	Ouch2,
	Ouch3,
	UnrealisticOuch0,
	UnrealisticOuch1,
	ShortLaugh0,
	ShortLaugh1,
	LongLaugh,
	Ah,
	DamnYou,
	DieAww1,
	Fart1,
	Fart2
}

// Blocks of Documents/BossText. None is the empty block the loader starts with.
public enum BossText
{
	None,
	StartUpComment,
	ArrowSelected,
	Swear,
	OhNo,
	MadComment,
	NeedMoreCash,
	NoMoreRevive,
	NotDead,
	Revived,
	DeadComment,
	WakeUp,
	Fart,
	PhoneExploded
}

public enum BodyPartType
{
	Body,
	Head,
	LeftHand
}

public enum HairStyle
{
	Normal,
	Afro,
	ShavedHair
}

// None is 0, the wound of a weapon that sets none. BodyPart keeps one wound per type.
public enum WoundType
{
	None,
	Stab,
	Cut,
	Burn,
	Bruise,
	Swollen,
	Bandage,
	Shocked,
	Gross,
	Tickle,
	Scared
}
