/// <summary>
/// Three gift box reward kinds, valued 0 to 2.
/// </summary>
public enum GIFTBOX_REWARDTYPE
{
	Core,
	Crystal,
	StoreItem
}
