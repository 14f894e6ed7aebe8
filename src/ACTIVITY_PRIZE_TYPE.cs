/// <summary>
/// Six activity prize kinds, valued 0 to 5 in declaration order.
/// </summary>
public enum ACTIVITY_PRIZE_TYPE
{
	GiftCores,
	GiftCrystals,
	GiftMagneticRange,
	GiftSaveShield,
	GiftBombOn,
	GiftSlowTime
}
