/*
 * Runs the sub-ship change screen. Open rebuilds a map of unlocked sub ships, shows the matching
 * cards from Arr_UIGridMySelf in a row, keeps a selected card, and sets the single button to equip
 * or unload. Dragging selects the centred card. The button sets or clears
 * Global.PlayerInfo.CurrentSub, notifies the hangar and reopens. Close parks every card under a
 * second object and calls UpdateLocalInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 更换僚机界面管理脚本
/// </summary>
public class ChangeSubPlaneBoxMgr : MonoBehaviour
{
    public GameObject AllChild;
    public GameObject Content;
    public GameObject OBJ_UIGrid;
    public GameObject OBJ_UIGrid_UNUse_Other;
    public GameObject RootGrid;
    public GameObject Prefab_ChangeSubPlaneBoxInfo;

    /// <summary>
    /// Cards are matched to sub ships by position: card i shows SubShipList entry i. The array is
    /// refreshed from the grid only by UpData_Arr_UIGridMySelf.
    /// </summary>
    public ChangeSubPlaneBoxInfoMgr[] Arr_UIGridMySelf;
    private UIDraggablePanel CS_Content_UIDraggablePanel;

    private ChangeSubPlaneBoxInfoMgr NowSelectOBJ;

    /// <summary>
    /// Maps a SubShipList index to that sub ship's data Id, for unlocked ships only.
    /// </summary>
    Dictionary<int, int> Dic_SubItem = new Dictionary<int, int>();

    public UIDraggablePanel DraggablePanel;
    public UILabel LBL_confirmOrUnLoad;

    private bool IsConfirm; //当前按钮是否是装备按钮  否则为卸载按钮
    void Test()
    {
        Open();
    }
    void Update()
    {
    }
    void Init()
    {
        List<SubShipInfo> _List = Global.PlayerInfo.Inventory.SubShipList;
        int n = 0;
        for (int i = 0; i < _List.Count; i++)
        {
            if (!_List[i].IsLocked)
            {
                n += 1;
            }
        }
        // With no unlocked sub ship, Init returns before the map is rebuilt.
        if (n == 0)
            return;

        CS_Content_UIDraggablePanel = Content.GetComponent<UIDraggablePanel>();
        Dic_SubItem.Clear();
        // Keys keep their list positions, so gaps remain where ships are locked; e.g. [unlocked,
        // locked, unlocked] gives keys 0 and 2.
        for (int i = 0; i < _List.Count; i++)
        {
            if (!_List[i].IsLocked && !Dic_SubItem.ContainsKey(i))
            {
                Dic_SubItem.Add(i, _List[i].Id);
            }
        }
    }
    void OnDragFinished()
    {
        // As on the main-ship screen, the centred card becomes the selection and the button is
        // recomputed for it.
        ChangeSubPlaneBoxInfoMgr Cur_OBJ = this.OBJ_UIGrid.GetComponent<UICenterOnChild>().centeredObject.GetComponent<ChangeSubPlaneBoxInfoMgr>();
        this.NowSelectOBJ = Cur_OBJ;
        for (int i = 0; i < Arr_UIGridMySelf.Length; i++)
        {
            Arr_UIGridMySelf[i].Select(false);
        }
        Cur_OBJ.Select(true);

        SetButtonType();
    }
    void OnButton_confirmOrUnLoad()
    {
        if (IsConfirm)
        {
            // Equipping needs a selected card.
            if (NowSelectOBJ == null)
                return;
            SubShipInfo CS_SubShipInfo = Global.PlayerInfo.Inventory.FindSubShipByDataId(NowSelectOBJ.ItemID);
            Global.PlayerInfo.CurrentSub = CS_SubShipInfo;
            Global.PlayerInfo.SubShipIdx_Equip = Global.PlayerInfo.SubShipIdx;
        }
        else
        {
            // Unloading clears the equipped sub ship and sets SubShipIdx_Equip to 0.
            Global.PlayerInfo.CurrentSub = null;
            Global.PlayerInfo.SubShipIdx_Equip = 0;
        }

        HangarUIManager.Get.OnPlaneUpdateSub(Global.PlayerInfo.CurrentSub);
        HangarUIManager.Get.plane3D.OnHomeSubPlaneChange();

        // The button is recomputed and the screen reopened so that the button text and each card's
        // "now" marker follow the new equipped ship.
        SetButtonType();
        Open();
    }
    void UpData_Arr_UIGridMySelf()
    {
        Arr_UIGridMySelf = OBJ_UIGrid.transform.GetComponentsInChildren<ChangeSubPlaneBoxInfoMgr>();
    }
    void SetButtonType()
    {

        // Equipped with a selection: the same Id unloads, any other Id equips. Equipped with no
        // selection: unload. Nothing equipped: equip.
        if (Global.PlayerInfo.CurrentSub != null && NowSelectOBJ != null) //装备了僚机并且有当前选择
        {
            if (Global.PlayerInfo.CurrentSub.Id == NowSelectOBJ.ItemID)
            {
                IsConfirm = false;
            }
            else
            {
                IsConfirm = true;
            }
            if (IsConfirm == true)
            {
                LBL_confirmOrUnLoad.text = "装备";
            }
            else
            {
                LBL_confirmOrUnLoad.text = "卸载";
            }

        }
        else if (Global.PlayerInfo.CurrentSub != null && NowSelectOBJ == null)
        {
            LBL_confirmOrUnLoad.text = "卸载";
            IsConfirm = false;
        }
        else
        {
            LBL_confirmOrUnLoad.text = "装备";
            IsConfirm = true;
        }

    }
    public void Open()
    {
        Init();
        AllChild.SetActive(true);
        float _Width = 0;
        // Shown cards are packed 228 apart regardless of gaps. With keys 0 and 2, card 0 is at x 0
        // and card 2 at 228; card 1 is skipped and keeps its current parent.
        for (int i = 0; i < Arr_UIGridMySelf.Length; i++)
        {
            if (!Dic_SubItem.ContainsKey(i))
            {
                continue;
            }
            Arr_UIGridMySelf[i].transform.parent = OBJ_UIGrid.transform;
            Arr_UIGridMySelf[i].Show(Dic_SubItem[i]);
            Arr_UIGridMySelf[i].transform.localPosition = new Vector3(_Width, 0, -5);
            _Width += 228;
        }
        if (DraggablePanel != null)
        {
            DraggablePanel.onDragFinished -= OnDragFinished;
            DraggablePanel.onDragFinished += OnDragFinished;
        }
        // Defaults to the first shown card on first open; stays empty when no card is shown.
        if (NowSelectOBJ == null)
        {
            for (int i = 0; i < Arr_UIGridMySelf.Length && NowSelectOBJ == null; i++)
            {
                if (Dic_SubItem.ContainsKey(i))
                {
                    NowSelectOBJ = Arr_UIGridMySelf[i];
                    NowSelectOBJ.Select(true);
                }
            }
        }
        SetButtonType();

    }

    public void Close()
    {
        this.AllChild.SetActive(false);
        for (int i = 0; i < Arr_UIGridMySelf.Length; i++)
        {
            // Every card leaves the grid and is hidden; Open moves the needed ones back.
            Arr_UIGridMySelf[i].transform.parent = OBJ_UIGrid_UNUse_Other.transform;
            Arr_UIGridMySelf[i].Close();
        }
        if (DraggablePanel != null)
        {
            DraggablePanel.onDragFinished -= OnDragFinished;
        }

        // Player data is updated once, when the screen closes.
        Global.PlayerInfo.UpdateLocalInfo();
    }

    void Jump_GuanLiJiKu()
    {
        // Closes first, then switches the hangar view.
        Close();
        HangarUIManager.Get.View_BySubPlane();
    }

}
