/// <summary>
/// Index into QDataLootZem.Zem, the cumulative drop cutoffs from the rarest zem up: RARE_4 reads
/// column Zem1 and pairs with the Zem1 prefab, RARE_1 reads column Zem4 and pairs with Zem4.
/// </summary>
public enum ZemRat
{
	RARE_4 = 0,
	RARE_3,
	RARE_2,
	RARE_1,
}
