/// <summary>
/// Upgrade steps from eNone at 0 through eThird at 3.
/// </summary>
public enum CLASS_UPGRADE_STEP
{
	eNone,
	eFirst,
	eSecond,
	eThird
}
