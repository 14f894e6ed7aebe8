/// <summary>
/// Boss part kinds from None at 0; MAX at 18 follows the last part.
/// </summary>
public enum BOSS_PARTS_TYPE
{
	None,
	WarCockpit,
	WarWing,
	Gatling,
	ComWing,
	ComRocket,
	DisCockpit,
	DisWingGun,
	DarkTail,
	DarkWingGun,
	DesMultiGun,
	DesWing,
	RollCannon,
	FlameGun,
	TwinDualGun,
	TrinityArms,
	HugeArms,
	HeavyMultiGun,
	MAX
}
