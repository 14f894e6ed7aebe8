/*
 * Runs the main-ship change screen for one favor slot. Open(slot) lists every unlocked main ship
 * as a card, side by side, keeps a current card, and labels the action button as equip or unload
 * by comparing that card's ship with the ship already in the slot. Dragging re-centres the grid,
 * and OnDragFinished moves the selection to the centred card. ClickButton writes the choice into
 * Global.FavorDataMng's slot array and each ship's FavorCount, then reopens the same slot. The
 * slot array is saved only in Close.
 */
using UnityEngine;
using System.Collections.Generic;

//战机更换界面中 战机信息面板管理
public class ChangePlaneBoxMgr : MonoBehaviour
{
    public GameObject AllChild;
    public GameObject UIGrid_Self;
    public UISprite LBL_PosNum;
    public UILabel LBL_confirmOrUnLoadOrChange;

    //预制件
    public GameObject OBJ_ChangePlaneBoxInfo;

    //拥有
    ChangePlaneBoxInfo[] Arr_ChangePlaneBoxInfo;
    /// <summary>
    /// The card the button acts on. It is kept across Open calls and set to the first card while
    /// still null.
    /// </summary>
    ChangePlaneBoxInfo Cur_ChangePlaneBoxInfo;

    public UIDraggablePanel DraggablePanel;

    private EM_Button m_EM_Button;

    /// <summary>
    /// Plane_PosNum is the slot being edited (0-based); Plane_IDx is the Idx of the ship in it, or
    /// -1 when the slot is empty.
    /// </summary>
    public int Plane_PosNum;
    public int Plane_IDx;

    public enum EM_Button
    {
        ZhuangBei,
        XieXia,
        JiaoHuanWeiZhi
    }

    /// <summary>
    /// ClickButton passes this value back to Open to rebuild the same slot after any action.
    /// </summary>
    private int NowOpen_PlanePosNum = -1; //当前显示的第几战机
    void Update()
    {

    }
    void Test(int _n)
    {
        Open(_n);
    }
    void Set_LBL_Title(int _PlanePosNum, EM_Button _em)
    {
        // The title sprite follows the Plane_PosNum field, not the argument: slot 0 gives 1, which
        // shows hatch_01.
        SetSpr_Title(Plane_PosNum + 1);
        if (_em == EM_Button.ZhuangBei)
            LBL_confirmOrUnLoadOrChange.text = "装备";
        else if (_em == EM_Button.XieXia)
            LBL_confirmOrUnLoadOrChange.text = "卸下";

        if (_em==EM_Button.JiaoHuanWeiZhi)
        {
            LBL_confirmOrUnLoadOrChange.text = "替换";
        }

    }
    /// <summary>
    /// Only 1, 2 and 3 have a sprite; any other number leaves the title unchanged.
    /// </summary>
    void SetSpr_Title(int _Num)
    {
        switch (_Num)
        {
            case 1:
                {
                    LBL_PosNum.spriteName = "hatch_01";
                    LBL_PosNum.transform.localScale = new Vector3(24, 42, 1);
                }
                break;
            case 2:
                {
                    LBL_PosNum.spriteName = "hatch_02";
                    LBL_PosNum.transform.localScale = new Vector3(28, 42, 1);
                }
                break;
            case 3:
                {
                    LBL_PosNum.spriteName = "hatch_03";
                    LBL_PosNum.transform.localScale = new Vector3(28, 42, 1);
                }
                break;
        }
    }

    void SetButtonEnum(int _PlaneIdx, int _PlanePosNum)
    {
        // This needs at least one card, so Open must have built the array first.
        if (Cur_ChangePlaneBoxInfo == null)
        {
            Cur_ChangePlaneBoxInfo = Arr_ChangePlaneBoxInfo[0];
        }

        // The decision reads fields, not the arguments. If the current card already holds the
        // slot's ship, the button unloads it; otherwise it equips the card's ship.
        if (Cur_ChangePlaneBoxInfo.Get_MainShipInfo().Idx == Plane_IDx)//当前选中的战机ID 是该界面中的战机ID
        {
            Set_LBL_Title(_PlanePosNum, EM_Button.XieXia);
            m_EM_Button = EM_Button.XieXia;

        }
        else
        {
            Set_LBL_Title(_PlanePosNum, EM_Button.ZhuangBei);
            m_EM_Button = EM_Button.ZhuangBei;

        }


    }
    void ClickButton()
    {
        switch (m_EM_Button)
        {
            case EM_Button.ZhuangBei:
                {
                    // A card whose ship is in no slot is simply written into the edited slot, and
                    // the ship's FavorCount records that slot.
                    if (GetPostionIdByPlaneIdx(Cur_ChangePlaneBoxInfo.Idx) == -1)//该战机未设置 则直接设置
                    {
                        Global.FavorDataMng.SetFavor(Plane_PosNum, Cur_ChangePlaneBoxInfo.Idx);
                        UpdateMainPlaneInfo(Cur_ChangePlaneBoxInfo.Idx, Plane_PosNum);
                        UpdateUI(Cur_ChangePlaneBoxInfo.Idx);
                    }
                    else//如果该战机已经装备，则替换 位置
                    {
                        // Swap example: with slots [5, 8, -1], editing slot 0, and card ship 8 in
                        // slot 1, these calls read 5, then 8, then slot 1. Slot 1 is cleared, 8
                        // goes to slot 0, and 5 moves into slot 1, giving [8, 5, -1]. If the
                        // edited slot was empty, the last step writes -1, so the ship just moves.
                        int n_PlaneIdx_Now_Click = this.GetPlaneIdxByPostionId(Plane_PosNum);
                        int n_PlaneIdx_HaveOther = this.GetPlaneIdxByPostionId(Cur_ChangePlaneBoxInfo.Postion_Id);
                        int n_PostionId_SecondPlane = this.GetPostionIdByPlaneIdx(n_PlaneIdx_HaveOther);//获取第二次战机的位置ID

                        Global.FavorDataMng.SetFavor(n_PostionId_SecondPlane, -1);
                        UpdateMainPlaneInfo(-1, n_PostionId_SecondPlane);

                        Global.FavorDataMng.SetFavor(Plane_PosNum, Cur_ChangePlaneBoxInfo.Idx);
                        UpdateMainPlaneInfo(Cur_ChangePlaneBoxInfo.Idx, Plane_PosNum);
                        UpdateUI(Cur_ChangePlaneBoxInfo.Idx);

                        Global.FavorDataMng.SetFavor(n_PostionId_SecondPlane, n_PlaneIdx_Now_Click);
                        UpdateMainPlaneInfo(n_PlaneIdx_Now_Click, n_PostionId_SecondPlane);
                    }
                }
                break;
            case EM_Button.XieXia:
                {
                    // Unloading is refused with a message box when IsHaveOnlyOnePlaneFavorData
                    // returns true; otherwise the card's slot is cleared.
                    if (Global.FavorDataMng.IsHaveOnlyOnePlaneFavorData()==false)
                    {
                        UnlockFavor(Cur_ChangePlaneBoxInfo.Postion_Id);
                        UpdateUI(-1);
                    }
                    else
                    {
                        CommonMessageBox.Get.SendMsg("这已经是队列内最后一架战机,请勿卸下", CommonMessageBox.MessageType.Message_OK);
                    }
                }
                break;
            // This value has no action; the screen is still reopened below.
            case EM_Button.JiaoHuanWeiZhi:
                {
                }
                break;
        }
        // Rebuilds the cards so that the badges and the button match the new slot data.
        Open(NowOpen_PlanePosNum);
    }
    void UnlockFavor(int order)
    {
        // A result of -1 means there is nothing to clear. Otherwise that value is used as the ship
        // index whose FavorCount becomes -1 before the slot is emptied.
        int idx = Global.FavorDataMng.FindFavorIndex(order);

        if (idx != -1)
        {
            UpdateMainPlaneInfo(idx, -1);
            Global.FavorDataMng.SetFavor(order, -1);
        }
    }

    void UpdateMainPlaneInfo(int index, int FavorCount)
    {
        // A ship index with no inventory entry is ignored.
        MainShipInfo plane = Global.PlayerInfo.Inventory.FindMainShip(index);
        if (plane != null)
            plane.FavorCount = FavorCount;
    }

    void UpdateUI(int _Idx)
    {
        // Open sets Plane_IDx from the slot array; the value passed here then replaces it.
        Open(Plane_PosNum);
        Plane_IDx = _Idx;
    }

    void OnDragFinished() //拖拽结束 更新当前选择战机
    {
        // The centred object of the grid's UICenterOnChild becomes the current card. All cards are
        // deselected first so that only it keeps the enlarged look.
        ChangePlaneBoxInfo _Mgr = UIGrid_Self.GetComponent<UICenterOnChild>().centeredObject.GetComponent<ChangePlaneBoxInfo>();
        if (Arr_ChangePlaneBoxInfo != null)
        {
            for (int i = 0; i < Arr_ChangePlaneBoxInfo.Length; i++)
            {
                Arr_ChangePlaneBoxInfo[i].Select(false);
            }
        }
        Cur_ChangePlaneBoxInfo = _Mgr;
        Cur_ChangePlaneBoxInfo.Select(true);
        SetButtonEnum(Cur_ChangePlaneBoxInfo.Idx, Cur_ChangePlaneBoxInfo.Postion_Id);
    }
    /// <summary>
    /// 根据位置ID获取战机的IDX
    /// </summary>
    /// <param name="_PosId"></param>
    /// <returns></returns>
    private int GetPlaneIdxByPostionId(int _PosId)
    {
        int[] Arr_PlaneFavor = Global.FavorDataMng.GetDataArr();//拥有的战机位置数据
        // Any slot at or past the array's end (e.g. 3 with three slots) gives -1, and so does -1.
        if (Arr_PlaneFavor.Length < _PosId + 1)
        {
            return -1;
        }
        else if (_PosId == -1)
        {
            return -1;
        }
        return Arr_PlaneFavor[_PosId];
    }
    /// <summary>
    /// 根据战机IDX获取位置ID
    /// </summary>
    /// <param name="_PlaneIdx"></param>
    /// <returns></returns>
    private int GetPostionIdByPlaneIdx(int _PlaneIdx)
    {
        int[] Arr_PlaneFavor = Global.FavorDataMng.GetDataArr();//拥有的战机位置数据
        // Returns the first slot holding the ship, or -1 when no slot does.
        for (int i = 0; i < Arr_PlaneFavor.Length; i++)
        {
            if (Arr_PlaneFavor[i] == _PlaneIdx)
            {
                return i;
            }
        }
        return -1;
    }

    public void Open(int _PlanePosNum)//显示第几号战机
    {
        PlayerInfo playerService = Global.PlayerInfo;
        // Does nothing until player data exists.
        if (playerService == null)
            return;
        AllChild.SetActive(true);
        NowOpen_PlanePosNum = _PlanePosNum;

        int _CurPlaneIdx = this.GetPlaneIdxByPostionId(_PlanePosNum); //获取该位置上的战机IDX

        int Count = 0;

        List<MainShipInfo> _MainShipList = playerService.Inventory.MainShipList;
        int ii = 0;
        Dictionary<int, MainShipInfo> _Dic = new Dictionary<int, MainShipInfo>();
        _Dic.Clear();
        // Unlocked ships get keys 0, 1, 2 and so on in list order, so key i is card i; locked
        // ships get no card.
        for (int i = 0; i < _MainShipList.Count; i++)
        {
            if (!_MainShipList[i].IsLocked)
            {
                _Dic.Add(ii, _MainShipList[i]);
                ii += 1;
            }
        }
        // Only missing cards are created. When there are already enough, Count is zero or less,
        // and no card is added or removed.
        Count = ii - UIGrid_Self.GetComponentsInChildren<ChangePlaneBoxInfo>().Length;
        for (int i = 0; i < Count; i++)
        {
            NGUITools.AddChild(UIGrid_Self, OBJ_ChangePlaneBoxInfo);
        }
        Arr_ChangePlaneBoxInfo = UIGrid_Self.GetComponentsInChildren<ChangePlaneBoxInfo>();
        // Only the first _Dic.Count cards are initialised, each placed at x = i * 228; e.g. card 2
        // sits at 456.
        for (int i = 0; i < _Dic.Count; i++)//按钮初始化
        {
            Arr_ChangePlaneBoxInfo[i].Init(_Dic[i]);
            Arr_ChangePlaneBoxInfo[i].transform.localPosition = new Vector3((float)i * 228, 0, 0);
        }
        Plane_PosNum = _PlanePosNum;
        Plane_IDx = _CurPlaneIdx;

        SetButtonEnum(Plane_IDx, Plane_PosNum);

        // SetButtonEnum has set Cur_ChangePlaneBoxInfo by this point if it was still null.
        Cur_ChangePlaneBoxInfo.Select(true);//第一个位置基数为选择中

        if (DraggablePanel != null)
        {
            // Removing before adding keeps exactly one subscription, however often Open runs.
            DraggablePanel.onDragFinished -= OnDragFinished;
            DraggablePanel.onDragFinished += OnDragFinished;
        }
    }

    public void Close()
    {
        AllChild.SetActive(false);
        if (DraggablePanel != null)
        {
            DraggablePanel.onDragFinished -= OnDragFinished;
        }

        HangarUIManager.Get.plane3D.OnUpdateSetting();

        // SaveData is called only here, so slot changes made in ClickButton are saved when the
        // screen closes.
        Global.FavorDataMng.SaveData();
    }

    void Jump_GuanLiJiKu()
    {
        // Close runs first, so the slot data is saved before the hangar switches view.
        Close();
        HangarUIManager.Get.OnHangarChange_ByMainPlane();
    }
}
