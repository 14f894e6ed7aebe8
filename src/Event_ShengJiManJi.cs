/*
 * Sets up an upgrade button for one of two modes. Assigning _ButtonType stores the mode and
 * rebuilds the display at once through BackGroundChange. Type_ManJi shows the price and
 * core-currency icon, raises the content label, and reports the attack gained by maxing the
 * current ship. Type_ShengJi hides the price and reports the gain from stepping up to the next
 * plane through SetMainATKup or SetSubATKup. HangarUIManager's current view type decides whether
 * the main ship or the sub ship is read.
 */
using UnityEngine;

public class Event_ShengJiManJi : MonoBehaviour {
    public enum ShengJiManJi
    {
        eNone           = 0,
        Type_ShengJi    = 1,     //升级
        Type_ManJi      = 2,     //满级
    }

    //事件类型
    private ShengJiManJi ButtonType;
    /// <summary>
    /// There is no equality check, so assigning the same mode again rebuilds the whole display.
    /// </summary>
    public ShengJiManJi _ButtonType
    {
        set
        {
            ButtonType = value;
            BackGroundChange();
        }
        get { return ButtonType; }
    }

    //价格 Label
    public UILabel LabelPrice;

    //内容 Label
    public UILabel LabelContent;

    //子资源
    public UISprite Spr_Zi;

    //标题
    public UILabel LabelTitle;

    //背景图
    public UISlicedSprite background;

    //核心货币
    public GameObject CoreIcon;

    //加成
    public UILabel LabelTotalATKUp;
	
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    //背景内容的更换
    void BackGroundChange()
    {
        // Player info is checked before any widget is touched, so with no player data the previous
        // look stays as it was.
        if (ButtonType == ShengJiManJi.Type_ManJi)
        {
            PlayerInfo Info = Global.PlayerInfo;
            if (Info == null)
                return;

            CoreIcon.SetActive(true);
            
            LabelTotalATKUp.enabled = true;
            
            LabelPrice.enabled = true;
            Spr_Zi.spriteName = "yijianmanji";
            Spr_Zi.MakePixelPerfect();

            //改变位置
            Vector3 vec = LabelContent.gameObject.transform.localPosition;
            // The label is raised to 8.7 here and set back to 0 in the ShengJi branch, so
            // switching modes moves it up and down.
            vec.y = 8.7f;
            LabelContent.gameObject.transform.localPosition = vec;

            int AtkNum = 0;
            int Value = 0;
            int HouseArgue1 = 0;
            int HouseArgue2 = 0;
            int HouseArgue3 = 0;
            int HouseArgue4 = 0;

            //如果是副机
            if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
            {
                LabelTitle.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_SubPlaneUpgrade).Context;

                SubShipInfo SubShip = Info.CurrentSub;
                if (SubShip == null)
                    return;

                if (HangarUIManager.Get.GetCurrentSubShipManJiInfo(out AtkNum, out Value, out HouseArgue1))
                {
                    LabelPrice.text = Value.ToString();
                    // The manager reports the maxed total ATK, and subtracting the sub's current
                    // upgrade ATK leaves the gain. For example, a total of 500 with a current
                    // upgrade ATK of 320 shows 180.
                    AtkNum = AtkNum - SubShip.UpgradeData.ATK;

                    //四个基础数值 + 一个改造的副机
                    QDataUIText TextData = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
                    if (TextData != null)
                    {
                        string Msg = string.Format(TextData.Context, AtkNum);
                        LabelTotalATKUp.text = Msg.ToString();
                    }
                }
            }

            if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
            {
                LabelTitle.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_MainPlaneUpgrade).Context;

                MainShipInfo MainShip = Info.CurrentMainShip;
                if (MainShip == null)
                    return;

                if (HangarUIManager.Get.GetCurrentMainShipManJiInfo(out AtkNum, out Value, out HouseArgue3, out HouseArgue4, out HouseArgue2))
                {
                    LabelPrice.text = Value.ToString();
                    // For the main ship the gain is measured against the ATK of its ability, bomb
                    // and weapon parts.
                    AtkNum = AtkNum - MainShip.Ability.Detail.ATK - MainShip.Bomb.Detail.ATK - MainShip.Weapon.Detail.ATK;

                    //四个基础数值 + 一个改造的主机
                    QDataUIText TextData = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
                    if (TextData != null)
                    {
                        string Msg = string.Format(TextData.Context, AtkNum);
                        LabelTotalATKUp.text = Msg.ToString();
                    }
                }
            }
        }

        // Unlike the ManJi branch, this one changes the price, icon, sprite, label position and
        // title before checking player info, so they change even when no player data exists.
        if (ButtonType == ShengJiManJi.Type_ShengJi)
        {
            LabelPrice.enabled = false;

            CoreIcon.SetActive(false);

            LabelTotalATKUp.enabled = true;
            
            Spr_Zi.spriteName = "jinjie";
            Spr_Zi.MakePixelPerfect();

            //改变位置
            Vector3 vec = LabelContent.gameObject.transform.localPosition;
            vec.y = 0;
            LabelContent.gameObject.transform.localPosition = vec;

            if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
            {
                LabelTitle.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_MainPlaneShengJi).Context;
            }

            if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
            {
                LabelTitle.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_SubPlaneShengJi).Context;
            }

            PlayerInfo Info = Global.PlayerInfo;
            if (Info == null)
                return;

			if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
            {
                MainShipInfo MainShip = Info.CurrentMainShip;
                if (MainShip == null) return;

                // The first two step-up entries of the current main ship decide which step-up
                // previews are written.
                STEPUP_TYPE Type1 = MainShip.Detail.StepUPType[0];
                STEPUP_TYPE Type2 = MainShip.Detail.StepUPType[1];

                //两个都存在
                if (Type1 != STEPUP_TYPE.None && Type2 != STEPUP_TYPE.None)
                {
                    // Both calls write the same label, so the Transform result replaces the
                    // PowerUp one.
                    SetMainATKup(MainShip, STEPUP_TYPE.PowerUp);
                    SetMainATKup(MainShip, STEPUP_TYPE.Transform);
                }
                else if(Type1 != STEPUP_TYPE.None || Type2 != STEPUP_TYPE.None)
                {
                    // With one entry set, only that path is previewed. With both None, nothing is
                    // written and the label keeps its earlier text.
                    STEPUP_TYPE Type = (Type1 != STEPUP_TYPE.None) ? Type1 : Type2;
                    SetMainATKup(MainShip, Type);
                }
            }
            
            if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
            {
                SubShipInfo SubShip = Info.CurrentSub;
                if (SubShip == null)
                    return;
                
                SetSubATKup(SubShip);
            }
        }
    }

    //主机升级处理
    public void SetMainATKup(MainShipInfo ship, STEPUP_TYPE type)
    {
        PlayerInfo Info = Global.PlayerInfo;
        if (Info == null)
            return;

        int AtkNum = 0;
        int Index = 0;

        // PowerUp reads StepUpPlane[0] and Transform reads StepUpPlane[1]; any other type falls
        // back to index 0.
        switch(type)
        {
            case STEPUP_TYPE.PowerUp :
                Index = 0;
                break;
            case STEPUP_TYPE.Transform :
                Index = 1;
                break;
            default :
                break;
        }

        // The target plane must exist both in game data and in the player's inventory; otherwise
        // the method returns and the label is left unchanged.
        QDataPlaneAbility MainData = QGameDataMgr.Get.FindPlaneAbilityData(ship.Detail.StepUpPlane[Index]);
        MainShipInfo CurrentShip = Info.Inventory.FindMainShipByDataId(ship.Detail.StepUpPlane[Index]);
        
        if (MainData == null || CurrentShip == null)
            return;

        // The gain is the target's total minus the current total, each summing body, ability, bomb
        // and weapon ATK. For example, a target of 120+10+5+15 = 150 against a current 100+10+5+15
        // = 130 shows 20.
        AtkNum = CurrentShip.Detail.ATK + CurrentShip.Ability.Detail.ATK + CurrentShip.Bomb.Detail.ATK + CurrentShip.Weapon.Detail.ATK;
        AtkNum = AtkNum - ship.Detail.ATK - ship.Ability.Detail.ATK - ship.Bomb.Detail.ATK - ship.Weapon.Detail.ATK;

        QDataUIText TextData = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
        if (TextData != null)
        {
            string Msg = string.Format(TextData.Context, AtkNum);
            LabelTotalATKUp.text = Msg.ToString();
            LabelTotalATKUp.enabled = true;
        }
    }

    //副机升级
    public void SetSubATKup(SubShipInfo ship)
    {
        PlayerInfo Info = Global.PlayerInfo;
        if (Info == null)
            return;

        // The step-up sub's base ATK plus its upgrade base ATK, minus the current sub's base and
        // upgrade ATK, gives the gain. For example, 80+40 against 60+30 shows 30.
        QDataSubAbility SubAbil = QGameDataMgr.Get.FindSubAbilityData(ship.Detail.StepUpSub);
        if (SubAbil == null)
            return;

        QDataUpGradeSub UpGrade = QGameDataMgr.Get.FindUpgradeSubData(SubAbil.UpgradeBase);
        if (UpGrade == null)
            return;

        int AllATK = 0;
        AllATK = SubAbil.ATK + UpGrade.ATK;

        AllATK = AllATK - ship.Detail.ATK - ship.UpgradeData.ATK;

        QDataUIText TextData = QGameDataMgr.Get.FindUIText(eUIText.MSG_TotalATKUp);
        if (TextData != null)
        {
            string Msg = string.Format(TextData.Context, AllATK);
            LabelTotalATKUp.text = Msg.ToString();
            LabelTotalATKUp.enabled = true;
        }
    }
}
