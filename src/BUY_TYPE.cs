/// <summary>
/// Purchase kinds with None at 0, which is the enum's default value.
/// </summary>
public enum BUY_TYPE
{
	None,
	Crystal,
	Core,
	Invite,
	LegionAce,
	InLegion
}
