/// <summary>
/// Internal guided mine move states, NONE at 0 through WAIT at 5.
/// </summary>
internal enum GUIDEMINE_MOVE_STATE
{
	NONE,
	CHASE,
	CHARGE,
	DASH,
	END,
	WAIT
}
