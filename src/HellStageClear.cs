/*
 * Fills a stage-clear panel: captions come from QGameDataMgr and results from
 * Global.PlayerInfo.GameInfo, and any label left unassigned is skipped. Start sets the captions
 * and then calls Show. Show writes the combo, score, core total and clear time, and formats the
 * title caption with the current hell level.
 */
using UnityEngine;

public class HellStageClear : MonoBehaviour {

	public UILabel TitleLabel;

	public UILabel ClearTime;
	public UILabel ClearTimeCount;

	public UILabel ComboCountLabel;
	public UILabel ComboLabel;

	public UILabel GoldLabel;
	public UILabel GoldCountLabel;

	public UILabel ScoreLabel;
	public UILabel ScoreCountLabel;

	// Use this for initialization
	void Start () {
		if( null != TitleLabel )
		{
			// Show overwrites this right away, using the same text as a format string filled with
			// the level.
			TitleLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText1).Context;
		}
		if( null != ComboLabel )
		{
			ComboLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText2).Context;
		}
		if( null != ScoreLabel )
		{
			ScoreLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText3).Context;
		}
		if( null != GoldLabel )
		{
			GoldLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText4).Context;
		}
		if( null != ClearTime )
		{
			ClearTime.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText5).Context;
		}
		Show();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show()
	{
		if( null != ComboCountLabel )
		{
			// {0:n0} prints a whole number with group separators, for example 12345 as 12,345 in
			// an English culture.
			ComboCountLabel.text = string.Format("{0:n0}", Global.PlayerInfo.GameInfo.Combo );
		}
		if( null != ScoreCountLabel)
		{
			ScoreCountLabel.text = string.Format("{0:n0}", Global.PlayerInfo.GameInfo.CalculateTotalScore() );
		}
		if( null != GoldCountLabel )
		{
			GoldCountLabel.text = string.Format("{0:n0}", Global.PlayerInfo.GameInfo.CalculateTotalCore() );
		}
		if( null != ClearTimeCount )
		{
			ClearTimeCount.text = GetTime( Global.PlayerInfo.GameInfo.GameTime );
		}
		if( null != TitleLabel )
		{
			TitleLabel.text = string.Format(QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_ClearText1).Context, Global.PlayerInfo.HellModeCurrentLevel);
		}
	}

	string GetTime( float time )
	{
		float nMin = time / 60;
		// The N0 round trip rounds minutes to the nearest whole, and the step back below corrects
		// an overshoot. For 170 seconds: 2.83 rounds to 3, 180 exceeds 170, so minutes become 2
		// and seconds 50, giving 2:50.
		nMin = float.Parse(nMin.ToString("N0"));
		if( nMin * 60 > time )
		{
			nMin--;
		}
		float nSecond = time - (nMin * 60);
		// Seconds are rounded to the nearest whole number in the same way.
		nSecond = float.Parse(nSecond.ToString("N0"));
		string Sendstr = "{0}:{1}";
		Sendstr = string.Format(Sendstr, nMin, nSecond);
		return Sendstr;
	}
}
