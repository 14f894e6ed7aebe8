/// <summary>
/// Enemy movement states, NONE at 0 through STAY_SHOOT at 4.
/// </summary>
public enum ENEMY_MOVESTATE
{
	NONE,
	MOVE_APPEAR,
	STAY_WAIT,
	MOVE_DISAPPEAR,
	STAY_SHOOT
}
