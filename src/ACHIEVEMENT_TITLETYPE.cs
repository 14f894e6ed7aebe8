/// <summary>
/// Six achievement title kinds, valued 0 to 5 in declaration order.
/// </summary>
public enum ACHIEVEMENT_TITLETYPE
{
	LogInDays,
	LegionAce,
	InRank,
	GetCore,
	Invite,
	Boast
}
