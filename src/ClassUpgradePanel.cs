/*
 * Builds the class-upgrade panel for the plane at the hangar's centre slot, and rebuilds it from
 * scratch each time _IsVisible is set to true. CreateUpgradePanel clears the old items and reads
 * the main or sub ship from Global.PlayerInfo. For each step-up path it can offer, it creates a
 * ListItem_PlaneClassUpgrade from ClassUpgradeItemPrefab under RootGrid, positions it and records
 * it in ItemList. The same pass sets the attack-gain label, the sale badge and the Plane_SceenMgr
 * fields, and ActiveArrow then picks the single or double arrow from the item count.
 * UpdateUpgradeItem later refreshes the buttons of the items kept in ItemList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassUpgradePanel : MonoBehaviour
{

    public GameObject RootGrid;
    public GameObject ClassUpgradeItemPrefab;

    UILabel Label_PlaneName;
    UISprite Sprite_PlaneImg;

    public GameObject SingleArrow;
    public GameObject DoubleArrow;

    /// <summary>
    /// Local position for a lone item. SetPosition adds it to a zero vector, so with these defaults
    /// a centred item lands at (147, 30) plus the item's own z.
    /// </summary>
    public Vector3 Position_Center = new Vector3(147.0f, 30.0f, 0.0f);
    /// <summary>
    /// X offsets for the two side-by-side items; the y of a left or right item stays 0.
    /// </summary>
    public int Position_LeftX = -160;
    public int Position_RightX = 160;
  
    /// <summary>
    /// Cameras whose view feeds an item's render texture. The left one serves PowerUp and every
    /// sub-plane item, and the right one serves Transform.
    /// </summary>
    public Camera L_RenderToTextureCamera;
    public Camera R_RenderToTextureCamera;

    public UILabel ToTalATKUp;

    public SaleMark SaleIcon;

    /// <summary>
    /// Items built by the last CreateUpgradePanel call. RemoveUpgradePanel clears this list
    /// together with RootGrid's children, so the two stay in step.
    /// </summary>
    List<ListItem_PlaneClassUpgrade> ItemList = new List<ListItem_PlaneClassUpgrade>();

    public Plane_SceenMgr CS_PlaneSceenMgr = null;

    private bool IsVisible = false;
    /// <summary>
    /// Setting true rebuilds the panel at once, even if it was already visible. Setting false only
    /// stores the flag and leaves the existing items in place.
    /// </summary>
    public bool _IsVisible
    {
        get
        {
            return IsVisible;
        }
        set
        {
            IsVisible = value;
            if (IsVisible == true)
            {
                CreateUpgradePanel();
            }
        }
    }

    public enum POSITION
    {
        eLeft,
        eCenter,
        eRight,
    }
    
    void Start () 
    {
	    
    }

    /// <summary>
    /// Rebuilds the panel for the plane at the hangar's centre slot. Nothing is created when there
    /// is no centre item, no player info or no current ship. In those cases the method returns
    /// before ActiveArrow, so the arrows keep their previous state.
    /// </summary>
    public void CreateUpgradePanel()
    {
        // Old items are destroyed first, so each call starts from an empty grid and an empty
        // ItemList.
        RemoveUpgradePanel();

        GameObject currentItem = HangarUIManager.Get.GetCenterItem();
        if (null == currentItem)
        {
            return;
        }

        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        // The sale badge and the attack label start hidden. They are shown again only when a
        // branch below finds something to show.
        SaleIcon._IsVisible = false;

        PlaneItemUI uiInfo = currentItem.GetComponent<PlaneItemUI>();

        string Png_Back = string.Empty;

        ToTalATKUp.enabled = false;

        switch (uiInfo._PlaneType)
        {
            case HangarUIManager.UI_PLANETYPE.MAINPLANE:
                {
                    MainShipInfo CurMain = PInfo.CurrentMainShip;
                    if (CurMain == null)
                    {
                        return;
                    }

                    // A non-zero result from the inventory turns the sale badge on and is passed
                    // to its _SalePersent; zero keeps the badge hidden.
                    int Atk = PInfo.Inventory.MainPlaneMaxUpgradeAndClass(CurMain);
                    
                    if (0 != Atk)
                    {
                        SaleIcon._IsVisible = true;
                        SaleIcon._SalePersent = Atk;
                    }

                    Png_Back = CurMain.Detail.Icon_Resource;

                    // Slot 0 is read as the main path and slot 1 as the transform path. With both
                    // set, the code builds one PowerUp item and one Transform item.
                    STEPUP_TYPE Main  = CurMain.Detail.StepUPType[0];
                    STEPUP_TYPE Trans = CurMain.Detail.StepUPType[1];

                    // Both paths present: two items of the "two" panel type, PowerUp on the left
                    // and Transform on the right. SetMainATKup runs for each, so the label ends up
                    // showing the Transform gain.
                    if (Trans != STEPUP_TYPE.NONE && Main != STEPUP_TYPE.NONE)
                    {
                        ListItem_PlaneClassUpgrade MainListItem = null;
                        // CreateMainPlaneItem returns null when the ship is below max level or the
                        // target plane can't be found, and no item is placed in that case.
                        MainListItem = CreateMainPlaneItem(CurMain, STEPUP_TYPE.PowerUp);
                        if (null != MainListItem)
                        {
                            SetMainATKup(CurMain, STEPUP_TYPE.PowerUp);

                            MainListItem._PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.two;
                            SetPosition(MainListItem, POSITION.eLeft);
                            ItemList.Add(MainListItem);
                        }

                        ListItem_PlaneClassUpgrade TransListItem = null;
                        TransListItem = CreateMainPlaneItem(CurMain, STEPUP_TYPE.Transform);
                        if (null != TransListItem)
                        {
                            SetMainATKup(CurMain, STEPUP_TYPE.Transform);

                            TransListItem._PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.two;
                            SetPosition(TransListItem, POSITION.eRight);
                            ItemList.Add(TransListItem);
                        }

                    }
                    else if (Main == STEPUP_TYPE.NONE && Trans == STEPUP_TYPE.NONE)
                    {

                    }
                    else if (Main != STEPUP_TYPE.NONE || Trans != STEPUP_TYPE.NONE)
                    {
                        // Exactly one path: whichever slot is not NONE becomes a single centred
                        // item. For example, Main = NONE with Trans = Transform gives one
                        // Transform item in the middle. When both slots are NONE, no item is built
                        // and ActiveArrow hides both arrows.
                        STEPUP_TYPE STep = Main != STEPUP_TYPE.NONE ? Main : Trans;

                        ListItem_PlaneClassUpgrade ListItem = null;
                        ListItem = CreateMainPlaneItem(CurMain, STep);
                        if (null != ListItem)
                        {
                            SetMainATKup(CurMain, STep);

                            ListItem._PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.one;
                            SetPosition(ListItem, POSITION.eCenter);
                            ItemList.Add(ListItem);
                        }
                    }
                }
                break;
            case HangarUIManager.UI_PLANETYPE.SUBPLANE:
                {
                    SubShipInfo CurrentSub = PInfo.CurrentSub;
                    if (CurrentSub == null)
                    {
                        return;
                    }

                    // A sub plane has only one upgrade path, so at most one centred item is built
                    // here.
                    int Atk = PInfo.Inventory.SubPlaneMaxUpgradeAndClass(CurrentSub);

                    if (0 != Atk)
                    {
                        SaleIcon._IsVisible = true;
                        SaleIcon._SalePersent = Atk; 
                    }

                    Png_Back = CurrentSub.Detail.Icon_Resource;
                    
                    ListItem_PlaneClassUpgrade ListItem = null;
                    ListItem = CreateSubItem(CurrentSub);
                    if (null != ListItem)
                    {
                        SetSubATKup(CurrentSub);

                        ListItem._PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.one;
                        SetPosition(ListItem, POSITION.eCenter);
                        ItemList.Add(ListItem);
                    }
                }
                break;
        }


        // Runs after all items are added, because the arrow choice depends on ItemList.Count.
        // Png_Back holds the current plane's icon, or stays empty when no branch set it.
        ActiveArrow(Png_Back);
    }

    /// <summary>
    /// Shows how much ATK the sub plane gains by stepping up: the target's base ATK plus its
    /// upgrade ATK, minus the current ship's base ATK plus its upgrade ATK. For example, 120 + 30 −
    /// (80 + 20) = 50, and that number is formatted into the MSG_TotalATKUp text. Any failed lookup
    /// returns and leaves the label as it was.
    /// </summary>
    public void SetSubATKup(SubShipInfo ship)
    {
        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        QDataSubAbility subAbilityType = QGameDataMgr.Get.FindSubAbilityData(ship.Detail.StepUpSub);
        if (null == subAbilityType)
        {
            return;
        }

        QDataUpGradeSub upGrade = QGameDataMgr.Get.FindUpgradeSubData(subAbilityType.UpgradeBase);
        if (null == upGrade)
        {
            return;
        }

        int nUpgradeTotalATK = 0;
        nUpgradeTotalATK = subAbilityType.ATK + upGrade.ATK;
        nUpgradeTotalATK -= ship.Detail.ATK + ship.UpgradeData.ATK;

        QDataUIText talkText = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
        if (talkText != null)
        {
            string Sentence = string.Format(talkText.Context, nUpgradeTotalATK);

            ToTalATKUp.text = Sentence.ToString(); 
            ToTalATKUp.enabled = true; 
        }
    }

    /// <summary>
    /// Computes the ATK gain from moving the main ship to the step-up plane of the given path,
    /// summing ship, ability, bomb and weapon ATK on each side. For example, 100 + 20 + 15 + 25 =
    /// 160 against 80 + 10 + 10 + 20 = 120 shows 40. Any type other than PowerUp or Transform falls
    /// back to slot 0.
    /// </summary>
    public void SetMainATKup(MainShipInfo ship, STEPUP_TYPE type)
    {
        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        int ATKUp = 0;
        // The label is hidden before the lookups, so a failed lookup leaves it hidden rather than
        // showing a stale value.
        ToTalATKUp.enabled = false;

        int stepUpIndex = 0;
        switch (type)
        {
            case STEPUP_TYPE.PowerUp: // 강화
                stepUpIndex = 0;
                break;
            case STEPUP_TYPE.Transform:
                stepUpIndex = 1; // 전직
                break;
        }

        QDataPlaneAbility  planeAbilityType = QGameDataMgr.Get.FindPlaneAbilityData(ship.Detail.StepUpPlane[stepUpIndex]);
        // The target must also exist in the player's inventory, because the gain is computed from
        // that ship's equipped ability, bomb and weapon.
        MainShipInfo stepUpShip = PInfo.Inventory.FindMainShipByDataId(ship.Detail.StepUpPlane[stepUpIndex]);
        if(null == planeAbilityType || null == stepUpShip)
        {
            return;
        }

       // 합계
        ATKUp = stepUpShip.Detail.ATK + stepUpShip.Ability.Detail.ATK + stepUpShip.Bomb.Detail.ATK + stepUpShip.Weapon.Detail.ATK;
        ATKUp -= ship.Detail.ATK + ship.Ability.Detail.ATK + ship.Bomb.Detail.ATK + ship.Weapon.Detail.ATK;

        QDataUIText talkText = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
        if (talkText != null)
        {
            string Sentence = string.Format(talkText.Context, ATKUp);

            ToTalATKUp.text = Sentence.ToString();
            ToTalATKUp.enabled = true;
        }
    }

    /// <summary>
    /// Re-evaluates each item's button and labels against the current inventory without rebuilding
    /// the panel.
    /// </summary>
    public void UpdateUpgradeItem()
    {
        for(int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].UpdateButton();
        }
    }

    /// <summary>
    /// Shows the single arrow for one item, the double arrow for two or more, and neither arrow for
    /// none. The chosen arrow's icon sprite is set to the plane icon but kept inactive, and the
    /// same name is handed to Plane_SceenMgr.
    /// </summary>
    void ActiveArrow(string textureName)
    {
        bool isSingle = false;
        bool isDouble = false;

        if (ItemList.Count > 0)
        {
            bool isSingleCondition = (ItemList.Count == 1);
            if (isSingleCondition)
            {
                isSingle = true;
            }
            else
            {
                isDouble = true;
            }
        }
        NGUITools.SetActive(SingleArrow, isSingle);
        NGUITools.SetActive(DoubleArrow, isDouble);

        if (isSingle)
        {
            UISprite Sprite_Icon = SingleArrow.transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
            Sprite_Icon.spriteName = textureName;
            Sprite_Icon.gameObject.SetActive(false);

            CS_PlaneSceenMgr._NowPlane_ResImg = textureName;
        }

        if (isDouble)
        {
            UISprite Sprite_Icon = DoubleArrow.transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
            Sprite_Icon.spriteName = textureName;
            Sprite_Icon.gameObject.SetActive(false);

            CS_PlaneSceenMgr._NowPlane_ResImg = textureName;
        }
    }

    void SetPosition(ListItem_PlaneClassUpgrade list, POSITION pos)
    {
        if (null == list)
        {
            return;
        }

        // Starts from (0, 0, z), with z taken from the item's world position. Left and right only
        // set x, giving for example (−160, 0, z). Centre adds Position_Center, giving (147, 30, z)
        // with the defaults.
        Vector3 posxy = new Vector3(0.0f, 0.0f, list.transform.position.z);
        switch(pos)
        {
            case POSITION.eLeft:
                {
                    posxy.x = Position_LeftX;
                }
                break;
            case POSITION.eCenter:
                {
                    posxy += Position_Center;
                }
                break;
            case POSITION.eRight:
                {
                    posxy.x = Position_RightX;
                }
                break;
        }

        // Applied as a local position, so the offsets are relative to RootGrid.
        list.transform.localPosition = posxy;
    }

    /// <summary>
    /// Builds one upgrade item for the main ship's PowerUp or Transform target and points the
    /// matching render-texture camera at that target's model. Below max level, it hides the step-up
    /// display, clears its label and returns null, so the caller skips placement.
    /// </summary>
    ListItem_PlaneClassUpgrade CreateMainPlaneItem(MainShipInfo ship, STEPUP_TYPE type)
    {
        CS_PlaneSceenMgr.Show_ByJinJie(true);
        if (!ship.IsMaxLevel)
        {
            SetUpdateMainPlane(ship, type);
            CS_PlaneSceenMgr._LabelJinJie = null;
            CS_PlaneSceenMgr.Show_ByJinJie(false);
            return null;
        }

        int stepUpIndex = 0;
        string renderKeyCode   = string.Empty;
        Camera renderCamera = null;
        PlayerInfo PInfo = Global.PlayerInfo;
        int SaleMoney = 0;
        // PowerUp uses slot 0, the left camera and the MainUp1 sale price. Transform uses slot 1,
        // the right camera and the MainUp2 price. Any other type keeps slot 0, gets no camera and
        // has a price of 0.
        switch (type)
        {
            case STEPUP_TYPE.PowerUp: // 강화
                stepUpIndex = 0;
                renderCamera = L_RenderToTextureCamera;
                SaleMoney = PInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp1, ship.Id);
                break;
            case STEPUP_TYPE.Transform:
                stepUpIndex = 1; // 전직
                renderCamera = R_RenderToTextureCamera;
                SaleMoney = PInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainUp2, ship.Id);
                break;
        }

        QDataPlaneAbility planeAbilityType = QGameDataMgr.Get.FindPlaneAbilityData(ship.Detail.StepUpPlane[stepUpIndex]);
        MainShipInfo stepUpShip = PInfo.Inventory.FindMainShipByDataId(ship.Detail.StepUpPlane[stepUpIndex]);
        if (null == planeAbilityType || null == stepUpShip)
        {
            return null;
        }

        // AddItem instantiates the prefab under RootGrid. If it fails, nothing is added to
        // ItemList.
        ListItem_PlaneClassUpgrade newItem = AddItem(planeAbilityType);
        if (null == newItem)
        {
            return null;
        }

        newItem._Index = ship.Idx;
        newItem._PlaneType = HangarUIManager.UI_PLANETYPE.MAINPLANE;
        // The core button is enabled only for an unlocked ship at max level, and assigning _Core
        // also writes the price label.
        newItem._CoreButtonEnable = (ship.IsMaxLevel && !ship.IsLocked);
        newItem._Core = SaleMoney;
    
        // Plane_SceenMgr receives the current plane type's icon and the price as text for its
        // step-up display.
        CS_PlaneSceenMgr._UpDataPlane_Img = QGameDataMgr.Get.FindPlaneAbilityData(ship.Detail.PlaneType).Icon_Resource;
        CS_PlaneSceenMgr._LabelJinJie = SaleMoney.ToString();

        HangarUIManager.Get.UpgradeVisiblePanel(true);
        // Without a camera or a Model child under it, the item is still kept but shows no rendered
        // model.
        if (null != renderCamera)
        {
            Transform model = renderCamera.transform.FindChild("Model");
            if (null != model)
            {
                RenderToTextureModel rtt = model.GetComponent<RenderToTextureModel>();
                rtt.SetMainPlanePrefab(planeAbilityType.PlaneType);
                newItem.SetRenderToTextureCamera(renderCamera);
            }
        }

        MainShipInfo info = Global.PlayerInfo.Inventory.FindMainShipByDataId(ship.Detail.StepUpPlane[stepUpIndex]);
        if (null != info)
        {
            newItem._CoreButtonEnable = false;
        }

        return newItem;
    }

    public void SetUpdateMainPlane(MainShipInfo ship, STEPUP_TYPE type)
    {
        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        int stepUpIndex = 0;
        Camera renderCamera = null;

        switch (type)
        {
            case STEPUP_TYPE.PowerUp: // 강화
                stepUpIndex = 0;
                renderCamera = L_RenderToTextureCamera;
                break;
            case STEPUP_TYPE.Transform:
                stepUpIndex = 1; // 전직
                renderCamera = R_RenderToTextureCamera;
                break;
        }

        QDataPlaneAbility planeAbilityType = QGameDataMgr.Get.FindPlaneAbilityData(ship.Detail.StepUpPlane[stepUpIndex]);
        MainShipInfo stepUpShip = PInfo.Inventory.FindMainShipByDataId(ship.Detail.StepUpPlane[stepUpIndex]);
        if (null == planeAbilityType || null == stepUpShip)
        {
            return;
        }
    }

    /// <summary>
    /// Builds the single sub-plane upgrade item. It returns null, with the step-up display hidden,
    /// unless the StepUpSub target exists in game data and the ship is at max level. The price
    /// comes from the SubUp sale category, and the target model always renders through the left
    /// camera.
    /// </summary>
    ListItem_PlaneClassUpgrade CreateSubItem(SubShipInfo ship)
    {
        CS_PlaneSceenMgr.Show_ByJinJie(true);
        CS_PlaneSceenMgr._LabelJinJie = null;

        QDataSubAbility subAbilityType = QGameDataMgr.Get.FindSubAbilityData(ship.Detail.StepUpSub);
        
        if (!ship.IsMaxLevel && null != subAbilityType)
        {
            CS_PlaneSceenMgr.Show_ByJinJie(false);
            return null;
        }

        if (null == subAbilityType)
        {
            CS_PlaneSceenMgr.Show_ByJinJie(false);
            return null;
        }

        ListItem_PlaneClassUpgrade newItem = AddItem(subAbilityType);
        if (null == newItem)
        {
            return null;
        }

        newItem._Index = ship.Idx;

        newItem._PlaneType = HangarUIManager.UI_PLANETYPE.SUBPLANE;
        newItem._CoreButtonEnable = (ship.IsMaxLevel && !ship.IsLocked);
        newItem._Core = Global.PlayerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SubUp, ship.Id);
    
        CS_PlaneSceenMgr._UpDataPlane_Img = QGameDataMgr.Get.FindSubAbilityData(ship.Detail.SubType).Icon_Resource;
        CS_PlaneSceenMgr._LabelJinJie = newItem._Core.ToString();
        HangarUIManager.Get.UpgradeVisiblePanel(true);
        if (null != L_RenderToTextureCamera)
        {
            Transform model = L_RenderToTextureCamera.transform.FindChild("Model");
            if (null != model)
            {
                RenderToTextureModel rtt = model.GetComponent<RenderToTextureModel>();
                rtt.SetSubPlanePrefab(subAbilityType.SubType);
                newItem.SetRenderToTextureCamera(L_RenderToTextureCamera);
            }
        }

        return newItem;
    }

    /// <summary>
    /// Instantiates one item under RootGrid and fills its id, name, class and skill text from the
    /// plane ability data. init runs before the caller sets _PlaneType and the other fields, so the
    /// button state it computes is refreshed when the item's own Start calls init again.
    /// </summary>
    ListItem_PlaneClassUpgrade AddItem(QDataPlaneAbility planeAbility)
    {
        GameObject newItem = NGUITools.AddChild(RootGrid, ClassUpgradeItemPrefab);
        if(null != newItem)
        {
            ListItem_PlaneClassUpgrade CS_ListItem = newItem.GetComponent<ListItem_PlaneClassUpgrade>();
            CS_ListItem.init();
            CS_ListItem._Id = planeAbility.PlaneID;
            CS_ListItem._PlaneName = planeAbility.PlaneName;
            CS_ListItem._PlaneClass = planeAbility.PlaneClass;
            CS_ListItem._SkillScript = planeAbility.StepUpScript;

            return CS_ListItem;
        }

        return null;
    }

    /// <summary>
    /// Same as the main-plane overload, but it reads the sub ability's id, name, class and script.
    /// </summary>
    ListItem_PlaneClassUpgrade AddItem(QDataSubAbility subAbility)
    {
        GameObject newItem = NGUITools.AddChild(RootGrid, ClassUpgradeItemPrefab);
        if (null != newItem)
        {
            ListItem_PlaneClassUpgrade CS_ListItem = newItem.GetComponent<ListItem_PlaneClassUpgrade>();
            CS_ListItem.init();
            CS_ListItem._Id = subAbility.SubID;
            CS_ListItem._PlaneName = subAbility.SubName;
            CS_ListItem._PlaneClass = subAbility.Class;
            CS_ListItem._SkillScript = subAbility.Script;

            return CS_ListItem;
        }

        return null;
    }

    /// <summary>
    /// Destroys children from the last index down, because each DestroyImmediate removes a child at
    /// once and would shift the indices that follow. Destroying immediately also takes the old
    /// items out of RootGrid before new ones are added in the same frame.
    /// </summary>
    void RemoveUpgradePanel()
    {
        int count = RootGrid.transform.GetChildCount();
        if (count <= 0)
        {
            return;
        }

        for (int i = count - 1; i >= 0; i--)
        {
            Transform item = RootGrid.transform.GetChild(i);
            if (item != null)
            {
                NGUITools.DestroyImmediate(item.gameObject);
            }
        }

        ItemList.Clear();
    }

    void Update()
    {
    }

    /// <summary>
    /// Clears the visibility flag; unlike setting it to true, this neither builds nor removes any
    /// items.
    /// </summary>
    void CloseEvent()
    {
        _IsVisible = false;
    }

    void ResetView()
    {

    }
}
