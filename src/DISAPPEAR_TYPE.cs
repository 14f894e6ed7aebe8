/// <summary>
/// Disappearance reasons from NONE at 0; MAX at 3 closes the list.
/// </summary>
public enum DISAPPEAR_TYPE
{
	DISAPPEAR_TYPE_NONE,
	DISAPPEAR_TYPE_ATTACK,
	DISAPPEAR_TYPE_EXIT,
	DISAPPEAR_TYPE_MAX
}
