/*
 * Holds a player's friend list, invite list and friendly points; both lists start empty, so
 * lookups work before any data is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendInfo
{
    public FriendInfo()
    {
        FriendDataList = new List<FriendData>();
        InviteFriendDataList = new List<FriendData>();
    }

    public List<FriendData> FriendDataList { get; set; }
    public List<FriendData> InviteFriendDataList { get; set; }

    public int FriendlyPoint { get; set; }

    public FriendData FindFriend(string id)
    {
        // Returns the first entry whose FriendID equals id, or null when none matches.
        FriendData findFriend = FriendDataList.Find(d =>	{
			return d.FriendID == id;
		});
        return findFriend;
    }
}
