/*
 * Data shapes for the gacha exchange: REQ_GACHA carries QHash-marked fields for the user, capsule
 * type, count and payment mode, and RES_GACHA returns currency totals with a reward list.
 */
using System;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class REQ_GACHA
{
    [QHash]
    public string userid;

    [QHash]
    public int capsuletype;

    [QHash]
    public int consecutive;

    [QHash]
    public bool continuecapsule;

    [QHash]
    public string accesstoken;

    [QHash]
    public bool IsCrystal;
}

[Serializable]
public class CapsuleRewardInfo
{
    public int RewardType;
    public int RewardID;
    public int TotalCount;
}

[Serializable]
public class RES_GACHA
{
    public int Core;
    public int Crystal;

    public List<CapsuleRewardInfo> CapsuleRewardList = new List<CapsuleRewardInfo>();
}
