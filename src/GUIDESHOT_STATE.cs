/// <summary>
/// Guided shot phases: moving at 0, attacking at 1.
/// </summary>
public enum GUIDESHOT_STATE
{
	GUIDESHOT_MOVE,
	GUIDESHOT_ATTACK
}
