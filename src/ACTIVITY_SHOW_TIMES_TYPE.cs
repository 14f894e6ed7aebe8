/// <summary>
/// Three popup frequencies for activities, valued 0, 1 and 2.
/// </summary>
public enum ACTIVITY_SHOW_TIMES_TYPE
{
	NoPopUp,
	OneDayPopUp,
	EveryLoginPopUp
}
