/*
 * Names each main plane as a family with a numbered tier. Values are implicit, from Saver1 = 0 up
 * to HolyAvenger1 = 46, so inserting a member renumbers every later one.
 */
using UnityEngine;

public enum MAIN_PLANE_TYPE
{

	Saver1,
	Saver2,
	Saver3,
	Saver4,
	Saver5,

	Shooter1,
	Shooter2,
	Shooter3,
	Shooter4,

	SkyWing1,
	SkyWing2,
	SkyWing3,
	SkyWing4,
	SkyWing5,

	Huntress1,
	Huntress2,
	Huntress3,
	Huntress4,

	Claymore1,
	Claymore2,
	Claymore3,
	Claymore4,
	Claymore5,
	
	Volcano1,
	Volcano2,
	Volcano3,
	Volcano4,

	SilverHawk1,
	SilverHawk2,
	SilverHawk3,
	SilverHawk4,
	SilverHawk5,

	TopGun1,
	TopGun2,
	TopGun3,
	TopGun4,

	Angel1,
	Angel2,
	Angel3,
	Angel4,
	Angel5,

	Ghost1,
	Ghost2,
	Ghost3,
	Ghost4,

	DarkSoul1,
	HolyAvenger1
}
