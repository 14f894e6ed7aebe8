/// <summary>
/// Enemy kinds from None at 0; Max at 16 follows the last kind.
/// </summary>
public enum ENEMY_TYPE
{
	None,
	BrokenPlane,
	Rider,
	RocketRider,
	GuardMachine,
	BeamChaser,
	ShorkMissile,
	BonusMissile,
	PowerUpRider,
	Dron,
	Turtle,
	SupplyShip,
	Escort_A,
	Escort_B,
	StreamRider,
	StreamRocketRider,
	Max
}
