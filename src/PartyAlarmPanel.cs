/*
 * Mini panel for a running party battle showing the time left, the participant count and a win or
 * lose icon. Update recomputes these every frame and pushes them through setters that touch the UI
 * only when a value changes. Update can only hide the panel; showing it is left to
 * UpdatePartyBattle, which also keeps it hidden while the lobby shows the formation panel. Start
 * hides the panel and sets the title.
 */
using UnityEngine;

public class PartyAlarmPanel : MonoBehaviour
{
	public UISprite				BattleStateSprite;	// 전투 결과 스프라이트.
	public UILabel				TitleLabel;			// (파티 타이틀).
	public UILabel				JoinLabel;			// (참가 인원).
	public UILabel				TimeLabel;			// (시간 레이블).

	/// <summary>
	/// Starts false, so a first false result matches and leaves the sprite unchanged.
	/// </summary>
	bool						BattleVictory;		// 승리 여부.
	string						BattleTime;			// 전투 시간.
	/// <summary>
	/// Starts at −1 so that the first real count, even 0, differs and writes the label.
	/// </summary>
	int							PlayerCount		= -1;	// 참가 인원.

	/// <summary>
	/// Starts true so that the hide in Start counts as a change and actually deactivates the
	/// object.
	/// </summary>
	bool						IsVisible		= true;		// 유아이 가시 상태.

	public bool _BattleVictory
	{
		get { return BattleVictory; }
		set 
		{
			if (BattleVictory == value)
			{
				return;
			}

			BattleVictory = value;

			string		SpriteName = (BattleVictory == true ? "FORMATION_ICO_WIN" : "FORMATION_ICO_LOSE");
			BattleStateSprite.spriteName = SpriteName;
		}
	}

	public int _PlayerCount
	{
		set
		{
			if (PlayerCount == value)
			{
				return;
			}

			PlayerCount = value;

			QDataUIText		UIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_FormationJoinCount2);
			// The count is inserted into the localized format text as its first argument.
			JoinLabel.text = string.Format(UIText.Context, PlayerCount.ToString());
		}
	}

	public string _BattleTime
	{
		set
		{
			if (BattleTime == value)
			{
				return;
			}

			BattleTime = value;
			TimeLabel.text = BattleTime;
		}
	}

	public bool _IsVisible
	{
		get { return IsVisible; }
		set
		{
			if (IsVisible == value)
			{
				return;
			}
			IsVisible = value;
			
			NGUITools.SetActive(this.gameObject, value);

		}
	}

	void Start()
	{
		_IsVisible = false;
		TitleLabel.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_FormationMIniInfoText).Context;
	}

	// 파티 전투 정보 갱신.
	public void UpdatePartyBattle()
	{
        if(Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Formation)
        {
            _IsVisible = false;
            return;
        }
        GroupData		pGroup = Global.GroupInfo.groupData;

        // Shown only while group data exists, reports a battle, and has no result yet.
        bool			IsShow = (pGroup != null && pGroup.IsBattle() == true && pGroup.IsBattleResult() == false);

		_IsVisible = IsShow;
	}

	// 매 프레임 갱신.
	void Update ()
	{
		GroupData		pGroup = Global.GroupInfo.groupData;
		bool			IsShow = (pGroup != null && pGroup.IsBattle() == true && pGroup.IsBattleResult() == false);

		if (IsShow == true)
		{
            // Time left is the end time minus now. After the end, the negative parts show
            // "00:00:00"; otherwise, for example, 1 h 2 min 3 s left gives "01:02:03".
            System.TimeSpan		TimeElapsed = Global.GroupInfo.groupData.myEndTime - System.DateTime.Now;			
            if( TimeElapsed.Hours < 0 || TimeElapsed.Minutes < 0 || TimeElapsed.Seconds < 0)
            {
                _BattleTime = "00:00:00";
            }
            else
            {
                _BattleTime = string.Format("{0}:{1}:{2}", TimeElapsed.Hours.ToString("00"), TimeElapsed.Minutes.ToString("00"), TimeElapsed.Seconds.ToString("00"));
            }

			_PlayerCount = pGroup.MemberPlayCount;
			_BattleVictory = pGroup.IsWin();
		}
		else
		{
			// Once the battle ends or its result arrives, the panel hides itself. Because the
			// object is then inactive, Update stops until UpdatePartyBattle shows it again.
			_IsVisible = false;
		}    
	}
}
