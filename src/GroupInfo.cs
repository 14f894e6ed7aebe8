/*
 * Holds a group penalty time and group data. A null response clears the data and GroupID and locks
 * the ghost; any other response fills groupData, creating it first if needed.
 */
using UnityEngine;
using System;

public class GroupInfo {
    public DateTime GroupPanalty;
    public GroupData groupData;

    public void SetGroupData(RES_GROUP_INFO res_group_info)
    {
        if (res_group_info == null)
        {
            groupData = null;
            Global.PlayerInfo.GroupID = string.Empty;
            GroupData.SetLockGhost(true);
            return;
        }

        if (groupData == null)
        {
            groupData = new GroupData();
        }

        groupData.SetGroupInfo(res_group_info);
    }
}
