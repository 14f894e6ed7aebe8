/*
 * Fills the reward confirmation popup that RewardPanel opens. SetInfo picks an atlas and a sprite
 * for the granted reward and writes its name and count. Core rewards keep the default money sprite
 * from the first atlas, store items are looked up by id in the store table, and ship rewards use
 * the ship's own icon and name from the plane atlas.
 */
using UnityEngine;

public class RewardVerify : MonoBehaviour {

	/// <summary>
	/// Indices into atlaslist. Because index 2 is used, the inspector array needs at least three
	/// atlases in this order.
	/// </summary>
	private enum REWARD_ATLAS
	{
		REWARD_LOBBY_03	 = 0,
		REWARD_COMMON_00	,
		REWARD_PLANE_00	 = 2,
	}

    public UISprite itemSprite;
    public UILabel countLabel;
    public UIAtlas[] atlaslist;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	public void SetInfo(int index, int count , RewardItemInfo.REWARD_TYPE Reward_Type, bool isHavePlane)
    {
		itemSprite.atlas = atlaslist[(int)REWARD_ATLAS.REWARD_LOBBY_03];
		string str_Name = "金币";
		string spriteName = "money";
		if (RewardItemInfo.REWARD_TYPE.RewardCore == Reward_Type ||
			RewardItemInfo.REWARD_TYPE.RewardPlaneOrItemOne == Reward_Type)
		{
		}
		else
		{
			itemSprite.atlas = atlaslist[(int)REWARD_ATLAS.REWARD_COMMON_00];
			spriteName = GetIcon(index, out str_Name);
		}

        // A ship reward turned into an item, because the player already had the ship, also posts a
        // message box. The box's text is built from MSG_GETREWARD with the count and item name as
        // format arguments.
        if (Reward_Type == RewardItemInfo.REWARD_TYPE.RewardItemOne && isHavePlane)
        {
            QDataMessage _message = QGameDataMgr.Get.FindMessage((int)eMessage.MSG_GETREWARD);
            if (null != _message)
            {
                CommonMessageBox.Get.SendMsg(string.Format(_message.Context, count, str_Name), CommonMessageBox.MessageType.Message_NON);
            }
        }

		if (Reward_Type == RewardItemInfo.REWARD_TYPE.RewardPlaneOrItemOne)
		{
			itemSprite.atlas = atlaslist[(int)REWARD_ATLAS.REWARD_PLANE_00];
			MainShipInfo m_info = Global.PlayerInfo.Inventory.FindMainShipByDataId(index);
			if (null != m_info)
			{
				spriteName = m_info.Detail.Icon_Resource;
				str_Name = m_info.Detail.PlaneName;
			}
		}

        itemSprite.spriteName = spriteName;
        itemSprite.MakePixelPerfect();
		countLabel.text = str_Name +" x "+ count.ToString();
    }

	/// <summary>
	/// Linear search of the store table by StoreItemID. It returns the icon and name of the first
	/// match, or two empty strings when nothing matches.
	/// </summary>
	private string GetIcon(int index,  out string name)
	{
		DataTableType eStore = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
		foreach (QDataStore result in eStore.Values)
		{
			if (result.StoreItemID == index)
			{
				name = result.GoodsName;
				return result.Icon_Resource;
			}
		}
		name = string.Empty;
		return string.Empty;
	}
}
