/*
 * Plain record for one activity. Every field is stored as a string and parsed where it is used.
 * The constructor nulls them all and leaves rewards allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDKActivityInfo
{
	public string mAct_id;
	public string mAct_url;
	public string mTitle;
	public string mShort_title;
	public string mDesc;
	public string mButton_text;
	public string mEvent;
	/// <summary>
	/// Start and end are whole-second timestamps held as text and converted by
	/// ActivityPanelManager.GetNoralTime.
	/// </summary>
	public string mStart_time;
	public string mEnd_time;
	public string mGift_condition_type;
	public string mGift_condition_num;
	public string mGift_prize_content;
	public string mGift_prize_num;
	/// <summary>
	/// Compared with "0" and also parsed as an int, so it must hold digits.
	/// </summary>
	public string mShow_times_type;
	public List<object> mRewardList;
	public GameObject mGetButton;
	public bool mIsCanReward = true;

	public SDKActivityInfo()
	{
		mAct_id = null;
		mAct_url = null;
		mTitle = null;
		mShort_title = null;
		mDesc = null;
		mButton_text = null;
		mEvent = null;
		mStart_time = null;
		mEnd_time = null;
		mGift_condition_type = null;
		mGift_condition_num = null;
		mGift_prize_content = null;
		mGift_prize_num = null;
		mShow_times_type = null;
		mIsCanReward = true;
	}
}
