/*
 * Holds inspector references for the clear and next-phase panels of easy and hell modes, the
 * result labels, effect objects, and flags for all-clear and time-score state. None of the methods
 * in this class change those references or flags: CheckPlayerArrive returns true, and the three
 * string helpers return string.Empty. Callers of CheckClearForMode, ShowAllClearInfoDelay,
 * SetEasyClearInfo or ShowEasyClearInfo therefore see no visible result.
 */
using UnityEngine;

public class AllClearHandler : MonoBehaviour {
	public GameObject EasyModeClearPanel;
	public GameObject EasyModeExitPanel;
	public GameObject ClearPhasePanel;
	public GameObject NextPhasePanel;
	
	public GameObject HellModeClear;
	public GameObject HellModeNextLevel;
	
	public bool isAllClear;
	public bool isGiveTimeScore;
	
	public UILabel EasyComboResultLabel;
	public UILabel EasyGetScoreResultLabel;
	public UILabel EasyGolobbyResultLabel;
	
	public UILabel ClearLevelLabel;
	public UILabel StageResultLabel;
	
	public UILabel ComboResultLabel;
	
	public UILabel GetScoreResultLabel;
	public UILabel GetGoldResultLabel;
	
	public UILabel NextLevelLabel;
	
	public UILabel GetScoreBonusValueLabel;
	public UILabel GetGoldBonusValueLabel;
	
	public GameObject[] Effect;
	private bool isArrivePlayer;
	
	void Start () 
	{
		
	}
	
	#region Player Move
	/// <summary>
	/// Reports arrival unconditionally, so any check built on it passes at once.
	/// </summary>
	bool CheckPlayerArrive()
	{
		return true;
	}
	
	void GameOverPlayer()
	{
		
	}
	#endregion
	
	void Update () 
	{
		
	}
	

	public void CheckClearForMode()
	{
		
	}

	
	/// <summary>
	/// Gives string.Empty for every index passed in.
	/// </summary>
	string GetUItextForIndex(eUIText index)
	{
		return string.Empty;
	}

	string GetAllClearStageString()
	{
		return string.Empty;
	}
	
	string GetNextStageString()
	{
		return string.Empty;
	}
	
	void SetAllClearInfo()
	{
	
	}
	public void ShowAllClearInfoDelay()
	{
	}
	
	public void SetEasyClearInfo()
	{
	
	}
	
	public void ShowEasyClearInfo()
	{
	}
	
	void ShowEasyExitInfo()
	{
	}
	
	void ShowAllClearInfo()
	{
	}
	
	
	void ShowNextPhaseInfo()
	{
	}
	void ShowHellStageClearInfo()
	{
	}
	void ShowHellNextStage()
	{
	}
	
	void ShowGetPartsList()
	{
	}
	
	void CloseAllClearInfo()
	{
	}
	
	void GotoStreamMode()
	{
	}
	
	
	void SetNextPhaseData()
	{
	}
	
}
