public enum HUDMode
{
    Select,
    Upgrade,
    Favourite
}

// The six SMS "suits" (HUD.createSuitWeapons / createSuitBoss / suitBuy): each member is the name
// of a WeaponType or of one boss StoreItem that the suit unlocks. Suit n is bought with the product
// of HUD.payForSuitCallBack: 0 HD (store item Coin3), 1 DZ (Coin4), 2 BD (Diamond1), 3 SRH (Diamond2),
// 4 SD (Diamond3), 5 SS (Diamond4).
public enum HDSuit
{
    Pistol,
    Magnum,
    Shotgun,
    BossRosenberg
}

public enum DZSuit
{
    ButcherKnife,
    Machete,
    Chainsaw,
    BossDmitry
}

public enum BDSuit
{
    Grenade,
    Dynamite,
    RPG,
    BossDavid
}

public enum SRHSuit
{
    Piranha,
    MarioPlant,
    Bees,
    BossAmber
}

public enum SDSuit
{
    Lightning,
    BeamGun,
    Shockwave,
    BossJin
}

public enum SSSuit
{
    Shuriken,
    GiantShuriken,
    Scythe,
    BossAnBei
}
