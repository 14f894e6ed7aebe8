/*
 * Runs the slide-in panel that upgrades the current main ship's weapon, bomb and ability. `init`
 * runs once and caches the three row objects by child name, and `CreateMainItem` fills each row
 * through `CreateNextLevelListItem`. That pass totals into `TotalATK` the ATK every part would
 * reach at its maximum level, so the overall bar shows current ATK against that total. The
 * `_IsVisible` setter slides the panel in or out, keeps the sibling `ClassUpgradePanel` in step
 * and refreshes `Plane_SceenMgr` with the current and step-up plane. `Button_ShengJiManJi` has two
 * modes. One switches to the class upgrade view and the other asks for confirmation before sending
 * a max-upgrade request.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class PartsUpgradePanel : MonoBehaviour
{
    public UILabel Label_Title;
    public UISprite Sprite_TitleImg;

    public UISlider ProgressBar;
    public UILabel Label_ProgressTitle;

    /// <summary>
    /// Hidden position, captured once in `init`; the visible position differs only in x, which
    /// becomes 0.
    /// </summary>
    private Vector3 StartPosition;
    public GameObject Grid_PartsUpgrade;
    public GameObject Panel_Progress;
    public GameObject Button_ShengJiManJi;
    public GameObject Panel_ShengJiManJi;

    /// <summary>
    /// Maps each main part to its row object; it is filled once in `init` and read by
    /// `CreateNextLevelListItem`.
    /// </summary>
    Dictionary<ListItem_Upgrade.UI_UPGRADE_PARTS, GameObject> GirdDic = new Dictionary<ListItem_Upgrade.UI_UPGRADE_PARTS, GameObject>();

    /// <summary>
    /// Maximum reachable ATK: the ship's base ATK plus each part's ATK at its level cap, used as
    /// the overall bar's maximum.
    /// </summary>
    public int TotalATK = 0;

    public ParticleSystem Weapon_Effect;
    public ParticleSystem Bomb_Effect;
    public ParticleSystem Ability_Effect;

    public Plane_SceenMgr CS_PlaneSceenMgr = null;


    bool IsVisible = false;
    public bool _IsVisible
    {
        get { return this.IsVisible; }
        set
        {
            // `init` must run before anything else here so that `StartPosition` and the row map
            // exist before any tween.
            this.init();

            if (this.IsVisible == value)
            {
                // Setting the same value again skips the slide and only refreshes the class
                // upgrade rows and the plane screen.
                this.GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();

                Update_Plane_Sceen();
                return;
            }
            this.IsVisible = value;

            this.GetComponent<ClassUpgradePanel>()._IsVisible = value;
            this.OnShengji(value);

            // The y and z of the start position are kept; showing moves x to 0, and hiding tweens
            // back to the original x over 0.2 seconds with ease-out.
            Vector3 pos = StartPosition;
            if (IsVisible)
            {
                pos.x = 0f;
            }

            Update_Plane_Sceen();
            TweenPosition tweenPos = TweenPosition.Begin(this.gameObject, 0.2f, pos);
            tweenPos.method = UITweener.Method.EaseOut;
        }
    }


    /// <summary>
    /// Copies the current main ship's icon, ATK, Id and Idx to the plane screen. It then looks up
    /// the ship type's ability data and that data's first `StepUpPlane` entry. If the entry exists,
    /// it shows that plane's ATK and icon plus the Id and Idx of the matching inventory ship.
    /// Otherwise it clears the step-up image.
    /// </summary>
    void Update_Plane_Sceen()
    {

        PlayerInfo playerInfo = Global.PlayerInfo;
        if (null == playerInfo) return;

        MainShipInfo mainShipInfo = playerInfo.CurrentMainShip;

 
        this.CS_PlaneSceenMgr._NowPlane_ResImg = mainShipInfo.Detail.Icon_Resource;
        this.CS_PlaneSceenMgr._NowPlane_ATK = playerInfo.GetCurrentShipsATK().ToString();
        this.CS_PlaneSceenMgr._NowPlane_Id = mainShipInfo.Id;
        this.CS_PlaneSceenMgr._NowPlane_Idx = mainShipInfo.Idx;

        QDataPlaneAbility nowData = QGameDataMgr.Get.FindPlaneAbilityData(mainShipInfo.Detail.PlaneType);
        QDataPlaneAbility upData = QGameDataMgr.Get.FindPlaneAbilityData(nowData.StepUpPlane[0]);

        if (upData != null)
        {            
            this.CS_PlaneSceenMgr._UpDataPlane_ATK = upData.ATK.ToString();
            this.CS_PlaneSceenMgr._UpDataPlane_Img = upData.Icon_Resource;

            MainShipInfo upMainShipInfo = Global.PlayerInfo.Inventory.FindMainShipByDataId(nowData.StepUpPlane[0]);
            this.CS_PlaneSceenMgr._UpDataPlaneId = upMainShipInfo.Id;
            this.CS_PlaneSceenMgr._UpDataPlaneIdx = upMainShipInfo.Idx;

            
        }else
        {
            this.CS_PlaneSceenMgr._UpDataPlane_Img = null;
        }

    }

    void Start()
    {
    }

    /// <summary>
    /// Only the three main parts have effects; a sub weapon or `eMax` plays nothing.
    /// </summary>
    public void OnPlayEffect(ListItem_Upgrade.UI_UPGRADE_PARTS type)
    {
        switch (type)
        {
            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon:
                this.Weapon_Effect.Play(true);
                break;
            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability:                
                this.Ability_Effect.Play(true);
                break;
            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb:
                this.Bomb_Effect.Play(true);
                break;
        }

        
    }

    /// <summary>
    /// An end model is a ship already at max level for which `HangarUIManager` reports no next main
    /// plane.
    /// </summary>
    void OnShengji(bool value)
    {        
        PlayerInfo playerInfo = Global.PlayerInfo;
        if (null == playerInfo) return;

        MainShipInfo mainShipInfo = playerInfo.CurrentMainShip;
        if (null == mainShipInfo) return;

        
        //   이모델은 강화 최종                 한계 강화
        bool isEndModel = mainShipInfo.IsMaxLevel && !HangarUIManager.Get.IsNextMainPlane(mainShipInfo);

        // 한계 강화없음
        if (mainShipInfo.Detail.StepUPType[0] == 0 &&
            mainShipInfo.Detail.StepUPType[1] == 0)
        {
            // In both `StepUPType` cases the panel is placed at local (0, -327.8).
            Vector3 pos = this.Panel_ShengJiManJi.gameObject.transform.localPosition;

            pos.x = 0;
            pos.y = -327.8f;
            this.Panel_ShengJiManJi.gameObject.transform.localPosition = pos;
        }

        // 한계 강화
        if (mainShipInfo.Detail.StepUPType[0] != 0 ||
            mainShipInfo.Detail.StepUPType[1] != 0)
        {
            Vector3 pos = this.Panel_ShengJiManJi.gameObject.transform.localPosition;

            pos.x = 0;
            pos.y = -327.8f;
            this.Panel_ShengJiManJi.gameObject.transform.localPosition = pos;
        }

        // Hiding restores the grid, progress panel and ShengJi panel. Showing changes visibility
        // only for an end model, where just the progress panel stays visible.
        if (!value)
        {            
            this.Grid_PartsUpgrade.SetActive(true);
            this.Panel_Progress.SetActive(true);
            this.Panel_ShengJiManJi.SetActive(true);
        }
        else
        {
            // 최종이면
            if (isEndModel)
            {
                this.Grid_PartsUpgrade.SetActive(false);
                this.Panel_Progress.SetActive(true);
                this.Button_ShengJiManJi.SetActive(false);
                this.Panel_ShengJiManJi.SetActive(false);
            }
        }

    }


    /// <summary>
    /// Rows are mapped by child name: UpgradePartsItem0 to weapon, UpgradePartsItem1 to bomb and
    /// UpgradePartsItem2 to ability, which is not the enum order. The `_Init` guard prevents a
    /// second `Add` of the same keys, which would throw.
    /// </summary>
    void init()
    {
        if (this._Init) return;
        this.Label_Title.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_MainPlaneUpgrade).Context;

        Transform _transform = this.transform.FindChild("Grid_PartsUpgrade");
        this.GirdDic.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon, _transform.FindChild("UpgradePartsItem0").gameObject);
        this.GirdDic.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb, _transform.FindChild("UpgradePartsItem1").gameObject);
        this.GirdDic.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability,  _transform.FindChild("UpgradePartsItem2").gameObject);

        // Captured before any tween moves the panel, so it records the resting hidden position.
        this.StartPosition = this.gameObject.transform.localPosition;
        this._Init = true;
    }

    bool _Init = false;

    /// <summary>
    /// Does nothing without a player. `TotalATK` is reset before the three rows add their capped
    /// ATK, and the ship's base ATK is added afterwards. With base 100, current part ATK 20, 10 and
    /// 5, and capped part ATK 60, 30 and 15, the current value is 135 and the total is 205. That
    /// fills the bar to about 0.66.
    /// </summary>
    public void CreateMainItem()
    {
        PlayerInfo player = Global.PlayerInfo;
        if (null == player) return;
               
        this.init();

        // level
        this.TotalATK = 0;

        CreateNextLevelListItem(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon);
        CreateNextLevelListItem(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb);
        CreateNextLevelListItem(ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability);

        MainShipInfo mainShipInfo = player.CurrentMainShip;
        SubShipInfo subShipInfo = player.CurrentSub;

        int currentATK = 0;
        int maxATK = 0;
        if (null != mainShipInfo)
        {
            currentATK = mainShipInfo.Detail.ATK + mainShipInfo.Ability.Detail.ATK
            + mainShipInfo.Bomb.Detail.ATK + mainShipInfo.Weapon.Detail.ATK;

            this.TotalATK += mainShipInfo.Detail.ATK;
            this.UpdateProgressBar(currentATK, TotalATK);

            // An end model with the grid showing gets the ShengJi mode, and a ship below max level
            // gets the ManJi mode. A maxed ship that has a next plane leaves the button as it was.
            if (mainShipInfo.IsMaxLevel && !HangarUIManager.Get.IsNextMainPlane(mainShipInfo) && this.Grid_PartsUpgrade.gameObject.activeSelf)
            {
                this.Button_ShengJiManJi.SetActive(true);
                this.Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType = Event_ShengJiManJi.ShengJiManJi.Type_ShengJi;
            }

            if (!mainShipInfo.IsMaxLevel)
            {
                this.Button_ShengJiManJi.SetActive(true);
                this.Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType = Event_ShengJiManJi.ShengJiManJi.Type_ManJi;
            }


        }
        
        
    }    
    
    /// <summary>
    /// Dispatches on the mode that `CreateMainItem` last assigned to the button.
    /// </summary>
    public void OnShengJiManJi()
    {
        if (Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType == Event_ShengJiManJi.ShengJiManJi.Type_ShengJi)
        {
            SkyNet.Track_UI_Click_Event("MainshipShengJi");

            this.Grid_PartsUpgrade.SetActive(false);
            this.Panel_Progress.SetActive(true);
            // ShengJi hides the parts grid and its button, keeps the progress panel, and opens the
            // class upgrade panel in its place.
            this.GetComponent<ClassUpgradePanel>()._IsVisible = true;
            this.Button_ShengJiManJi.SetActive(false);
            this.Panel_ShengJiManJi.SetActive(false);
        }

        if (Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType == Event_ShengJiManJi.ShengJiManJi.Type_ManJi)
        {
            SkyNet.Track_UI_Click_Event("MainshipManJi");

            string sMesage = QGameDataMgr.Get.FindMessageString (eMessage.MSG_ASK_MANJI);
            // ManJi only asks for confirmation here; the request is sent from `ResMainManJi`.
            CommonMessageBox.Get.SendMsg(sMesage, CommonMessageBox.MessageType.Message_OK_NO, this.ResMainManJi);
         }
    }

    /// <summary>
    /// On OK, sends a max-upgrade request for the current main ship's Idx; NO sends nothing.
    /// </summary>
    void ResMainManJi(bool isOk)
    {
        if (isOk)
        {
            // 처리
            PlayerInfo playerInfo = Global.PlayerInfo;
            if (null == playerInfo) return;

            REQ_UPGRADE_MAIN_MAX req = new REQ_UPGRADE_MAIN_MAX();

            req.userid = playerInfo.UserID;
            req.accesstoken = Global.AccountInfo.AccessToken;
            req.flight_idx = playerInfo.CurrentMainShip.Idx;

            QUseNetworkHelper.Get.SendUpgradeMainMax(req);
        }
    }

    /// <summary>
    /// Fills one row and returns its object. It returns null when the player, the row, the ship or
    /// the part's upgrade data is missing. `_MaxLevel` is set before `_Level` because the row's
    /// level setter compares against it.
    /// </summary>
    GameObject CreateNextLevelListItem(ListItem_Upgrade.UI_UPGRADE_PARTS partsType)
    {
        PlayerInfo playerInfo = Global.PlayerInfo;
        if (null == playerInfo) return null;


        ListItem_Upgrade itemScript = null;
        if (this.GirdDic.ContainsKey(partsType))
        {
            itemScript = this.GirdDic[partsType].GetComponent<ListItem_Upgrade>();
        }
        if (null == itemScript) return null;


        MainShipInfo minfo = playerInfo.CurrentMainShip;
        if (null == minfo) return null;
                      

        itemScript._Index = minfo.Idx;
        itemScript._ItemID = minfo.Id;
        itemScript._UpgradeParts = partsType;


        // `subATK` is the part's current ATK, `currentLevel` the ATK gained by the next step, and
        // `nextATK` the ATK at the level cap.
        int subATK = 0;
        int currentLevel = 0;
        int nextATK = 1; // 다음 강화시 나오는 ATK
        int currentPartsLevel = 1; // 진행바 현재 값
        int makeLevel = 1; // 진행바 최대 값

        switch (partsType)
        {
            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Weapon:
                {
                    QDataUpGradeWeapon data = QGameDataMgr.Get.FindUpgradeWeaponData(minfo.Weapon.Id);
                    if (null == data) 
                        return null;
                    
                    itemScript._MaxLevel = minfo.Detail.MaxUpgradeWeapon;
                    itemScript._Level = data.PartsLevel;
                    itemScript._Name = this.FindUIText(eUIText.MSG_FitWeaponText).Context;
                    itemScript._TextureName = "FIT_ICO_WEAPON";
                    subATK = data.ATK;
                    nextATK = data.ATK;
                    currentLevel = 0;
                    currentPartsLevel = data.PartsLevel;
                    makeLevel = minfo.Detail.MaxUpgradeWeapon;

                    QDataUpGradeWeapon nextData = QGameDataMgr.Get.FindUpgradeWeaponData(data.NextUpgrade);
                    // The weapon row also requires the cap to exceed the weapon's current
                    // `PartsLevel`; the bomb and ability rows only require a next entry. The cost
                    // is the sale price of the next upgrade id.
                    if (null != nextData && minfo.Detail.MaxUpgradeWeapon > minfo.Weapon.Detail.PartsLevel)
                    {
                        itemScript._Core = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainWeapon, data.NextUpgrade);
                        // A current ATK of 20 and a next-step ATK of 26 give a gain of 6.
                        currentLevel = nextData.ATK - subATK;
                    }

                    // Follows the `NextUpgrade` chain to the entry whose `PartsLevel` equals the
                    // cap; if the chain ends first, `nextATK` keeps the current ATK.
                    while (null != nextData)
                    {
                        if (nextData.PartsLevel == minfo.Detail.MaxUpgradeWeapon)
                        {
                            nextATK = nextData.ATK;
                            break;
                        }                            
                        
                        nextData = QGameDataMgr.Get.FindUpgradeWeaponData(nextData.NextUpgrade);
                    }
                }
                break;

            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Bomb:
                {
                    QDataUpGradeBomb data = QGameDataMgr.Get.FindUpgradeBombData(minfo.Bomb.Id);
                    if (null == data) return null;
                    itemScript._MaxLevel = minfo.Detail.MaxUpgradeBomb;
                    itemScript._Level = data.PartsLevel;
                    itemScript._Name = this.FindUIText(eUIText.MSG_FitBombText).Context;
                    subATK = data.ATK;
                    nextATK = data.ATK;
                    currentLevel = 0;
                    currentPartsLevel = data.PartsLevel;
                    makeLevel = minfo.Detail.MaxUpgradeBomb;

                    QDataUpGradeBomb nextData = QGameDataMgr.Get.FindUpgradeBombData(data.NextUpgrade);
                    if (null != nextData)
                    {
                        itemScript._Core = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBomb, data.NextUpgrade);
                        currentLevel = nextData.ATK - subATK;
                    }

                    // Same cap search as for the weapon, over the bomb upgrade chain.
                    while (null != nextData)
                    {
                        if (nextData.PartsLevel == minfo.Detail.MaxUpgradeBomb)
                        {
                            nextATK = nextData.ATK;
                            break;
                        }

                        nextData = QGameDataMgr.Get.FindUpgradeBombData(nextData.NextUpgrade);
                    }
                    
                    
                }
                break;

            case ListItem_Upgrade.UI_UPGRADE_PARTS.eMain_Ability:
                {
                    QDataUpGradeAbility data = QGameDataMgr.Get.FindUpgradeAbilityData(minfo.Ability.Id);
                    if (null == data) return null;
                    itemScript._MaxLevel = minfo.Detail.MaxUpgradeAbility;
                    itemScript._Level = data.PartsLevel;
                    itemScript._Name = this.FindUIText(eUIText.MSG_FitAbilltyText).Context;
                    itemScript._TextureName = "FIT_ICO_ABILITY";
                    subATK = data.ATK;
                    nextATK = data.ATK;
                    currentLevel = 0;
                    currentPartsLevel = data.PartsLevel;
                    makeLevel = minfo.Detail.MaxUpgradeAbility;

                    QDataUpGradeAbility nextData = QGameDataMgr.Get.FindUpgradeAbilityData(data.NextUpgrade);
                    if (null != nextData)
                    {
                        itemScript._Core = playerInfo.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainAbility, data.NextUpgrade);
                        currentLevel = nextData.ATK - subATK;
                    }

                    // Same cap search as for the weapon, over the ability upgrade chain.
                    while (null != nextData)
                    {
                        if (nextData.PartsLevel == minfo.Detail.MaxUpgradeAbility)
                        {
                            nextATK = nextData.ATK;
                            break;
                        }                            
                        
                        nextData = QGameDataMgr.Get.FindUpgradeAbilityData(nextData.NextUpgrade);
                    }
                    
                    
                }
                break;

        }


        QDataUIText ATKText = QGameDataMgr.Get.FindUIText(eUIText.MSG_ATKUp);
        QDataUIText ATKMAXText = QGameDataMgr.Get.FindUIText(eUIText.MSG_ATKHighest);
        
        // A gain of 0 means no next step was applied, so the row shows the highest-level text;
        // otherwise the gain fills the ATK-up format.
        if (currentLevel == 0)
        {
            if (null != ATKMAXText)
            {
                itemScript._ATKUp = ATKMAXText.Context;
           }
        }else
        {
            if (null != ATKText)
            {
                string itemATKstring = string.Format(ATKText.Context, currentLevel);
                itemScript._ATKUp = itemATKstring;
            }
        }

        // Adds this part's capped ATK to the panel total that `CreateMainItem` uses as the bar
        // maximum.
        this.TotalATK += nextATK;
        // The row's own bar shows part level against the level cap.
        itemScript.UpdateProgressBar(currentPartsLevel, makeLevel);

        return itemScript.gameObject;
    }

    /// <summary>
    /// Runs only when the title label is assigned. It writes the current ATK into the title, sets
    /// the slider to current over max and passes max to the plane screen as text.
    /// </summary>
    void UpdateProgressBar(int current, int max)
    {
        if (null != this.Label_ProgressTitle)
        {
            // 초기화 할때 progressbar도 함께 초기화됨
            QDataUIText ATKText = QGameDataMgr.Get.FindUIText(eUIText.MSG_CurrentATK);

            if(null != ATKText)
                this.Label_ProgressTitle.text = string.Format(QGameDataMgr.Get.FindUIText(eUIText.MSG_CurrentATK).Context,current);

            this.ProgressBar.sliderValue = (float)current / (float)max;
            this.CS_PlaneSceenMgr._LabelMax = max.ToString();

        }
    }

    /// <summary>
    /// Logs an error when the text entry is missing and returns the lookup result unchanged, null
    /// included.
    /// </summary>
    QDataUIText FindUIText(eUIText type)
    {
        QDataUIText data = QGameDataMgr.Get.FindUIText(type);

        if (null == data)
            UnityEngine.Debug.LogError("UIText find ");

        return data;
    }


}
