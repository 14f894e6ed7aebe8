/// <summary>
/// Damage source kinds; MAX at 2 follows the two real kinds.
/// </summary>
public enum DAMAGE_OBJECT_TYPE
{
	NORMAL,
	ENEMY_LASER,
	MAX
}
