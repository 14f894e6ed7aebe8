/// <summary>
/// Bomb movement modes: NONE at 0 and GUIDE at 1.
/// </summary>
public enum BOMB_MOVE_TYPE
{
	NONE,
	GUIDE
}
