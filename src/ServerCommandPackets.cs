using System;
using System.Collections.Generic;

// Requests (REQ_*) and replies (RES_*) of the game server commands that NetClassPacket.cs does not
// declare, and the parts the replies carry. NetPlayManager posts every public field of a request
// (the [QHash] ones also go into "code"); LitJson fills a reply's public fields by exact name.
// Each packet holds the fields its callers set or read.

#region requests

/// <summary>Requests that carry only the user and the session token.</summary>
[Serializable]
public class REQ_CHECKIN
{
    [QHash] public string userid;
    [QHash] public string accesstoken;
}

[Serializable] public class REQ_CONFIG_INFO { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_CONTINUE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_COUPON { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_DECOMPOSE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_EVENTCHECK { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_EVENTCONFIRM { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_FRIENDSTATUSCHECK { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GIFTBOX { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GIVEFLIGHT { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_CREATE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_DESTROY { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_INFO { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_INVITE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_LEAVE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_REQUEST { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_GROUP_RESULT { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_INIT_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_INVITE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_INVITED_LIST { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_LEAVE { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_LIST_FRIEND_SCORE_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_LIST_MSG_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_LOBBYTUTORIAL { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_MISSIONCHECK_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_MISSIONCONFIRM_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_OPTION { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_PARTSLIST { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_PAYMENT { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_PAYMENT_LD { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_PROUD { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_REVIEW { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_SELECT { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_SEND_STAR { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_STARTICK { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_UPFRIEND_V31 { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_WAKEUP { [QHash] public string userid; [QHash] public string accesstoken; }
[Serializable] public class REQ_WAKEUPCHECK { [QHash] public string userid; [QHash] public string accesstoken; }

[Serializable]
public class REQ_GROUP_COMMENT
{
    [QHash] public string userid;
    [QHash] public string comment;          // 인사말
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_GRADEREWARD
{
    [QHash] public string userid;
    [QHash] public int highscore;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_PACKAGEITEM_V31
{
    [QHash] public string userid;
    [QHash] public string scene_type;       // 요청처
    [QHash] public string accesstoken;
}

/// <summary>Unlock (buy) of a main or sub plane, named by its inventory index.</summary>
[Serializable]
public class REQ_UNLOCK_MAIN
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_UNLOCK_SUB
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public string accesstoken;
}

/// <summary>One upgrade step of a main plane part; upgrade_type is a ListItem_Upgrade.UI_UPGRADE_PARTS value.</summary>
[Serializable]
public class REQ_UPGRADE_MAIN
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public int upgrade_type;
    [QHash] public int upgrade_id;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_UPGRADE_MAIN_MAX
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_UPGRADE_SUB
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public int upgrade_id;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_UPGRADE_SUB_MAX
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public string accesstoken;
}

/// <summary>Class change (step-up) of the plane at flight_idx into the plane change_id.</summary>
[Serializable]
public class REQ_CHANGE_MAIN
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public int change_id;
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_CHANGE_SUB
{
    [QHash] public string userid;
    [QHash] public int flight_idx;
    [QHash] public int change_id;
    [QHash] public string accesstoken;
}

/// <summary>Adds no fields; a separate type for the forced change of the sub plane, like REQ_CHANGE_MAIN_FORCE.</summary>
[Serializable]
public class REQ_CHANGE_SUB_FORCE : REQ_CHANGE_SUB
{
}

[Serializable]
public class REQ_EQUIPPARTS
{
    [QHash] public string userid;
    [QHash] public int flightid;
    [QHash] public int partsid;
    [QHash] public int index;               // 0 left, 1 right
    [QHash] public string accesstoken;
}

[Serializable]
public class REQ_COMBINEPARTS
{
    [QHash] public string userid;
    [QHash] public int partsa;
    [QHash] public int partsb;
    [QHash] public string accesstoken;
}

/// <summary>Paid continue; Core is the price, mode the SetupDataInfo.ModeLevel.</summary>
[Serializable]
public class REQ_RELAYGAME
{
    [QHash] public string userid;
    [QHash] public int mode;
    [QHash] public int Core;
    [QHash] public string accesstoken;
}

/// <summary>
/// Game start. main/sub are inventory indexes, warp 1 starts at warpstage, modelevel is the hell
/// level when mode is hell.
/// </summary>
[Serializable]
public class REQ_START_V31
{
    [QHash] public string userid;
    [QHash] public int main;
    [QHash] public int sub;
    [QHash] public int mode;
    [QHash] public int modelevel;
    [QHash] public int warp;
    [QHash] public int warpstage;
    [QHash] public string accesstoken;
}

/// <summary>
/// End-of-run report. starthash is the start reply's HashCode; get_parts_list is the JSON of the
/// parts picked up (id as string -> count). QFinishPacketUtil keeps it as a query string and
/// rebuilds it field by field from these names.
/// </summary>
[Serializable]
public class REQ_FINISH_V31
{
    [QHash] public string userid;
    [QHash] public int core;
    [QHash] public long score;
    [QHash] public int boss;
    [QHash] public int middle_boss;
    [QHash] public int kill;
    [QHash] public int boss_kill;
    [QHash] public int playtime;
    [QHash] public int bomb;
    [QHash] public int playerbomb;
    [QHash] public int booster;
    [QHash] public int slowtime;
    [QHash] public int gigabooster;
    [QHash] public string starthash;
    [QHash] public string flight;
    [QHash] public int mode;
    [QHash] public bool mode_clear;
    [QHash] public int end_stage;
    [QHash] public int boss_id;
    [QHash] public int enemy_id;
    [QHash] public long get_score;
    [QHash] public int get_combo;
    [QHash] public int boss_count;
    [QHash] public int stage_level;
    [QHash] public string get_parts_list;
    [QHash] public int today_boss;
    [QHash] public int season_boss;
    [QHash] public string accesstoken;
}

#endregion

#region replies

// Replies whose fields nobody reads.
[Serializable] public class RES_CHECKIN { }
[Serializable] public class RES_CONTINUE { }
[Serializable] public class RES_DECOMPOSE { }
[Serializable] public class RES_EVENTCHECK { }
[Serializable] public class RES_FRIENDSTATUSCHECK { }
[Serializable] public class RES_GIFTBOX { }
[Serializable] public class RES_GIVEFLIGHT { }
[Serializable] public class RES_GROUP_COMMENT { }
[Serializable] public class RES_GROUP_DESTROY { }
[Serializable] public class RES_GROUP_LEAVE { }
[Serializable] public class RES_GROUP_REQUEST { }
[Serializable] public class RES_GROUP_RESULT { }
[Serializable] public class RES_LEAVE { }
[Serializable] public class RES_LIST_FRIEND_SCORE { }
[Serializable] public class RES_MISSIONCHECK { }
[Serializable] public class RES_MISSIONCONFIRM { }
[Serializable] public class RES_PAYMENT_LD { }
[Serializable] public class RES_SELECT { }
[Serializable] public class RES_UPFRIEND { }
[Serializable] public class RES_WAKEUP { }
[Serializable] public class RES_WAKEUPCHECK { }

[Serializable]
public class RES_UNLOCK_MAIN
{
    public int Core;
    public int Crystal;
    public int FlightIDX;
}

[Serializable]
public class RES_UNLOCK_SUB
{
    public int Core;
    public int Crystal;
    public int FlightIDX;
}

[Serializable]
public class RES_UPGRADE_MAIN
{
    public int Core;
    public int FlightIDX;
    public int UpgradeID;
    public int UpgradeType;
}

/// <summary>Every part of the main plane raised to its maximum: the new level ids.</summary>
[Serializable]
public class RES_UPGRADE_MAIN_MAX
{
    public int Core;
    public int FlightIDX;
    public int WeaponLevelID;
    public int AbilityLevelID;
    public int BombLevelID;
}

[Serializable]
public class RES_UPGRADE_SUB
{
    public int Core;
    public int FlightIDX;
    public int UpgradeID;
}

[Serializable]
public class RES_UPGRADE_SUB_MAX
{
    public int Core;
    public int FlightIDX;
    public int UpgradeID;
}

/// <summary>
/// Class change: the old plane's index is locked (LockIDX), removed (DelFIDX) or reset (ResetIDX),
/// 0 when not; NewFlight is the plane it became.
/// </summary>
[Serializable]
public class RES_CHANGE_MAIN
{
    public int Core;
    public int Crystal;
    public int LockIDX;
    public int DelFIDX;
    public int ResetIDX;
    public MainFlightInfo NewFlight;
}

[Serializable]
public class RES_CHANGE_SUB
{
    public int Core;
    public int Crystal;
    public int LockIDX;
    public int DelFIDX;
    public int ResetIDX;
    public SubFlightInfo NewFlight;
}

[Serializable]
public class RES_CHANGE_SUB_FORCE : RES_CHANGE_SUB
{
}

/// <summary>PartsList is the JSON text of the whole parts inventory (parts id as string -> count).</summary>
[Serializable]
public class RES_PARTSLIST
{
    public string PartsList;
    public int CombineCostB;
    public int CombineCostA;
    public int CombineCostS;
    public int CombineCostR;
}

[Serializable]
public class RES_EQUIPPARTS
{
    public int Index;
}

[Serializable]
public class RES_COMBINEPARTS
{
    public int Core;
    public int NewPartsID;
    public string PartsList;
}

[Serializable]
public class RES_RELAYGAME
{
    public int Core;
}

[Serializable]
public class RES_COUPON
{
    public int Crystal;
}

[Serializable]
public class RES_REVIEW
{
    public int Core;
    public int Crystal;
}

/// <summary>In-app payment log; lower-case names as the request sent them.</summary>
[Serializable]
public class RES_PAYMENT
{
    public int crystal;
    public int storeid;
}

[Serializable]
public class RES_STARTICK
{
    public int Star;
    public double StarNextSecond;
}

[Serializable]
public class RES_OPTION
{
    public bool AcceptableMsg;
    public bool AcceptableGroup;
}

[Serializable]
public class RES_PROUD
{
    public string FriendID;
    public int ProudKing;
}

[Serializable]
public class RES_SEND_STAR
{
    public string FriendID;
    public int FriendlyPoint;
    public int ProudKing;
    public int NextStarSec;
    public bool RewardGift;
}

[Serializable]
public class RES_INVITE
{
    public string FriendID;
    public int Star;
    public int Core;
    public int FriendlyPoint;
    public int InvitedCount;
    public int InviteKing;
    public bool RewardGift;
    public MainFlightInfo MainFlight;
}

[Serializable]
public class RES_INVITED_LIST
{
    public List<string> InvitedList;
}

[Serializable]
public class RES_LIST_MSG
{
    public List<MsgData> MsgList;
}

[Serializable]
public class RES_GROUP_CREATE
{
    public string GroupID;
}

[Serializable]
public class RES_GROUP_INVITE
{
    public string FriendID;
}

// RES_GROUP_INFO is declared beside GroupData (GroupData.cs): it is a GroupData.

[Serializable]
public class RES_CONFIG_INFO
{
    public List<ControlInfo> Control;
    public List<ShopInfo> Shop;
}

[Serializable]
public class RES_EVENTCONFIRM
{
    public int EventID;
}

[Serializable]
public class RES_GRADEREWARD
{
    public bool result;
}

[Serializable]
public class RES_LOBBYTUTORIAL
{
    public bool result;
}

[Serializable]
public class RES_PACKAGEITEM
{
    public List<ConditionData> ConditionList;
}

/// <summary>Login data of the player: currencies, planes, items, records, events.</summary>
[Serializable]
public class RES_INIT
{
    public string UserID;
    public string Code;
    public int Star;
    public int StarNextSecond;
    public DateTime JoinDate;
    public DateTime LastLogin;
    public DateTime ResetDate;
    public DateTime GroupPenalty;
    public DateTime HighScoreDate;
    public DateTime RecentDate;

    public int Core;
    public int Crystal;
    public int MainFlightIDX;
    public int SubFlightIDX;
    public List<MainFlightInfo> MainFlightInfoList;
    public List<SubFlightInfo> SubFlightInfoList;

    public int FriendlyPoint;
    public string GroupID;

    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemBossBomb;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemGigaBooster;
    public int ItemSlowTime;
    public int ItemScoreBonusExpire;            // seconds left
    public int ItemMagneticShieldExpire;
    public int ItemRiskControlExpire;
    public int ItemHyperBoosterExpire;

    public int TotalPlayTime;
    public int TotalPlayCount;
    public int TotalCore;
    public int TotalBossKill;
    public int TotalKill;
    public int TotalInviteCount;
    public long HighScore;
    public int HighScoreFlight;
    public int HighBossKill;
    public int HighKill;
    public int CoreKing;
    public int InviteKing;
    public int ProudKing;
    public int GoldCardKing;
    public int GroupKing;
    public long RecentScore;
    public long LastRecentScore;
    public int WeekHighScoreFlight;
    public int LastWeekHighScoreFlight;

    public int MsgCount;
    public bool FirstLoginInWeek;
    public bool GradeReward;
    public string GameOption;
    public int CheckInCount;
    public bool CheckInReward;
    public bool AcceptableMsg;
    public bool AcceptableGroup;
    public bool Mission;
    public List<MissionData> MissionList;
    public bool Review;

    // last run of the normal and the easy mode
    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;
    public int StageLevel;
    public int Easy_BossID;
    public int Easy_EnemyID;
    public long Easy_GetScore;
    public int Easy_GetCombo;
    public int Easy_DestroyBossCount;
    public int Easy_StageLevel;

    public int WindRunnerReward;
    public int GiveFlightReward;
    public bool IsTutorialReward;
    public bool EasyModeClear;
    public bool NormalModeClear;
    public bool IsEasyModeReward;
    public List<EventPopupInfo> InProgressEvent;
    public List<EventPopupInfo> CompleteEvent;
    public string TodayBoss;
    public string SeasonBoss;
    public int HellModeLevel;
}

/// <summary>
/// Game start. HashCode comes back in the finish request as starthash; PartsDropList and
/// GunnerDropList name the parts each stage (and the heavy gunner) can drop.
/// </summary>
[Serializable]
public class RES_START
{
    public int Main;
    public int Sub;
    public int Warp;
    public int Star;
    public int NextStarSec;
    public string HashCode;
    public int Core;
    public int Crystal;
    public int RandNum;

    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemGigaBooster;
    public int ItemSlowTime;
    public bool ActiveScoreBonus;
    public bool ActiveMagneticShield;
    public bool ActiveRiskControl;
    public bool ActiveHyperBooster;
    public bool ActiveRiskSensor;

    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;
    public int StageLevel;
    public List<PartsDropList> PartsDropList;
    public List<int> GunnerDropList;
    public string TodayBoss;
    public string SeasonBoss;
}

/// <summary>Result of a finished run: rewards, records, ranks and the point to continue from.</summary>
[Serializable]
public class RES_FINISHWARP
{
    public long Score;
    public int ScorePct;
    public int Core;
    public int CorePct;
    public int Crystal;
    public int Star;
    public int NextStarSecond;
    public long HighScore;
    public int HighScoreFlightID;
    public int WeekHighScoreFlightID;
    public long RecentScore;
    public long LastRecentScore;
    public bool RefreshWeekRecord;
    public bool GradeReward;
    public bool IsGradeChange;
    public bool RewardGift;
    public int CoreKing;
    public int GroupKing;
    public int MessageCount;
    public string HashCode;
    public List<ScoreData> FriendScore;

    public int ItemBomb;
    public int ItemBossBomb;
    public int ItemGigaBooster;
    public int ItemHyperBooster;
    public int ItemSlowTime;

    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;
    public int StageLevel;
    public int HellModeLevel;

    public List<EventPopupInfo> CompleteEvent;
    public List<ConditionData> ConditionList;
}

#endregion

#region parts of the replies

/// <summary>One gift box / invite message; MsgType is an eMessageType value.</summary>
[Serializable]
public class MsgData
{
    public string MsgID;
    public int MsgType;
}

/// <summary>A friend's score entry of the ranking list.</summary>
[Serializable]
public class ScoreData
{
}

[Serializable]
public class MissionData
{
}

/// <summary>Server control switch of the config reply.</summary>
[Serializable]
public class ControlInfo
{
}

/// <summary>Sale rule of one shop table row: Type is an Inventory.SALE_CATEGORY, PriceRule 0 = no sale.</summary>
[Serializable]
public class ShopInfo
{
    public int Type;
    public int TableID;
    public int PriceRule;
}

/// <summary>A reward item attached to a friend's wake-up status.</summary>
[Serializable]
public class ItemData
{
}

/// <summary>A friend's wake-up state; WakeUpStatus is a WAKE_UP_STATUS name.</summary>
[Serializable]
public class ActiveStatusData
{
    public string Id;
    public string WakeUpStatus;
    public int WakeUpSecond;
    public ItemData RewardItem;
}

[Serializable]
public class EventInfo
{
    public int EventID;
    public string GameURL;
}

/// <summary>Text of an event pop-up; "NULL" in a field means no pop-up.</summary>
[Serializable]
public class EventPopupInfo
{
    public string EventTitle;
    public string EventContent1;
    public string EventContent2;
}

/// <summary>
/// A package offer. PriceCategory is "Crystal", "Core" or "InApp"; ItemList are its contents.
/// </summary>
[Serializable]
public class ConditionData
{
    public string ConditionID;
    public int PackageID;
    public string PackageName;
    public string PackageTitle;
    public string OutStoreScript;
    public string PriceCategory;
    public int Price;
    public int BeforePrice;
    public int DiscountRate;
    public int InAppID;
    public List<PackageItemData> ItemList;
}

/// <summary>One content of a package offer: its icon sprite and atlas (an eAtlasType name).</summary>
[Serializable]
public class PackageItemData
{
    public string PlanType;
    public string PlanTypeName;
    public string PlanTypeAtlase;
}

/// <summary>The parts a stage can drop.</summary>
[Serializable]
public class PartsDropList
{
    public int StageID;
    public List<int> PartsIDs;
}

#endregion
