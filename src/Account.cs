/*
 * Account-side data holders: AbilityInfo keeps only an ability Id and resolves its upgrade record
 * from the game data manager on demand, while AccountInfo carries login state, tokens, version and
 * four notice lists.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;

public class AbilityInfo
{
    public AbilityInfo() { }
    public AbilityInfo(AbilityInfo lAbilityInfo) { Id = lAbilityInfo.Id; }

    public int Id { get; set; }

    public QDataUpGradeAbility Detail
    {
        get
        {
            // Looked up on every access with no caching, so IsMaxLevel and IsUpgradeParts each run
            // their own lookup.
            return QGameDataMgr.Get.FindUpgradeAbilityData(Id);
        }
    }

    public bool IsMaxLevel
    {
        get
        {
            return 0 == Detail.NextUpgrade;
        }
    }

    public bool IsUpgradeParts
    {
        get
        {
            return Detail.PartsLevel != 1;
        }
    }
}

public class AccountInfo
{
    public int Gamecode = 201159;
    /// <summary>
    /// Null and empty tokens both count as unauthenticated.
    /// </summary>
    public bool HasAuth { get { return !string.IsNullOrEmpty(AccessToken); } }
    public string AccessToken { get; set; }
    public string Version { get; set; }

    public System.DateTime LastLogin { get; set; }
    public string InitCode { get; set; } 

    public string WMGuid { get; set;}
    public string WMAuth { get; set; }
	
	public List<NoticeInfo> NormalNotice = new List<NoticeInfo>();
	public List<NoticeInfo> LineNotice = new List<NoticeInfo>();
	public List<NoticeInfo> EventNotice = new List<NoticeInfo>();
	public List<NoticeInfo> WebNotice = new List<NoticeInfo>();

}
