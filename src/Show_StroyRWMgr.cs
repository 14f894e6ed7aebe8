/*
 * Fills the story reward popup. Setting _Stroy_ID shows the claimed marker and sets
 * PlayerInfo._IsCanGetTheReward from that story's stored stage value. The type, Id and count
 * properties fill item slots 0 to 2, and _HaveTypeCount lays out and shows the first one to three
 * slots. A slot's type must be set before its Id, since the Id setter looks up the icon and name
 * using the stored type.
 */
using UnityEngine;
/// <summary>
/// story 奖励弹出界面 管理脚本
/// </summary>
public class Show_StroyRWMgr : MonoBehaviour
{
    /// <summary>
    /// OBJ_Item, Spr_Icon, Name and Count are indexed by slot and need at least three entries each.
    /// </summary>
    public GameObject[] OBJ_Item;

    public UISprite[] Spr_Icon;
    public UILabel[] Name;
    public UILabel[] Count;
    public UISprite Spr_yiLing;

    private int Stroy_ID = -1;
    public int _Stroy_ID
    {
        get
        {
            return Stroy_ID;
        }
        set
        {
            Stroy_ID = value;
            // The id indexes m_StoryStage_AwardStarNum directly. A stage value above zero shows
            // the marker and marks the reward as not claimable; zero or less hides the marker and
            // allows claiming.
            if (Global.PlayerInfo.m_StoryStage_AwardStarNum[Stroy_ID].StoryAwardStarNum_stage > 0)
            {
                Spr_yiLing.gameObject.SetActive(true);
                Global.PlayerInfo._IsCanGetTheReward = false;
            }
            else
            {
                Spr_yiLing.gameObject.SetActive(false);
                Global.PlayerInfo._IsCanGetTheReward = true;
            }

        }
    }

    private StoryRewardItem.ItemTpye Type_0;
    private int Item_Id_0;
    private int Count_0;

    private StoryRewardItem.ItemTpye Type_1;
    private int Item_Id_1;
    private int Count_1;

    private StoryRewardItem.ItemTpye Type_2;
    private int Item_Id_2;
    private int Count_2;

    private int HaveTypeCount;

    void Start()
    {
    }

    /// <summary>
    /// Type None matches no branch, so the slot is left unchanged.
    /// </summary>
    private void Set_Spr_Icon(int _idx, StoryRewardItem.ItemTpye _type, int _item_Id = 0)
    {
        // Gold and crystal use fixed icons and names; the other types look the item up.
        if (_type == StoryRewardItem.ItemTpye.Gold)
        {
            Spr_Icon[_idx].spriteName = "ICON_GOLD";
            Name[_idx].text = "金币";
        }
        else if (_type == StoryRewardItem.ItemTpye.Crystal)
        {
            Spr_Icon[_idx].spriteName = "ICON_CRYSTAL";
            Name[_idx].text = "钻石";
        }
        else if (_type == StoryRewardItem.ItemTpye.Prop)
        {
            DataTableType tables = null;
            tables = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
            // Scans the whole store table. If several rows share the Id the last one wins; with no
            // match, the slot keeps its old icon and name.
            foreach (QDataStore tableValue in tables.Values)
            {
                if (tableValue.StoreItemID == _item_Id)
                {
                    Spr_Icon[_idx].spriteName = tableValue.Icon_Resource;
                    Name[_idx].text = tableValue.GoodsName;
                }
            }
        }
        else if (_type == StoryRewardItem.ItemTpye.MainPlane)
        {
            // Plane rewards are shown only when the data Id is found in the inventory; otherwise
            // the slot is left as it was.
            MainShipInfo tempMain = Global.PlayerInfo.Inventory.FindMainShipByDataId(_item_Id);
            if (tempMain != null)
            {
                Spr_Icon[_idx].spriteName = "FIT_ICO_WEAPON";
                Name[_idx].text = "没改好，测试的:飞机";
            }
        }
        else if (_type == StoryRewardItem.ItemTpye.SubPlane)
        {
            SubShipInfo tempSub = Global.PlayerInfo.Inventory.FindSubShipByDataId(_item_Id);
            if (tempSub != null)
            {
                Spr_Icon[_idx].spriteName = "FIT_ICO_ABILITY";
                Name[_idx].text = "没改好，测试的:僚机";
            }
        }
    }

    public StoryRewardItem.ItemTpye _Type_0
    {
        get
        {
            return Type_0;
        }
        set
        {
            Type_0 = value;
        }
    }
    public int _Item_Id_0
    {
        get
        {
            return Item_Id_0;
        }
        set
        {
            Item_Id_0 = value;

            // Slot 0 skips the lookup for None. Slots 1 and 2 call Set_Spr_Icon anyway, which also
            // changes nothing for None.
            if (Type_0 == StoryRewardItem.ItemTpye.None)
            {
                return;
            }
            Set_Spr_Icon(0, Type_0, Item_Id_0);
        }
    }
    public int _Count_0
    {
        get
        {
            return Count_0;
        }
        set
        {
            Count_0 = value;
            // Shows e.g. 3 as "X 3".
            Count[0].text = "X " + Count_0.ToString();
        }
    }

    public StoryRewardItem.ItemTpye _Type_1
    {
        get
        {
            return Type_1;
        }
        set
        {
            Type_1 = value;
        }
    }
    public int _Item_Id_1
    {
        get
        {
            return Item_Id_1;
        }
        set
        {
            Item_Id_1 = value;
            Set_Spr_Icon(1, Type_1, Item_Id_1);
        }
    }
    public int _Count_1
    {
        get
        {
            return Count_1;
        }
        set
        {
            Count_1 = value;
            Count[1].text = "X " + Count_1.ToString();
        }
    }

    public StoryRewardItem.ItemTpye _Type_2
    {
        get
        {
            return Type_2;
        }
        set
        {
            Type_2 = value;
        }
    }
    public int _Item_Id_2
    {
        get
        {
            return Item_Id_2;
        }
        set
        {
            Item_Id_2 = value;
            Set_Spr_Icon(2, Type_2, Item_Id_2);
        }
    }
    public int _Count_2
    {
        get
        {
            return Count_2;
        }
        set
        {
            Count_2 = value;
            Count[2].text = "X " + Count_2.ToString();
        }
    }

    public int _HaveTypeCount
    {
        get
        {
            return HaveTypeCount;
        }
        set
        {
            // Only 1 to 3 are accepted; 0 or 4 logs an error and keeps the previous count and
            // layout.
            if (4 > value && value > 0)
            {
                HaveTypeCount = value;
                Set_OBJ_Item_LocalPos_ByHaveTypeCount(_HaveTypeCount);
            }
            else
            {
                Debug.LogError("____SomeThing Worry here_______");
            }
        }
    }

    void Set_OBJ_Item_LocalPos_ByHaveTypeCount(int _count)
    {
        // All slots reuse slot 0's y and z, so only x changes with the count.
        float _y = OBJ_Item[0].transform.localPosition.y;
        float _z = OBJ_Item[0].transform.localPosition.z;
        // For a count of 2, slots 0 and 1 move to their two-item x positions and slot 2 is hidden;
        // the other counts follow the same pattern.
        if (_count == 1)
        {
            OBJ_Item[0].transform.localPosition = new Vector3(Item_0_PosX_ByCount1, _y, _z);

            OBJ_Item[0].SetActive(true);
            OBJ_Item[1].SetActive(false);
            OBJ_Item[2].SetActive(false);
        }
        else if (_count == 2)
        {
            OBJ_Item[0].transform.localPosition = new Vector3(Item_0_PosX_ByCount2, _y, _z);
            OBJ_Item[1].transform.localPosition = new Vector3(Item_1_PosX_ByCount2, _y, _z);

            OBJ_Item[0].SetActive(true);
            OBJ_Item[1].SetActive(true);
            OBJ_Item[2].SetActive(false);
        }
        else if (_count == 3)
        {
            OBJ_Item[0].transform.localPosition = new Vector3(Item_0_PosX_ByCount3, _y, _z);
            OBJ_Item[1].transform.localPosition = new Vector3(Item_1_PosX_ByCount3, _y, _z);
            OBJ_Item[2].transform.localPosition = new Vector3(Item_2_PosX_ByCount3, _y, _z);

            OBJ_Item[0].SetActive(true);
            OBJ_Item[1].SetActive(true);
            OBJ_Item[2].SetActive(true);
        }
    }

    /// <summary>
    /// Inspector x positions for each slot under each count, read by
    /// Set_OBJ_Item_LocalPos_ByHaveTypeCount.
    /// </summary>
    public float Item_0_PosX_ByCount1;
    public float Item_0_PosX_ByCount2;
    public float Item_1_PosX_ByCount2;

    public float Item_0_PosX_ByCount3;
    public float Item_1_PosX_ByCount3;
    public float Item_2_PosX_ByCount3;
}
