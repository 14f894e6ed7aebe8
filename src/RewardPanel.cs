/*
 * Drives a daily login-reward panel: UpdateItems takes the current streak day, marks the earlier
 * days' slots as received, sets the preview sprites for that day and shows the receive button.
 * OnReceiveClick then reads the RewardItemInfo on the slot at dayIndex and grants the player core
 * currency, a store item or a ship. On success it opens VerifyPanel through RewardVerify.SetInfo,
 * records the login time and streak, and saves. dayIndex is the state the two share, so
 * UpdateItems must run before OnReceiveClick for the claim to hit today's slot. _CloseOBJ_Time
 * turns off the receive collider and hides the panel after a delay.
 */
using UnityEngine;

public class RewardPanel : MonoBehaviour {

    public GameObject[] ItemArray;
    /// <summary>
    /// Zero-based slot of the day being claimed. UpdateItems sets it to currentday - 1, and
    /// OnReceiveClick reads it both to pick the slot and to store the streak.
    /// </summary>
    public int dayIndex;
    public GameObject VerifyPanel;
    public GameObject ReceiveButton;

	public UISprite		   Item_Show_ItemSprite;
	public UISprite		   Item_Show_SprName;
	public UILabel		   Item_Show_LBLType;

    /// <summary>
    /// Day number whose reward the preview sprites show. It is only written through
    /// _Item_ShowByCurrentday, which caps it at 7.
    /// </summary>
    int	   Item_ShowByCurrentday        = 0;
	bool	IsTodayType					= false;
	/// <summary>
	/// Collider of the receive button. _CloseOBJ_Time disables it so no claim can be made while the
	/// panel waits to close, and ResetActive turns it back on.
	/// </summary>
	public BoxCollider ButtonReceive;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnCloseRewardPanel()
    {
        HangarUIManager.Get.OnCloseRewardPanel();
        VerifyPanel.SetActive(false);
    }

    /// <summary>
    /// Write-only. The assigned value is the delay in seconds before CloseGameobject deactivates
    /// this object. The receive collider is switched off at once so it can't be pressed during that
    /// delay.
    /// </summary>
    public float _CloseOBJ_Time
    {
        set
        {
            ButtonReceive.enabled = false;
            Invoke("CloseGameobject", value);
        }
    }

    void CloseGameobject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The setter caps values above 7 at 7, then refreshes the preview. Example: 9 stores 7 and
    /// shows the day-7 package. Values of 0 or less are stored as given, and
    /// SetItem_ShowByCurrentday logs an error for them.
    /// </summary>
    public int _Item_ShowByCurrentday
	{
		get
		{
			return	Item_ShowByCurrentday;
		}
		set
		{
			Item_ShowByCurrentday = value;
			if (Item_ShowByCurrentday > 7)
			{
				Item_ShowByCurrentday = 7;
			}
			SetItem_ShowByCurrentday(Item_ShowByCurrentday);
		}
	}

    /// <summary>
	/// 현재 요일을 판단한다.
	/// </summary>
	/// <value><c>true</c> if this instance is today type; otherwise, <c>false</c>.</value>
	public bool _IsTodayType
	{
		get
		{
			return IsTodayType;
		}
		set
		{
			// The type label changes only here, so it keeps the last caption until this property
			// is set again.
			IsTodayType = value;
			if (IsTodayType)//금일
			{
				Item_Show_LBLType.text = "今日奖励";
			}
			else//명일
			{
				Item_Show_LBLType.text = "明日奖励";
			}
		}
	}

	/// <summary>
	/// Maps days 1 to 7 to a fixed pair of icon and name sprites. Days 1, 3, 4 and 6 use the money
	/// icon with different amount sprites, and days 2, 5 and 7 use package icons. Any other day
	/// logs an error and leaves the sprites as they were.
	/// </summary>
	void SetItem_ShowByCurrentday(int nCurrentday)
	{
		if (nCurrentday == 1)
		{
			Set_Item_Show_spriteName("money", "2000");
		}
		else if (nCurrentday == 2)
		{
			Set_Item_Show_spriteName("Package_2", "yinxionglibao");
		}
		else if (nCurrentday == 3)
		{
			Set_Item_Show_spriteName("money", "2500");
		}
		else if (nCurrentday == 4)
		{
            Set_Item_Show_spriteName("money", "3000");
		}
		else if (nCurrentday == 5)
		{
			Set_Item_Show_spriteName("Package_3", "jinjielibao");
		}
		else if (nCurrentday == 6)
		{
			Set_Item_Show_spriteName("money", "4000");
		}
		else if (nCurrentday == 7)
		{
			Set_Item_Show_spriteName("Package_1", "shenmilibao");
		}
		else
		{
			Debug.LogError("SetItem_ShowBy________");
		}
	}

	/// <summary>
	/// Each sprite is resized to its native pixel size after its name changes, so a new sprite of
	/// different dimensions is not stretched to the old one's size.
	/// </summary>
	void Set_Item_Show_spriteName(string str_Icon , string str_Name)
	{
		Item_Show_ItemSprite.spriteName = str_Icon;
		Item_Show_ItemSprite.MakePixelPerfect();

		Item_Show_SprName.spriteName = str_Name;
		Item_Show_SprName.MakePixelPerfect();
	}

    /// <summary>
    /// Puts the panel back in its unclaimed state: every slot's ReceivePanel child, the verify
    /// popup and the receive button are hidden, and the receive collider that _CloseOBJ_Time may
    /// have disabled is re-enabled.
    /// </summary>
    void ResetActive()
    {
        for (int i = 0; i < ItemArray.Length; i++)
        {
            GameObject ReceivePanel = ItemArray[i].transform.FindChild("ReceivePanel").gameObject;
            if (null != ReceivePanel)
            {
                ReceivePanel.SetActive(false);
            }
        }

        VerifyPanel.SetActive(false);
        ReceiveButton.SetActive(false);
		ButtonReceive.enabled = true;
    }

    /// <summary>
    /// currentday is 1-based. Values above ItemArray.Length are cut down to it, and 0 or less
    /// returns before anything on the panel changes.
    /// </summary>
    public void UpdateItems(int currentday)
    {
        currentday = currentday > ItemArray.Length ? ItemArray.Length : currentday;
        if (currentday <= 0)
        {
            return;
        }
		// The preview is set before ResetActive. Its setter caps at 7 on its own, apart from the
		// slot count used above.
		_Item_ShowByCurrentday = currentday;
        ResetActive();

        // Example with 7 slots: currentday 3 gives dayIndex 2. Slots 0 and 1 then show their
        // ReceivePanel as already claimed, and slot 2 is the one OnReceiveClick grants.
        dayIndex = currentday - 1;

        for (int i = 0; i < dayIndex; i++)
        {
            GameObject ReceivePanel = ItemArray[i].transform.FindChild("ReceivePanel").gameObject;
            if (null != ReceivePanel)
            {
                ReceivePanel.SetActive(true);
            }
        }

        // The button is shown last because ResetActive has just hidden it.
        ReceiveButton.SetActive(true);
    }

    /// <summary>
    /// bIsReward decides whether the verify popup appears and the streak is saved. If nothing was
    /// granted, the click has no visible effect.
    /// </summary>
    public void OnReceiveClick()
    {
        RewardItemInfo itemInfo = ItemArray[dayIndex].gameObject.GetComponent<RewardItemInfo>();
        if (null != itemInfo)
        {
            PlayerInfo m_info = Global.PlayerInfo;
            bool bIsReward = false;
            bool bIsHavePlane = false;
            if (null != m_info)
            {
                RewardVerify verify = VerifyPanel.GetComponent<RewardVerify>();
                int index = 0;
                switch (itemInfo.Reward_Type)
                {
                    case RewardItemInfo.REWARD_TYPE.RewardCore:
                        {
                            // Core rewards add item_count straight to the player's Core and skip
                            // the store lookup below.
                            m_info.Core += itemInfo.item_count;
                            bIsReward = true;
                        }
                        break;
                    case RewardItemInfo.REWARD_TYPE.RewardItemOne:
                        {
                            // This case only picks the store item id. The quantity is granted by
                            // the store loop after the switch.
                            index = itemInfo.item_index;
                        }
                        break;
                    case RewardItemInfo.REWARD_TYPE.RewardItemRandom:
                        {
                            // An empty candidate list ends the whole click before anything is
                            // granted.
                            if (itemInfo.RandomItemIndex.Length <= 0)
                            {
                                Debug.LogError("RewardItemInfo RandomItemIndex.Length <= 0");
                                return;
                            }
                            int len = itemInfo.RandomItemIndex.Length;
                            // Random.Range with int arguments leaves out the upper bound, so three
                            // entries give an index of 0, 1 or 2.
                            int randomIndex = Random.Range(0, len);
                            index = itemInfo.RandomItemIndex[randomIndex];
                        }
                        break;
                    case RewardItemInfo.REWARD_TYPE.RewardPlaneOrItemOne:
                        {
                            if (itemInfo.RandomItemIndex.Length <= 0)
                            {
                                Debug.LogError("RewardPlaneOrItemOne RewardItemInfo RandomItemIndex.Length <= 0");
                                return;
                            }
                            // RandomItemIndex[0] is the ship on offer. The ability table is
                            // scanned for any unlocked owned ship whose BaseGroup matches that
                            // ship's group, and such a ship counts as already having it.
                            DataTableType ePlaneAbility = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
                            QDataPlaneAbility d = QGameDataMgr.Get.FindPlaneAbilityData(itemInfo.RandomItemIndex[0]);
                            if (null != ePlaneAbility && null != d)
                            {
                                foreach (QDataPlaneAbility result in ePlaneAbility.Values)
                                {
                                    MainShipInfo planec = m_info.Inventory.FindMainShipByDataId(result.PlaneID);
                                    if (null != planec)
                                    {
                                        if (planec.IsLocked == false)
                                        {
                                            if (d.BaseGroup == planec.Detail.BaseGroup)
                                            {
                                                bIsHavePlane = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (bIsHavePlane)
                            {
                                index = itemInfo.item_index;
                                // Reward_Type is rewritten on the component itself, and the change
                                // stays. This rewrite is what lets the store-item grant below run
                                // with item_index.
                                itemInfo.Reward_Type = RewardItemInfo.REWARD_TYPE.RewardItemOne;
                            }
                            else
                            {
                                // Without a matching ship, the offered ship is unlocked and marked
                                // bought. If it is not in the inventory, nothing is granted.
                                MainShipInfo planecTemp = m_info.Inventory.FindMainShipByDataId(itemInfo.RandomItemIndex[0]);
                                if (null != planecTemp)
                                {
                                    planecTemp.IsLocked = false;
                                    planecTemp.IsBuy = true;
                                    index = itemInfo.RandomItemIndex[0];
                                    bIsReward = true;
                                }
                            }
                        }
                        break;
                }

                // Any type other than Core and PlaneOrItemOne reaches this lookup, including a
                // ship reward just rewritten to RewardItemOne. If no store entry has StoreItemID
                // equal to index, bIsReward stays false.
                if (itemInfo.Reward_Type != RewardItemInfo.REWARD_TYPE.RewardCore &&
                    itemInfo.Reward_Type != RewardItemInfo.REWARD_TYPE.RewardPlaneOrItemOne)
                {
                    DataTableType d = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
                    foreach (QDataStore result in d.Values)
                    {
                        if (result.StoreItemID == index)
                        {
                            // The grant is added to any quantity already held and written by the
                            // entry's ItemGroup. Example: item_count 2 with 5 held writes 7.
                            int setCount = itemInfo.item_count;
                            ItemInfo haveItem = m_info.Inventory.FindStoreItem(index);
                            if (null != haveItem)
                            {
                                setCount += haveItem.Quantity;
                            }
                            m_info.Inventory.SetStoreItem((STOREITEM_VALUETYPE)result.ItemGroup, setCount);
                            bIsReward = true;
                            break;
                        }
                    }
                }

                // Needs both a RewardVerify on VerifyPanel and a granted reward. The streak is
                // then stored as dayIndex + 1, capped at 7, together with the current local time.
                if (null != verify && bIsReward)
                {
                    QUseNetworkHelper.Get.BottomUIUpdate();
                    VerifyPanel.SetActive(true);
                    verify.SetInfo(index, itemInfo.item_count, itemInfo.Reward_Type, bIsHavePlane);
                    System.DateTime now = System.DateTime.Now;
                    m_info.LastLoginTime = now;
                    m_info.SuccessiveLoginDays = dayIndex+1;
                    if (m_info.SuccessiveLoginDays >= 7)
                    {
                        m_info.SuccessiveLoginDays = 7;
                    }
                    m_info.UpdateLocalInfo();
                    Global.ActivityManager.ContinueLoginUpdate();
                }
            }
        }
    }

}
