// Every item of the store. Documents/StoreInfo must hold a row for each: HUD sizes its arrays by
// the row count and indexes them by this number; the save file keeps purchase counts by it.
public enum StoreItem
{
	BossJoe,
	BossDavid,
	BossDmitry,
	BossRosenberg,
	BossAmber,
	BossHeather,
	BossJin,
	BossVampireJoe,
	BossSantaJoe,
	BossOfficeJerk,
	BossAnBei,
	OfficeJoe,
	OfficeDmitry,
	OfficeDavid,
	OfficeRosenberg,
	OfficeAmber,
	OfficeAmberModern,
	Coin1,
	Coin2,
	Coin3,
	Coin4,
	Diamond1,
	Diamond2,
	Diamond3,
	Diamond4,
	DoubleIncome,
	Revive,
	FreeCoins,
	FreeDiamonds
}

public enum StoreCategory
{
	Boss,
	Coin,
	Office
}

public enum IAPItem
{
	Coin1
}
