/// <summary>
/// Activity condition kinds; numbering starts at 1, so 0 names no member.
/// </summary>
public enum ACTIVITY_CONDITION_TYPE
{
	ContinueLogin = 1,
	FirstPay,
	SinglePayAmount,
	BuySpecificGoods,
	ReachSpecificScore,
	DayPlayGameAmount
}
