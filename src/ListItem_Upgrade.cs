/*
 * Drives one row of an upgrade list, one row for each upgradeable part. Each property setter
 * stores its value and pushes it straight into the matching NGUI label, sprite or button. The
 * `_Level` setter reads `_MaxLevel`, so the owner must assign `_MaxLevel` before `_Level`. A click
 * runs `UpgradeClick`, which checks the part, the level cap and the player's Core balance before
 * sending a sub or main upgrade request. When Core is short, a message box offers to open the Core
 * purchase menu through `recvMoveCorePanel` and `OpenBuyPanel`.
 */
using UnityEngine;
using LitJson;

public class ListItem_Upgrade : MonoBehaviour
{
    /// <summary>
    /// The ordinals matter: `UpgradeClick` casts a main part to int for `upgrade_type`, giving
    /// weapon 0, ability 1 and bomb 2. `eMax` marks a row with no part assigned.
    /// </summary>
    public enum UI_UPGRADE_PARTS
    {        
        eMain_Weapon = 0,
        eMain_Ability,
        eMain_Bomb,
        eSub_Weapon,
        eMax,
    }

    ////////////////////////////////////////

    // Label
    public UILabel Label_Name;
    public UILabel Label_ATKUp;
    public UILabel Label_Core;
    public UILabel Label_Level;    

    // Sprite
    public UISprite Sprite_Icon;

    // Transform
    public Transform UpgradeButtonTM;
    
    // Object
    public GameObject Panel_Level;

    ////////////////////////////////////////
    
    private int Core = 0;
    private int Level = 0;
    /// <summary>
    /// Starting at `eMax` makes `UpgradeClick` ignore clicks until the panel assigns a real part.
    /// </summary>
    private UI_UPGRADE_PARTS UpgradeParts = UI_UPGRADE_PARTS.eMax;

    // value
    private string Name = string.Empty;
    private string ATKUp = string.Empty;
    private string TextureName = string.Empty;    
    
    // slider
    public UISlider ProgressBar;

    ////////////////////////////////////////

    public UI_UPGRADE_PARTS _UpgradeParts
    {
        get { return this.UpgradeParts; }
        set 
        {
            if (this.UpgradeParts == value) return;

            this.UpgradeParts = value;
        }
    }

    public int _Index
    {
        get;
        set;
    }

    public int _ItemID
    {
        get;
        set;
    }

    /// <summary>
    /// Cost of the next upgrade in Core, shown with comma grouping; `CheckCore` compares the
    /// player's Core against it.
    /// </summary>
    public int _Core
    { 
        get { return this.Core; }
        set
        {
            this.Core = value;

            if (this.Label_Core != null)
                this.Label_Core.text = Global.UtilFunction.AddComaString(this.Core);
        }
    }

    public int _MaxLevel
    {
        get;
        set;
    }

    public int _Level
    {
        get { return this.Level; }
        set
        {
            this.Level = value;

            // The row can still be upgraded only while below the cap; with `_MaxLevel` 10, level 9
            // gives true and level 10 gives false.
            bool isUpLevel = (this.Level < this._MaxLevel);

            if (this.Label_Level != null)
                this.Label_Level.text = string.Format("Lv. {0}", this.Level.ToString());

            // Requires `UpgradeButtonTM` to be assigned, since `GetComponent` is called on it
            // without a check.
            UIButton uiButton = this.UpgradeButtonTM.GetComponent<UIButton>();
            if (null != uiButton)
            {
                uiButton.isEnabled = isUpLevel;
                UISprite sprite = uiButton.tweenTarget.GetComponent<UISprite>();

                if (null != sprite)
                {
                    if (isUpLevel)
                    {
                        sprite.spriteName = "Upgrade_qianghua";
                        sprite.MakePixelPerfect();
                    }
                    else
                    {
                        // At the cap, the button face switches to the finished sprite and is
                        // resized to its native pixel size.
                        sprite.spriteName = "Upgrade_bg_end";
                        sprite.MakePixelPerfect();
                        uiButton.UpdateColor(true, false);
                    }
                }
            }

            // The cost label and the level panel are shown only while another upgrade is possible.
            this.Label_Core.enabled = isUpLevel;

            // `SetActive` is called only when the panel's state actually differs from the wanted
            // one.
            if (this.Panel_Level.active != isUpLevel)
                NGUITools.SetActive(this.Panel_Level, isUpLevel);
        }
    }

    public string _Name
    {
        get { return this.Name; }
        set
        {
            if (this.Name == value) return;

            this.Name = value;
            if (this.Label_Name != null)
                this.Label_Name.text = this.Name;
        }
    }

    public string _ATKUp
    { 
        get { return this.ATKUp; }        
        set
        {
            if (this.ATKUp == value)
                return;

            this.ATKUp = value;

            if (this.Label_ATKUp != null)
                this.Label_ATKUp.text = this.ATKUp;
        }        
    }

    public string _TextureName
    { 
        get { return this.TextureName; }
        set
        {
            this.TextureName = value;

            if (null != this.Sprite_Icon)
                this.Sprite_Icon.spriteName = this.TextureName;
        }    
    }

    void Start()
    {
    }    

    /// <summary>
    /// Fills the bar with the ratio of the two values; part level 3 of max 10 gives 0.3.
    /// </summary>
    public void UpdateProgressBar(int current, int max)
    {
        ProgressBar.sliderValue = (float)current / (float)max;
    }

    // 升
    void UpgradeClick()
    {
        // Rows with no assigned part, rows already at the cap and players without enough Core send
        // nothing; `CheckCore` shows its own message.
        if (this.UpgradeParts == UI_UPGRADE_PARTS.eMax)
            return;

        if (this._Level == this._MaxLevel)
            return;

        if (!this.CheckCore())
            return;

        PlayerInfo playerInfo = Global.PlayerInfo;
        if (null != playerInfo)
        {
            // Sub-weapon upgrades target the level after the current sub ship's `LevelId`.
            if (this.UpgradeParts == UI_UPGRADE_PARTS.eSub_Weapon)
            {
                SkyNet.Track_UI_Click_Event("SubshipWeaponUpgrade");

                SubShipInfo subShipInfo = playerInfo.CurrentSub;
                if (null != subShipInfo)
                {
                    REQ_UPGRADE_SUB reqLevelUp = new REQ_UPGRADE_SUB();
                    reqLevelUp.userid = playerInfo.UserID;
                    reqLevelUp.accesstoken = Global.AccountInfo.AccessToken;

                    reqLevelUp.flight_idx = playerInfo.CurrentSub.Idx;
                    reqLevelUp.upgrade_id = subShipInfo.LevelId + 1;

                    // Disabling the button before sending blocks further clicks from queuing more
                    // requests for the same upgrade.
                    this.UpgradeButtonTM.GetComponent<UIButton>().isEnabled = false;

                    QUseNetworkHelper.Get.SendUpgradeSub(reqLevelUp);
                }
            }
            else
            {
                // The requested data id is the part's current `Id` plus one; a weapon with `Id`
                // 2005 asks for 2006.
                int dataId = 1;

                MainShipInfo mainShipInfo = playerInfo.CurrentMainShip;
                if (null == mainShipInfo)
                    return;

                switch (this.UpgradeParts)
                {
                    case UI_UPGRADE_PARTS.eMain_Weapon:
                        {
                            SkyNet.Track_UI_Click_Event("MainshipWeaponUpgrade");
                            dataId += mainShipInfo.Weapon.Id;
                        }
                        break;

                    case UI_UPGRADE_PARTS.eMain_Ability: 
                        {
                            SkyNet.Track_UI_Click_Event("MainshipAbilityUpgrade");
                            dataId += mainShipInfo.Ability.Id;
                        }
                        break;

                    case UI_UPGRADE_PARTS.eMain_Bomb: 
                        {
                            SkyNet.Track_UI_Click_Event("MainshipBombUpgrade");
                            dataId += mainShipInfo.Bomb.Id;
                        }
                        break;
                }

                REQ_UPGRADE_MAIN reqUpgradeMain = new REQ_UPGRADE_MAIN();
                reqUpgradeMain.userid = playerInfo.UserID;
                reqUpgradeMain.accesstoken = Global.AccountInfo.AccessToken;

                reqUpgradeMain.flight_idx = playerInfo.CurrentMainShip.Idx;
                // The enum ordinal tells the server which main part is being upgraded.
                reqUpgradeMain.upgrade_type = (int)this.UpgradeParts;
                reqUpgradeMain.upgrade_id = dataId;

                this.UpgradeButtonTM.GetComponent<UIButton>().isEnabled = false;

                QUseNetworkHelper.Get.SendUpgradeMain(reqUpgradeMain);
            }
        }
    }

    /// <summary>
    /// Returns false, and offers a purchase prompt built from message 12, when the player holds
    /// less Core than `_Core`. If there is no player, or the message or message box is missing, it
    /// still returns false without a prompt whenever Core is short.
    /// </summary>
    bool CheckCore()
    {
        PlayerInfo playerInfo = Global.PlayerInfo;

        if (null != playerInfo && playerInfo.Core < this.Core)
        {
            QDataMessage data = QGameDataMgr.Get.FindMessage(12);

            if (null != data)
            {
                GameObject go = Global.UtilFunction.GetChild_AtLobby("CommonMessageBox");
                if (null != go)
                    go.GetComponent<CommonMessageBox>().SendMsg(data.Context, CommonMessageBox.MessageType.Message_OK_NO, this.recvMoveCorePanel);
            }
            return false;
        }

        return true;
    }

    /// <summary>
    /// Only an OK answer opens the Core purchase event; NO does nothing.
    /// </summary>
    void recvMoveCorePanel(bool isOk)
    {
        if(isOk)
            this.OpenBuyPanel(CommonBottomMenu.EventType.Event_CoreBuy);
    }

    /// <summary>
    /// Finds the lobby's bottom menu by its child name and forwards the event type to its click
    /// handler.
    /// </summary>
    void OpenBuyPanel(CommonBottomMenu.EventType type)
    {
        GameObject go = Global.UtilFunction.GetChild_AtLobby("CommonBottomMenuPrefab");
        if (null != go)
        {
            CommonBottomMenu bottomMeunu = go.GetComponent<CommonBottomMenu>();
            bottomMeunu.OnClickEvent(type);
        }

    }
}
