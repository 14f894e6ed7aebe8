using UnityEngine;

/// <summary>
/// The lobby's warp dialog (LobbyWarpModePanel). Before a story start, when the player has a saved
/// best run and two tickets, EventStartAndReady offers to warp to that run's checkpoint or to start
/// normally (its LobbyWarpModeEventHandler buttons). SetWarpModePanelData fills the labels from the
/// UI texts and the best run: the stage the warp starts at and the run's score.
/// </summary>
public class WarpModePanel : MonoBehaviour {
	public UILabel TitleLabel;
	public UILabel ToolTipLabel;
	public UILabel WarpPointLabel;		// MSG_WarpPoint1
	public UILabel WarpStageLabel;		// MSG_WarpPoint2, {0} = the stage the warp starts at
	public UILabel ScoreTextLabel;		// MSG_WarpScore
	public UILabel ScoreLabel;			// the best run's score
	public UILabel NormalStartLabel;	// MSG_WarpNormalStart

	public void SetWarpModePanelData()
	{
		SetUIText(TitleLabel, eUIText.MSG_WarpTitle);
		SetUIText(ToolTipLabel, eUIText.MSG_WarpToolTip);
		SetUIText(WarpPointLabel, eUIText.MSG_WarpPoint1);
		SetUIText(ScoreTextLabel, eUIText.MSG_WarpScore);
		SetUIText(NormalStartLabel, eUIText.MSG_WarpNormalStart);

		if (null != WarpStageLabel)
		{
			int warpStage = Global.UtilFunction.GetBestWarpStage();
			QDataUIText uiText = QGameDataMgr.Get.FindUIText(eUIText.MSG_WarpPoint2);
			WarpStageLabel.text = (null == uiText) ? warpStage.ToString() : string.Format(uiText.Context, warpStage);
		}

		if (null != ScoreLabel)
		{
			ScoreLabel.text = Global.UtilFunction.AddComaString(Global.PlayerInfo.playerBestContinueInfo.score.GetSafty());
		}
	}

	void SetUIText(UILabel label, eUIText msg)
	{
		if (null == label)
			return;
		QDataUIText uiText = QGameDataMgr.Get.FindUIText(msg);
		label.text = (null == uiText) ? string.Empty : uiText.Context;
	}
}
