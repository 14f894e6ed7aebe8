/// <summary>
/// Main ship grades by class step (QDataPlaneAbility.Step, 1 for a base plane). SSR is the third
/// step; a ship above it is of grade R (step 4, from which PlayerBomb uses the GradeR bombs), and
/// owning one opens Hell mode in SelectModeLevel.
/// </summary>
public static class MAINSHIP_STEP
{
	public const int SSR = (int)CLASS_UPGRADE_STEP.eThird;
}
