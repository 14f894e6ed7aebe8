/// <summary>
/// Two capability failure reasons, valued 0 and 1.
/// </summary>
public enum CAPABILITY_TYPE
{
	Cap_Not_Enough,
	Battle_Failure
}
