/// <summary>
/// The sub ship's ("hull") ability terms under the older name the sub upgrade panel uses. Its
/// step-up kinds are those of QDataSubAbility.StepUPType (STEPUP_TYPE): Normal, a sub that does
/// not step up, is STEPUP_TYPE.None, so the panel's test matches HangarUIManager's.
/// </summary>
public static class SubHullAbility
{
	public static class UPGRADE_TYPE
	{
		public const STEPUP_TYPE Normal = STEPUP_TYPE.None;
	}
}
