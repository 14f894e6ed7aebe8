/*
 * Drives the activity pop-up panel from Global.PlayerInfo.SDKActivityList. Only the first entry
 * fills the labels and supplies the reward id. A single instance is reached through Get, which
 * finds one in the scene or creates a bare one. OnActivityPopUp and OnActivityClick open the
 * panel: they fill the texts through OnSetInfo and start DownLoadAsset while the texture is still
 * empty. Completion and claim state come from two Global.ActivityManager queries, which decide the
 * progress text, the tip icon, the get button and whether OnGetActivityRewards asks SkyNet for the
 * reward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;









public class ActivityPanelManager : MonoBehaviour
{
	public UITexture mTexture;
	public GameObject PanelContent;
	public UILabel m_LabelContent;
	public UILabel m_LabelTime;
	public UILabel m_LabelTitle;
	
	public UILabel m_LabelGetButton;
	public UIButton m_ButttonGet;

	public GameObject ActivityTip;
	public GameObject VerifyPanel;
	public UILabel m_VerifyLabel;

	public UILabel m_ActivityProgress;


	public static ActivityPanelManager instance = null;
	/// <summary>
	/// Returns the cached instance, else the first one found in the scene, else a new GameObject
	/// with this component added. A created one has no inspector references, which is why Awake
	/// returns early for it.
	/// </summary>
	public static ActivityPanelManager Get
	{
		get
		{
			if (null == instance)
			{
				instance = FindObjectOfType(typeof(ActivityPanelManager)) as ActivityPanelManager;
				if (null == instance)
				{
					GameObject ET = new GameObject("ActivityPanelManager");
					instance = ET.AddComponent(typeof(ActivityPanelManager)) as ActivityPanelManager;
				}
			}
			return instance;
		} 
	}

	void Awake()
	{
		// A component created by Get has no serialized references to set up.
		if (PanelContent == null)
			return;




		// The panel and verify dialog start hidden, and the tip is set once from the activity
		// state at load.
		PanelContent.SetActive(false);
		VerifyPanel.SetActive(false);

		SetActivityTipState();

		// The banner is fetched up front only when no texture is assigned and at least one
		// activity exists.
		if (mTexture.mainTexture == null && Global.PlayerInfo.SDKActivityList.Count > 0)
		{

			StartCoroutine(DownLoadAsset());
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The loop breaks after one pass, so only the first list entry is examined. The panel opens
	/// only when that entry's show-times type, parsed as an int, equals PopUpType. An empty list
	/// does nothing, and a non-numeric show-times string makes int.Parse throw.
	/// </summary>
	public void OnActivityPopUp(ACTIVITY_SHOW_TIMES_TYPE PopUpType)
	{
		List<SDKActivityInfo> mSdkActivityList = Global.PlayerInfo.SDKActivityList;
		foreach(SDKActivityInfo info in mSdkActivityList)
		{
			//弹出类型
			if (((int)PopUpType) == int.Parse(info.mShow_times_type))
			{
                OnSetInfo();
				if (mTexture.mainTexture == null)
				{
					StartCoroutine(DownLoadAsset());
			
				}

				PanelContent.SetActive(true);
			}
			break;
		}
	}

	public void OnActivityClick()
	{
		SkyNet.Activity_Track_UI_Click_Event("ActivityClick");

        // With no activities a message replaces the panel, so OnSetInfo and the download never run
        // on an empty list.
        if (Global.PlayerInfo.SDKActivityList.Count == 0)
        {
            SetVerifyPanel("暂无活动");
            return;
        }
        OnSetInfo();
		// A missing texture is requested again on each open, so a download that failed earlier is
		// retried here.
		if (mTexture.mainTexture == null)
		{
			StartCoroutine(DownLoadAsset());

		}

		PanelContent.SetActive(true);
	}

	public void SetVerifyPanel(string smsg)
	{
		m_VerifyLabel.text = smsg;
		VerifyPanel.SetActive(true);
	}

	public void OnCloseVerifyPanel()
	{
		VerifyPanel.SetActive(false);
	}

	public void OnActivityCloseClick()
	{
		PanelContent.SetActive(false);
	}

	/// <summary>
	/// Fills the panel from the first activity only, because the loop breaks at the end of its
	/// first pass. An empty list leaves every label as it was.
	/// </summary>
	private void OnSetInfo()
	{
        List<SDKActivityInfo> mSdkActivityList = Global.PlayerInfo.SDKActivityList;
		foreach (SDKActivityInfo info in mSdkActivityList)
		{
			m_LabelTitle.text = info.mTitle;
			m_LabelContent.text = info.mDesc;
			
			
			m_LabelGetButton.text = info.mButton_text;

			m_LabelTime.text = "活动时间：" + ChangeTime(info.mStart_time) + " - " + ChangeTime(info.mEnd_time);

			string progressString = "完成进度: ";

			ACTIVITY_CONDITION_TYPE LocalCondition;
			bool IsAchieve = false;
			bool HasCompleted = false;
			HasCompleted = Global.ActivityManager.IsActivityCompleteProcess(out LocalCondition, out IsAchieve);
			bool IsCanGetPrize = Global.ActivityManager.IsCanGetPrizeJudge();

			// A prize that is not claimable while the process counts as complete is shown as
			// already claimed. Any other state shows progress for the activity's condition type.
			if(!IsCanGetPrize && HasCompleted)
			{
				progressString = "完成进度: 已领取";
			}

	
			
			else
			{
				// Both condition fields must be integer strings or int.Parse throws. A type not
				// handled by the switch leaves only the progress prefix.
				int condition_type = int.Parse(info.mGift_condition_type);
				int condition_num = int.Parse(info.mGift_condition_num);

		

				switch ((ACTIVITY_CONDITION_TYPE)condition_type)
				{
					case ACTIVITY_CONDITION_TYPE.ContinueLogin:

						// The count is clamped to the target: with condition_num 5, 3 login days
						// shows 3/5 and 7 days shows 5/5.
						if (Global.ActivityManager.ContinueLoginDays <= condition_num)
							progressString += string.Format("{0}/{1}", Global.ActivityManager.ContinueLoginDays, condition_num);

						else
							progressString += string.Format("{0}/{1}", condition_num, condition_num);

					break;

					case ACTIVITY_CONDITION_TYPE.FirstPay:

						// FirstPay has no count and reads as done only when the prize is claimable
						// and the process is complete.
						if (IsCanGetPrize && HasCompleted)
						{
							progressString +=  "已完成";

						}
						else
						{
							progressString += "未完成";
						}
					
					break;

					case ACTIVITY_CONDITION_TYPE.DayPlayGameAmount:

						if (Global.ActivityManager.DayPlayGameAmount <= condition_num)
							progressString += string.Format("{0}/{1}", Global.ActivityManager.DayPlayGameAmount, condition_num);

						else
							progressString += string.Format("{0}/{1}", condition_num, condition_num);

						break;
				}
			}


			m_ActivityProgress.text = progressString;


			break;
		}
		
	}

	/// <summary>
	/// Picks the first activity whose URL is non-empty and whose show-times type is the string "0".
	/// This need not be the entry OnSetInfo shows, and without such an entry nothing is loaded.
	/// </summary>
	IEnumerator DownLoadAsset()
	{
        List<SDKActivityInfo> mSdkActivityList = Global.PlayerInfo.SDKActivityList;
		string uril = null;

		foreach (SDKActivityInfo go in mSdkActivityList)
		{
			if (!string.IsNullOrEmpty(go.mAct_url))
			{
                if (go.mShow_times_type.Equals("0"))
				{
					uril = go.mAct_url;

					break;
				}
			}
		}

		if (string.IsNullOrEmpty(uril))
			yield break;

		WWW www = new WWW(uril);

		yield return www;
		// On a WWW error the texture stays null, so the next open starts another download.
		if (!www.isDone || null != www.error)
		{
			yield return null;
		}
		else
		{
			mTexture.mainTexture = www.texture;
			yield return null;
		}
	}



	

	/// <summary>
	/// Turns a seconds timestamp into year.month.day without leading zeros. The yyyyMMddHHmmss
	/// string is cut at positions 0-4, 4-6 and 6-8, and int.Parse drops the zeros, so month 03 and
	/// day 05 print as 3 and 5.
	/// </summary>
	string ChangeTime(string timeStamp)
	{
		
		string time = GetNoralTime(timeStamp).ToString("yyyyMMddHHmmss");
		
		return time.Substring(0, 4) + "." + int.Parse(time.Substring(4,2)).ToString() + "." + int.Parse(time.Substring(6,2)).ToString();
		

	}


	/// <summary>
	/// Checks run in order: already claimed first, then not finished. Only after both is a reward
	/// request sent to SkyNet for the first activity's id, and only when online. An empty list ends
	/// silently.
	/// </summary>
	public void OnGetActivityRewards()
	{
		SkyNet.Activity_Track_UI_Click_Event("ActivityGetRewardClick");
		
		ACTIVITY_CONDITION_TYPE LocalCondition;
		bool IsAchieve = false;
		bool HasCompleted = false;
		HasCompleted = Global.ActivityManager.IsActivityCompleteProcess(out LocalCondition, out IsAchieve);
		bool IsCanGetPrize = Global.ActivityManager.IsCanGetPrizeJudge();

		if(!IsCanGetPrize && HasCompleted)
		{
			SetVerifyPanel("您今日已经领取过此奖励了");

			return;
		}

		if(!IsCanGetPrize)
		{
			SetVerifyPanel("您的活动任务还没有完成,请先完成");

			return;
		}
		List<SDKActivityInfo> mSdkActivityList = Global.PlayerInfo.SDKActivityList;
		if (mSdkActivityList.Count > 0)
		{
			if (SkyNet.IsConnectingToInternet())
			{
				SkyNet.CanGetSDKActivityRewards(mSdkActivityList[0].mAct_id);
			}
			else
			{
				SetVerifyPanel("网络未连接无法领奖");
			}
		}
	}

	/// <summary>
	/// Repeats the checks of OnGetActivityRewards but calls Global.ActivityManager.GetGift
	/// directly, with no tracking event and no network check.
	/// </summary>
	public void GetActivityRewardsTest()
	{
		
		ACTIVITY_CONDITION_TYPE LocalCondition;
		bool IsAchieve = false;
		bool HasCompleted = false;
		HasCompleted = Global.ActivityManager.IsActivityCompleteProcess(out LocalCondition, out IsAchieve);
		bool IsCanGetPrize = Global.ActivityManager.IsCanGetPrizeJudge();

		if(!IsCanGetPrize && HasCompleted)
		{
			SetVerifyPanel("您今日已经领取过此奖励了");

			return;
		}

		if(!IsCanGetPrize)
		{
			SetVerifyPanel("您的活动任务还没有完成,请先完成");

			return;
		}
		List<SDKActivityInfo> mSdkActivityList = Global.PlayerInfo.SDKActivityList;
		if (mSdkActivityList.Count > 0)
		{
			Global.ActivityManager.GetGift(mSdkActivityList[0].mAct_id);

		
			
		}
		
		
	}

	/// <summary>
	/// Appending seven zeros multiplies the seconds by 10,000,000, turning them into TimeSpan ticks
	/// of 100 ns. For example, "86400" becomes 864000000000 ticks, one day after the epoch passed
	/// through the current time zone. A null timestamp concatenates to "0000000" and yields that
	/// epoch itself, while other non-digit text throws.
	/// </summary>
	public System.DateTime GetNoralTime(string timeStamp)
	{
		System.DateTime dtStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
		long lTime = long.Parse(timeStamp + "0000000");
		System.TimeSpan toNow = new System.TimeSpan(lTime);
		return dtStart.Add(toNow);
	}

	public void SetGetButtonState()
	{
		// The get button is visible exactly while the prize is claimable.
		bool IsChange = Global.ActivityManager.IsCanGetPrizeJudge();
		
		m_ButttonGet.gameObject.SetActive(IsChange);
	}

	public void SetActivityTipState()
	{
		ACTIVITY_CONDITION_TYPE LocalCondition;
		bool IsAchieve = false;
		bool HasCompleted = false;
		HasCompleted = Global.ActivityManager.IsActivityCompleteProcess(out LocalCondition, out IsAchieve);
		bool IsCanGetPrize = Global.ActivityManager.IsCanGetPrizeJudge();

		// The tip is hidden once the reward counts as claimed. Otherwise it is shown whenever at
		// least one activity exists.
		if(!IsCanGetPrize && HasCompleted)
		{
			ActivityTip.gameObject.SetActive(false);
		}
		else
		{
			if (Global.PlayerInfo.SDKActivityList.Count > 0)
				ActivityTip.gameObject.SetActive(true);
			else
				ActivityTip.gameObject.SetActive(false);
		}
	}
}
