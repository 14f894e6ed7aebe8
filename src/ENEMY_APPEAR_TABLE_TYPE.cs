/// <summary>
/// Seven enemy appearance tables, numbered 0 to 6 in order.
/// </summary>
public enum ENEMY_APPEAR_TABLE_TYPE
{
	EnemyAppear0,
	EnemyAppear1,
	EnemyAppear2,
	EnemyAppear3,
	EnemyAppear4,
	EnemyAppearEasy,
	EnemyAppearHell
}
