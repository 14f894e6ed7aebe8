/// <summary>
/// Four loot zem kinds, valued 0 to 3.
/// </summary>
public enum LootZemType
{
	Zem1,
	Zem2,
	Zem3,
	Zem4
}
