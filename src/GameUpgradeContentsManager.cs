/// <summary>
/// Two enums numbered from 0; the tutorial stages run NONE, ShowTextOrUI, then Finish.
/// </summary>
public enum eUpgradeNodeType
{
	eUpgradeNodeType_PIC_AND_MSG = 0,
	eUpgradeNodeType_WAIT_UI,
}

public enum eUpgradeTutStage
{
	eUpgradeTutStage_NONE = 0,
	eUpgradeTutStage_ShowTextOrUI,
		eUpgradeTutStage_Finish
}
