/*
 * Holds one group's battle record, members and current opponent, filled from a server reply by
 * SetGroupInfo, and answers questions about it. Members, their scores and their flights sit in
 * numbered fields that GetMemberID, GetMemberScore and GetFlightID map to indices 0 to 2, and the
 * loops over Global.maxPartyCount reach them only through those accessors. SetGroupInfo also
 * writes the group ID into Global.PlayerInfo and turns the relative EndDate into the absolute
 * myEndTime that IsBattleResult checks. It also locks or unlocks the ghost ships by whether the
 * party is full. Several checks compare against Global.PlayerInfo.UserID to find the local player.
 */
using System;
using UnityEngine;

public class GroupData
{
    public string GroupID;                   // 그룹ID
    public string Name;                      // 그룹명
    public string Comment;                   // 인사말
    public DateTime CreateDate;              // 생성일자

    /// <summary>
    /// Read as a count of seconds: SetGroupInfo adds it to the current time to get myEndTime, and
    /// IsBattleResult treats 0 as already ended.
    /// </summary>
    public int EndDate;					// 끝일자
    public long HighScore;				// 역대 최고점수
    public int BossKillCount;			// 보스 처치횟수
    public int KillCount;				// 보스까지 배틀 승
    public long WeekHighScore;			// 주간 최고점수
    public int WinScore;				// 승리시 점수
    public int PlayCount;				// 플레이 횟수
    public long Score; //현재 배틀 점수
    public int WeekKeepWin;                  // 주간 연승횟수
    public int MemberPlayCount;              // 멤버 플레이 횟수
    public long MemberScore;				// 멤버 누적 점수
    public long MemberScore01;               // 멤버 개별 점수 01
    public long MemberScore02;               // 멤버 개별 점수 02
    public long MemberScore03;               // 멤버 개별 점수 03
    public string Member01;                  // 멤버 01
    public string Member02;                  // 멤버 02
    public string Member03;                  // 멤버 03

    public int Flight01;                     // 플레인 ID 01
    public int Flight02;                     // 플레인 ID 02
    public int Flight03;                     // 플레인 ID 03
    public int Flight04;                     // 플레인 ID 04
    public int Flight05;                     // 플레인 ID 05
    public long EnemyScore;				// 현재 상대팀 점수
    public string EnemyName;				// 현재 상대팀 명
    public int EnemyKeepWin;					// 상대팀 현재 연승횟수
    public bool Applied;                  // 신청 여부
    public bool RewardNotify;             // 완전승리 정보 공지

    public int WeekHighKeepWin;			// 주간 최고 연승횟수
    public int HighKeepWin;			// 역대 최고 연승횟수
    public DateTime myEndTime; // 보상시간
    public GroupData()
    {

    }
    /// <summary>
    /// Reads the enemy name from the shared Global.GroupInfo.groupData, not from this instance; a
    /// null or empty name means no battle is under way.
    /// </summary>
    public bool IsBattle() {
        return !string.IsNullOrEmpty(Global.GroupInfo.groupData.EnemyName);
    }
    /// <summary>
    /// True when the local player's ID equals Member01, the first slot, which is taken as captain
    /// here and in IsCaptain(int).
    /// </summary>
    public bool IsCaptain()
    {
        if (Global.PlayerInfo.UserID == Member01)
        {
            return true;
        }

        return false;
    }

    public bool IsCaptain(int index)
    {
        if (GetMemberID(index) == Member01)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Goes by GetAceIndex, so when all scores tie, index 0 still counts as ace; IsHaveAce tells
    /// that case apart.
    /// </summary>
    public bool IsAce(int index)
    {
        if (GetAceIndex() == index)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A tie counts as a win: Score 500 against EnemyScore 500 returns true.
    /// </summary>
    public bool IsWin()
    {
        if (EnemyScore <= Score)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only slots 0 to 2 can match, as GetMemberID returns null beyond them; a null id matches the
    /// first slot whose member is null.
    /// </summary>
    public bool IsPartyMember(string id)
    {
        for (int i = 0; i < Global.maxPartyCount; i++)
        {
            if (GetMemberID(i) == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A miss on the friend list falls back to the player's own user name when the ID is the
    /// player's, otherwise to null; an index outside 0 to 2 gives null at once.
    /// </summary>
    public string GetMemberName(int index)
    {
        string id = GetMemberID(index);
        if (id == null)
            return null;

        FriendData friend = Global.PlayerInfo.GetFriendData(id);
        if (friend == null)
        {
            if (id == Global.PlayerInfo.UserID)
                return Global.PlayerInfo.UserName;
            else
                return null;
        }

        return friend.szName;
    }

    /// <summary>
    /// Counts slots whose ID is neither null nor empty: members A, empty and C give 2.
    /// </summary>
    public int GetMemberCount()
    {
        int Count = 0;

        for (int i = 0; i < Global.maxPartyCount; i++)
        {
            string UserID = GetMemberID(i);
            if (!string.IsNullOrEmpty(UserID))
            {
                Count++;
            }
        }

        return Count;
    }
    /// <summary>
    /// Returns the local player's slot index, or -1 when the player is in no slot.
    /// </summary>
    public int GetMyIndex()
    {
        for (int i = 0; i < Global.maxPartyCount; i++)
        {
            if (Global.PlayerInfo.UserID == GetMemberID(i))
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Full only when every index below Global.maxPartyCount has a non-empty ID; since GetMemberID
    /// knows only indices 0 to 2, a maxPartyCount above 3 can never count as full.
    /// </summary>
    public bool IsMax()
    {
        int nMemberCount = 0;
        for (int i = 0; i < Global.maxPartyCount; i++)
        {
            if (GetMemberID(i) != null && GetMemberID(i).Length > 0)
                nMemberCount++;
        }

        if (nMemberCount == Global.maxPartyCount)
            return true;

        return false;
    }

    /// <summary>
    /// Maps 0, 1 and 2 to Member01 to Member03; any other index, negative included, gives null,
    /// which callers treat as an empty slot.
    /// </summary>
    public string GetMemberID(int index)
    {
        switch (index)
        {
            case 0:
                return Member01;
            case 1:
                return Member02;
            case 2:
                return Member03;
            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Only Flight01 to Flight03 are reachable here; any other index gives 0.
    /// </summary>
    public int GetFlightID(int index)
    {
        switch (index)
        {
            case 0:
                return Flight01;
            case 1:
                return Flight02;
            case 2:
                return Flight03;
            default:
                break;
        }

        return 0;
    }

    /// <summary>
    /// Any index outside 0 to 2 gives 0.
    /// </summary>
    public long GetMemberScore(int index)
    {
        switch (index)
        {
            case 0:
                return MemberScore01;
            case 1:
                return MemberScore02;
            case 2:
                return MemberScore03;
        }

        return 0;
    }

    /// <summary>
    /// True when any member's score differs from slot 0's: scores 300, 300, 300 give false, while
    /// 300, 300, 450 give true.
    /// </summary>
    public bool IsHaveAce()
    {
        long MemberScore = GetMemberScore(0);

        for (int i = 1; i < Global.maxPartyCount; i++)
        {
            if (MemberScore != GetMemberScore(i))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps the first highest score because the test is strictly less than: scores 200, 500, 500
    /// give index 1, and an all-equal party gives 0.
    /// </summary>
    public int GetAceIndex()
    {
        long MemberScore = GetMemberScore(0);
        int Ace = 0;
        for (int i = 1; i < Global.maxPartyCount; i++)
        {
            if (MemberScore < GetMemberScore(i))
            {
                MemberScore = GetMemberScore(i);
                Ace = i;
            }
        }

        return Ace;
    }

    /// <summary>
    /// A result is due only during a battle, meaning an enemy name is set, and then only when the
    /// server sent EndDate 0 or the local end time from SetGroupInfo has passed.
    /// </summary>
    public bool IsBattleResult()
    {
        if (string.IsNullOrEmpty(EnemyName))
            return false;
        if (EndDate == 0 || this.myEndTime < DateTime.Now)
            return true;

        return false;
    }

    /// <summary>
    /// The member fields are copied before IsMax runs at the end, so the ghost lock reflects the
    /// member list in this reply.
    /// </summary>
    public void SetGroupInfo(RES_GROUP_INFO res_group_info)
    {
        // Also records the group ID on the player globally.
        Global.PlayerInfo.GroupID = res_group_info.GroupID;

        GroupID             = res_group_info.GroupID;
        Name                = res_group_info.Name;
        Comment             = res_group_info.Comment;
        CreateDate          = res_group_info.CreateDate;

        EndDate = res_group_info.EndDate;
        // myEndTime is the local clock at receipt plus EndDate seconds: EndDate 90 gives a time 90
        // seconds after this reply is handled.
        myEndTime = DateTime.Now;
        myEndTime = myEndTime.AddSeconds(EndDate);
        HighScore = res_group_info.HighScore;
        BossKillCount = res_group_info.BossKillCount;
        KillCount = res_group_info.KillCount;

        WeekHighScore = res_group_info.WeekHighScore;
        WinScore = res_group_info.WinScore;
        WeekHighKeepWin = res_group_info.WeekHighKeepWin;
        HighKeepWin = res_group_info.HighKeepWin;
        

        WeekKeepWin         = res_group_info.WeekKeepWin;
        PlayCount           = res_group_info.PlayCount;
        Score               = res_group_info.Score;
        MemberPlayCount     = res_group_info.MemberPlayCount;
        MemberScore         = res_group_info.MemberScore;
        MemberScore01       = res_group_info.MemberScore01;
        MemberScore02       = res_group_info.MemberScore02;
        MemberScore03       = res_group_info.MemberScore03;
        Member01            = res_group_info.Member01;
        Member02            = res_group_info.Member02;
        Member03            = res_group_info.Member03;

        Flight01            = res_group_info.Flight01;
        Flight02            = res_group_info.Flight02;
        Flight03            = res_group_info.Flight03;
        EnemyScore          = res_group_info.EnemyScore;
        EnemyName           = res_group_info.EnemyName;
        EnemyKeepWin        = res_group_info.EnemyKeepWin;
        Applied             = res_group_info.Applied;

        // The variable holds the opposite of IsMax: a party that is not full locks the first ghost
        // ship, and a full party unlocks it.
        bool isMax = !IsMax(); 
        SetLockGhost(isMax);
    }

    /// <summary>
    /// Does nothing unless the inventory has a Ghost1 ship; when it does, Ghost1 takes the given
    /// lock state while Ghost2 to Ghost4 are locked exactly when not bought, whatever the argument.
    /// </summary>
    public static void SetLockGhost(bool isLock)
    {
        MainShipInfo mainShipInfo = Global.PlayerInfo.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Ghost1);
        if (mainShipInfo != null)
        {
            //고스트1
            mainShipInfo.IsLocked = isLock;

            //고스트2
            MainShipInfo mainShipOther = Global.PlayerInfo.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Ghost2);
            if (mainShipOther != null)
                mainShipOther.IsLocked = !mainShipOther.IsBuy;

            //고스트3
            mainShipOther = Global.PlayerInfo.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Ghost3);
            if (mainShipOther != null)
                mainShipOther.IsLocked = !mainShipOther.IsBuy;

            //고스트4
            mainShipOther = Global.PlayerInfo.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Ghost4);
            if (mainShipOther != null)
                mainShipOther.IsLocked = !mainShipOther.IsBuy;
        }
    }
}

/// <summary>
/// The group info reply: the server sends GroupData's fields by the same names, and SetGroupInfo
/// copies them over, so the reply is a GroupData.
/// </summary>
public class RES_GROUP_INFO : GroupData
{
}
