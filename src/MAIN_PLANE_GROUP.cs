/// <summary>
/// Main plane groups: None at 0, then twelve groups valued 1 to 12.
/// </summary>
public enum MAIN_PLANE_GROUP
{
	None,
	Common,
	Saver,
	Shooter,
	SkyWing,
	Huntress,
	Claymore,
	Volcano,
	SilverHawk,
	TopGun,
	Angel,
	Ghost,
	Soul
}
