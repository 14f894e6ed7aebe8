/// <summary>
/// Ten in-game item categories, valued 0 to 9 in order.
/// </summary>
public enum INGAME_ITEM_CATEGORY
{
	Core,
	SuperShot,
	DoubleCore,
	DoubleScore,
	Shield,
	BPCharger,
	CallBombard,
	LifeUp,
	PowerUp,
	ScoreItem
}
