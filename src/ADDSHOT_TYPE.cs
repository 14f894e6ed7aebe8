/// <summary>
/// Extra shot kinds from None at 0; Max at 10 follows the last kind.
/// </summary>
public enum ADDSHOT_TYPE
{
	None,
	SideShot,
	HomingShot,
	Missile,
	HomingMissile,
	Grenade,
	LineGrenade,
	Laser,
	Frisbee,
	Reflection,
	Max
}
