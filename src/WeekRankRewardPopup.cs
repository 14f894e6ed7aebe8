using UnityEngine;

/// <summary>
/// Last week's rank reward pop-up (tag WeekRankRewardPopup). While closed only its children are
/// hidden, so the tag still finds it. QUseNetworkHelper.res_gradereward_success opens it once the
/// server has answered the reward request (AllActive(true)) and ChangeInfo turns it from the
/// offered reward to the received one.
/// </summary>
public class WeekRankRewardPopup : MonoBehaviour {
	public GameObject RewardOfferObj;		// the reward on offer and its receive button
	public GameObject RewardReceivedObj;	// the reward marked as received

	void Start()
	{
		OnClose();
	}

	public void AllActive(bool bActive)
	{
		gameObject.SetActiveRecursively(bActive);
	}

	public void ChangeInfo()
	{
		if (null != RewardOfferObj)
			RewardOfferObj.SetActive(false);
		if (null != RewardReceivedObj)
			RewardReceivedObj.SetActive(true);
	}

	/// <summary>The close button.</summary>
	void OnClose()
	{
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
}
