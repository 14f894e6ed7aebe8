using System;
using System.Collections.Generic;

/// <summary>
/// Progress towards the SDK's activities (Global.PlayerInfo.SDKActivityList; the panel shows the
/// first one): consecutive login days, games played today, and whether the activity's reward was
/// already taken today. The day's count and the claim day are kept in PlayerPrefs.
/// </summary>
public class ActivityManager
{
    const string PlayDayKey = "ActivityPlayDay";
    const string PlayAmountKey = "ActivityPlayAmount";
    const string RewardDayKey = "ActivityRewardDay_";

    string m_playDay = string.Empty;
    int m_playAmount = 0;

    public int ContinueLoginDays { get; private set; }

    public int DayPlayGameAmount
    {
        get { return m_playDay == Today ? m_playAmount : 0; }
    }

    static string Today
    {
        get { return DateTime.Now.ToString("yyyyMMdd"); }
    }

    public void OnInit()
    {
        ContinueLoginDays = Global.PlayerInfo.SuccessiveLoginDays;
        m_playDay = DataSerializeMgr.GetString(PlayDayKey, string.Empty);
        m_playAmount = DataSerializeMgr.GetInt(PlayAmountKey, 0);
    }

    /// <summary>Called after the login reward has updated PlayerInfo.SuccessiveLoginDays.</summary>
    public void ContinueLoginUpdate()
    {
        ContinueLoginDays = Global.PlayerInfo.SuccessiveLoginDays;
    }

    /// <summary>Counts one more game played today.</summary>
    public void PlayGameUpgrade()
    {
        m_playAmount = DayPlayGameAmount + 1;
        m_playDay = Today;
        DataSerializeMgr.SetString(PlayDayKey, m_playDay);
        DataSerializeMgr.SetInt(PlayAmountKey, m_playAmount);
    }

    /// <summary>
    /// True when the first activity's condition is reached. condition is its condition type,
    /// isAchieve whether its reward was already taken today.
    /// </summary>
    public bool IsActivityCompleteProcess(out ACTIVITY_CONDITION_TYPE condition, out bool isAchieve)
    {
        condition = (ACTIVITY_CONDITION_TYPE)0;
        isAchieve = false;

        SDKActivityInfo info = FirstActivity();
        if (info == null)
            return false;

        condition = (ACTIVITY_CONDITION_TYPE)int.Parse(info.mGift_condition_type);
        isAchieve = IsRewardTakenToday(info.mAct_id);
        int goal = int.Parse(info.mGift_condition_num);

        PlayerInfo player = Global.PlayerInfo;
        switch (condition)
        {
            case ACTIVITY_CONDITION_TYPE.ContinueLogin:
                return ContinueLoginDays >= goal;
            case ACTIVITY_CONDITION_TYPE.DayPlayGameAmount:
                return DayPlayGameAmount >= goal;
            case ACTIVITY_CONDITION_TYPE.FirstPay:
                return player.FirstBuy_MinCrystal || player.FirstBuy_MidCrystal || player.FirstBuy_MaxCrystal;
        }
        // Pay amounts, goods and scores are counted by the SDK's server, not by the client.
        return false;
    }

    /// <summary>The first activity's reward can be taken: condition reached, not yet taken today.</summary>
    public bool IsCanGetPrizeJudge()
    {
        ACTIVITY_CONDITION_TYPE condition;
        bool isAchieve;
        if (!IsActivityCompleteProcess(out condition, out isAchieve))
            return false;

        return !isAchieve && FirstActivity().mIsCanReward;
    }

    /// <summary>
    /// Records the activity's reward as taken today. The prize itself (mGift_prize_content) is the
    /// SDK's to hand out; the client only keeps the claim.
    /// </summary>
    public void GetGift(string activityId)
    {
        DataSerializeMgr.SetString(RewardDayKey + activityId, Today);
    }

    bool IsRewardTakenToday(string activityId)
    {
        return DataSerializeMgr.GetString(RewardDayKey + activityId, string.Empty) == Today;
    }

    SDKActivityInfo FirstActivity()
    {
        List<SDKActivityInfo> list = Global.PlayerInfo.SDKActivityList;
        return list.Count > 0 ? list[0] : null;
    }
}
