/// <summary>
/// Eight loot item kinds, valued 0 to 7 in order.
/// </summary>
public enum LootItemType
{
	SuperShot,
	DoubleCore,
	DoubleScore,
	Shield,
	BPCharger,
	CallBombard,
	LifeUp,
	PowerUp
}
