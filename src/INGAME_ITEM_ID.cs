/// <summary>
/// Item IDs start at 1; SuperShot jumps to 11, leaving 6 to 10 unnamed.
/// </summary>
public enum INGAME_ITEM_ID
{
	Core = 1,
	GreenZem,
	BlueZem,
	RedZem,
	GoldZem,
	SuperShot = 11,
	DoubleCore,
	DoubleScore,
	Shield,
	ChargeBP,
	SupportBombing,
	LifeUp,
	PowerUp,
	ScoreBronze,
	ScoreSilver,
	ScoreGold
}
