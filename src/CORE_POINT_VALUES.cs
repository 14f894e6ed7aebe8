/// <summary>
/// In-game item ids of the core and the four zems, named by the cores each one is worth: RewardInfo
/// stores them in ItemBehavior.InGameDataId, which looks the item up in the in-game item table.
/// </summary>
public enum CORE_POINT_VALUES
{
	NORMAL = (int)INGAME_ITEM_ID.Core,
	RARE_3 = (int)INGAME_ITEM_ID.GreenZem,
	RARE_5 = (int)INGAME_ITEM_ID.BlueZem,
	RARE_10 = (int)INGAME_ITEM_ID.RedZem,
	RARE_25 = (int)INGAME_ITEM_ID.GoldZem,
}
