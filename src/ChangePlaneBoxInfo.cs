/*
 * Card for one main ship in the main-ship change screen. Init shows the ship's icon and, when the
 * ship sits in a favor slot, a slot badge. Select switches between a small unselected look and a
 * large selected look. ChangePlaneBoxMgr creates these cards, calls Init on each Open and Select
 * after drags, and reads Idx, Postion_Id and the stored ship info back to decide what its button
 * does.
 */
using UnityEngine;
//战机更换界面中 单个战机信息面板
public class ChangePlaneBoxInfo : MonoBehaviour
{
    public UIAtlas Plane_Atlas;
    public UISprite Spr_Plane;
    public EM_Type m_Type;
    public UISprite Spr_PostionID;

    private MainShipInfo m_MainShipInfo;
    public UISprite BG;

    /// <summary>
    /// Idx copies the ship's Idx on Init. Postion_Id is changed only by Set_Spr_PostionID, which
    /// sets it to 0, 1 or 2, or to -1 for any other slot number.
    /// </summary>
    public int Idx = -1;
    public int Postion_Id = -1;

    public enum EM_Type
    {
        NoneSelect,
        Select
    }
    /// <summary>
    /// Unselected cards use the "not" background and shrink to 0.9 scale; the selected card grows
    /// to 1.15, so the centred card stands out.
    /// </summary>
    void UpDataType()
    {
        if (m_Type == EM_Type.NoneSelect)
        {
            BG.spriteName = "attack set_not";
            BG.transform.localScale = new Vector3(203, 157, 1);
            this.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
        else if (m_Type == EM_Type.Select)
        {
            BG.spriteName = "attack set";
            BG.transform.localScale = new Vector3(233, 263, 1);
            this.gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1);
        }
    }

    public void Init(MainShipInfo _MainShipInfo)
    {
        // The badge is hidden first so that a card whose ship is in no slot shows none; the loop
        // below turns it back on for a matching slot.
        Spr_PostionID.enabled = false;
        this.gameObject.SetActive(true);
        // The icon comes from the inventory entry found by data Id, while the passed-in info is
        // what the card stores and returns from Get_MainShipInfo.
        MainShipInfo m_MainShipInfoNoneWapper = Global.PlayerInfo.Inventory.FindMainShipByDataId(_MainShipInfo.Id);

        Spr_Plane.atlas = Plane_Atlas;
        Spr_Plane.spriteName = m_MainShipInfoNoneWapper.Detail.Icon_Resource;
        Spr_Plane.MakePixelPerfect();

        m_MainShipInfo = _MainShipInfo;

        UpDataType();
        Idx = _MainShipInfo.Idx;

        // Each array index is a favor slot and each value is the Idx of the ship in it; e.g. [4,
        // 7, -1] with Idx 7 calls Set_Spr_PostionID(1).
        int[] Arr_PlaneFavor = Global.FavorDataMng.GetDataArr();
        for (int i = 0; i < Arr_PlaneFavor.Length; i++)
        {
            if (Arr_PlaneFavor[i] == _MainShipInfo.Idx)
            {
                Set_Spr_PostionID(i);
            }
        }
    }

    public void Select(bool _Is)
    {
        if (_Is)
        {
            m_Type = EM_Type.Select;
            UpDataType();
        }
        else
        {
            m_Type = EM_Type.NoneSelect;
            UpDataType();
        }
    }

    public MainShipInfo Get_MainShipInfo()
    {
        return m_MainShipInfo;
    }
    //设置坐标 指向状态 1 2 3
    public void Set_Spr_PostionID(int _PosId)
    {
        Spr_PostionID.enabled = true;
        // Slot 0 shows sprite "1", slot 1 shows "2" and slot 2 shows "3"; any other value leaves
        // Postion_Id at -1 and the sprite unchanged.
        Postion_Id = -1;

        if (_PosId == 0)
        {
            Spr_PostionID.spriteName = "1";
            Postion_Id = _PosId;
        }
        else if (_PosId == 1)
        {
            Spr_PostionID.spriteName = "2";
            Postion_Id = _PosId;
        }
        else if (_PosId == 2)
        {
            Spr_PostionID.spriteName = "3";
            Postion_Id = _PosId;
        }
        // Assumes the card sits exactly four transforms below the ChangePlaneBoxMgr. When the
        // badge's slot is the one that manager is editing, the badge shows the equipment sprite
        // instead of the number.
        if (this.transform.parent.parent.parent.parent.GetComponent<ChangePlaneBoxMgr>().Plane_PosNum == _PosId)//如果是目前操作的
        {
            Spr_PostionID.spriteName = "COM_Equipment";
        }
    }

}
