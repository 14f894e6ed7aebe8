/// <summary>
/// Game modes as SetupDataInfo.ModeLevel numbers them. CommandMode is the hunting mode (HELL), whose
/// heavy gunner brings its own parts drop list.
/// </summary>
public enum EGameMode
{
	CommandMode = (int)MODE_LEVEL_TYPE.HELL,
}
