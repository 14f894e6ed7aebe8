/*
 * Holds per-friend client state and a snapshot of in-run progress. FriendData keeps a friend's
 * ranks, invite and message-block flags, profile image download state, wake-up reward data and a
 * group-invite cooldown. The end of the cooldown is derived from the moment the penalty was
 * assigned. PlayerContinueInfo keeps score and progress counters that Copy fills from another
 * instance.
 */
using System;
using LitJson;
using UnityEngine;

public class FriendData
{
	public string FriendID;
    public string szName;
	public int nThisweekRank;
	public int nLastweekRank;
	public int nPartyRank;	
    public bool bSendInvite;
	public bool bKakaoMessageBlocked;
	public bool bStarMessageBlocked;
	
	public string thisweekRankIconRes;
	public string lastweekRankIconRes;
	public string userDetailBestScoreIconRes;
	
	public eImageDownloadState eImgDownState;
	public bool bDownloadImage = false;
	public Texture2D KakaoImage;
	public string ProfileImageUrl;
	
    /// <summary>
    /// The getter shortens szName through GetShortString with a limit of 5, but the setter stores
    /// the full value, so reading back may differ from what was set.
    /// </summary>
    public string shortName
    {
        get { return Global.UtilFunction.GetShortString(szName, 5); }
        set { szName = value; }
    }
	
	public string shotName_330(UILabel label) 
	{
		return null;
	}
	public string shotName_380(UILabel label) 
	{
		return null;
	}
	public string shotName_220(UILabel label) 
	{
		return null;
	}
	
	
	public WAKE_UP_STATUS WakeUpStatus;
	public DateTime WakeUpStartTime;
	public int WakeUpLeftTime;
	public ItemData RewardItem = null;
	
	public bool bSendGroupInvite;
	
	int _groupInvitePaneltyTime_Second = 0;
	public DateTime resGroupInviteTime;
	
	/// <summary>
	/// Assigning the penalty also stamps resGroupInviteTime with the local clock. A value of 600
	/// set at time T therefore makes GroupInvitePaneltyEndTime T plus 10 minutes.
	/// </summary>
	public int groupInvitePaneltyTime
	{
		get { return _groupInvitePaneltyTime_Second; }
		set
		{
			_groupInvitePaneltyTime_Second = value;
			resGroupInviteTime = DateTime.Now;
		}
	}
	
	public DateTime GroupInvitePaneltyEndTime
	{
		get
		{
			DateTime returnTime = resGroupInviteTime;
			returnTime = returnTime.AddSeconds(_groupInvitePaneltyTime_Second);
			return returnTime;
		}
	}
	
    public ScoreData scoreData
    {
        get
        {
            ScoreData scoreData = new ScoreData();

            return scoreData;
        }
    }
	
	/// <summary>
	/// True only once the download state has reached End.
	/// </summary>
	public bool isImageDownloadComplete()
	{
		if(eImgDownState == eImageDownloadState.End)
			return true;
		
		return false;
	}
}

public class PlayerContinueInfo
{
	public bool setInfo = false;
	
	internal SafeInt64 score = new SafeInt64();
	internal SafeInt combo = new SafeInt();
	internal SafeInt bossDestroyCount = new SafeInt();
	internal SafeInt enemyIndex = new SafeInt();
	internal SafeInt bossIndex = new SafeInt();
	internal SafeInt stageLevel = new SafeInt();
	
	/// <summary>
	/// Copies setInfo and each counter value from info into this instance's own fields; info must
	/// not be null.
	/// </summary>
	public void Copy( PlayerContinueInfo info )
	{
		setInfo = info.setInfo;
		score.Set(info.score.GetSafty ()); 
		combo.Set(info.combo.GetSafty ());
		bossDestroyCount.Set(info.bossDestroyCount.GetSafty ());
		enemyIndex.Set(info.enemyIndex.GetSafty ());
		bossIndex.Set(info.bossIndex.GetSafty ());
		stageLevel.Set(info.stageLevel.GetSafty ());
	}
	
	/// <summary>
	/// Returns a new instance on every read, with setInfo false.
	/// </summary>
	public static PlayerContinueInfo init
	{ 
		get
		{
			PlayerContinueInfo pcinfo = new PlayerContinueInfo();
			return pcinfo;
		}
	}
}
