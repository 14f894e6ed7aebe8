/*
 * A single entry of the class-upgrade panel. It shows a target plane's name, skill text, price and
 * rendered model, and chooses between offering the core purchase button and showing an explanatory
 * label. ClassUpgradePanel fills its properties after AddItem calls init; Start then calls init
 * again, and UpdateButton checks _Id against the player's inventory to pick the view. Pressing the
 * core button asks for confirmation through CommonMessageBox, and on OK a main or sub change
 * request built from _Index and _Id is sent.
 */
using UnityEngine;

public class ListItem_PlaneClassUpgrade : MonoBehaviour
{

    public enum UIPANEL_TYPE
    {
        none,
        one,
        two,
    }

    public HangarUIManager.UI_PLANETYPE _PlaneType { get; set; }
	
    /// <summary>
    /// _Index receives the current ship's Idx and _Id the target plane's data id. RecvMsgBox_Core
    /// sends them as flight_idx and change_id.
    /// </summary>
    public int _Index { get; set; }
    public int _Id { get; set; }

    public UILabel Label_PlaneName;
    public UILabel Label_Core;

    public UILabel Label_SkillScript;

    public UISlicedSprite SlicedSprite_Bg;

    public GameObject ClassUpgradeButton_Core;
    public GameObject Sprite_HaveMark;
    public GameObject Sprite_RenderTexture;

    CommonMessageBox MessageBox;

    /// <summary>
    /// Scale snapshots taken in init. NewScale widens the background along x only.
    /// </summary>
    Vector3 OldScale;
    Vector3 NewScale;
    Vector3 OldPosition;
    Vector3 NewPosition;

    UIPANEL_TYPE PanelType;
    public UIPANEL_TYPE _PanelType
    {
        get
        {
            return PanelType;
        }

        set
        {
            PanelType = value;
            switch(PanelType)
            {
                case UIPANEL_TYPE.one:
                    {
                    }
                    break;
                case UIPANEL_TYPE.two:
                    {
                    }
                    break;
            }
        }
    }

    public GameObject Panel_Core;
    public GameObject Panel_Label;

    string PlaneName = null;
    public string _PlaneName
    {
        get
        {
            return PlaneName;
        }
        set
        {
            PlaneName = value;
            if (Label_PlaneName != null)
            {
                Label_PlaneName.text = PlaneName;
            }
        }
    }

    int Core = 0;
    public int _Core
    {
        get
        {
            return Core;
        }
        // Keeps the price field and its label in step. The same value, passed through
        // AddComaString, appears in the confirmation message.
        set
        {
            Core = value;
            if (Label_Core != null)
            {
                Label_Core.text = Global.UtilFunction.AddComaString(Core);
            }
        }
    }

    string PlaneClass = null;
    public string _PlaneClass
    {
        get 
        {
            return PlaneClass;
        }
        set
        {
            PlaneClass = value;
        }
    }
    
    string SkillScript = null;
    public string _SkillScript
    {
        get
        {
            return SkillScript;
        }
        set
        {
            SkillScript = value;
            if (Label_SkillScript != null)
            {
                Label_SkillScript.text = SkillScript;
            }
        }
    }

    string TextureName = null;
    public string _TextureName
    {
        get
        {
            return TextureName;
        }
        set
        {
            TextureName = value;
        }
    }

    /// <summary>
    /// Changes the sprite on the button's tweenTarget, not on the button object itself.
    /// </summary>
    public string _ButtonTextureName_Core
    {
        get
        {
            return ButtonTextureName_Core;
        }
        set
        {
            ButtonTextureName_Core = value;

            if (null != ClassUpgradeButton_Core)
            {
                ClassUpgradeButton_Core.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().spriteName = value;
            }
        }
    }

    string ButtonTextureName_Core = null;
    
    private bool CoreButtonEnable = true;
    /// <summary>
    /// The backing field starts true and an unchanged value returns early. Assigning true to a
    /// fresh item therefore never touches the UIButton; only a real change reaches isEnabled.
    /// </summary>
    public bool _CoreButtonEnable
    {
        get
        {
            return CoreButtonEnable;
        }
        set
        {
            if (CoreButtonEnable == value)
            {
                return;
            }   

            CoreButtonEnable = value;
            ClassUpgradeButton_Core.gameObject.GetComponent<UIButton>().isEnabled = value;
        }
    }

    public enum UPGRADE_PANEL_STATE
    {
        eNone,
        eIsLock,
        eTake
    }

    UPGRADE_PANEL_STATE UpgradeState = UPGRADE_PANEL_STATE.eNone;
    /// <summary>
    /// Any assignment hides Sprite_HaveMark, whatever the new state is.
    /// </summary>
    public UPGRADE_PANEL_STATE _UpgradeState
    {
        get
        {
            return UpgradeState;
        }
        set
        {
            UpgradeState = value;
            NGUITools.SetActive(Sprite_HaveMark, false);
        }
    }

	// Use this for initialization
	void Start () 
    {
	    init();
	}

    /// <summary>
    /// Looks up the shared CommonMessageBox under the object tagged CommonPanel, caches the
    /// background scale and refreshes the button. With a scale of (2, 1, 1), NewScale becomes (3.4,
    /// 1, 1). It runs from AddItem and again from Start, so both lookups and UpdateButton run
    /// twice.
    /// </summary>
    public void init()
    {
        GameObject commonPanel = GameObject.FindWithTag("CommonPanel");
        if (null != commonPanel)
        {
            Transform MessageBoxTr = commonPanel.transform.FindChild("CommonMessageBox");
            MessageBox = MessageBoxTr.GetComponent<CommonMessageBox>();
        }

        OldScale = SlicedSprite_Bg.transform.localScale;
        NewScale = new Vector3(OldScale.x * 1.7f, OldScale.y, OldScale.z);

        UpdateButton();
    }

    /// <summary>
    /// Chooses the view from the player's inventory. For a main plane, the target must exist in
    /// game data and in the inventory, and the panel is given !IsLocked; if the inventory lacks the
    /// target, nothing changes. For a sub plane, ownership of the target alone is passed.
    /// </summary>
    public void UpdateButton()
    {
        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        switch (_PlaneType)
        {
            case HangarUIManager.UI_PLANETYPE.MAINPLANE:
                {
                    MainShipInfo mainShipInfo = PInfo.Inventory.FindMainShipByDataId(_Id);
                    QDataPlaneAbility findData = QGameDataMgr.Get.FindPlaneAbilityData(_Id);
                    if (findData != null)
                    {
                        if (mainShipInfo != null)
                        {
                            UpdatePanel(!mainShipInfo.IsLocked);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("not find PlaneData");
                    }
                }
                break;
            case HangarUIManager.UI_PLANETYPE.SUBPLANE:
                {
                    SubShipInfo subShipInfo = PInfo.Inventory.FindSubShipByDataId(_Id);

                    QDataSubAbility findData = QGameDataMgr.Get.FindSubAbilityData(_Id);
                    if (findData != null)
                    {
                        UpdatePanel((null != subShipInfo));
                    }
                    else
                    {
                        Debug.LogWarning("not find PlaneData");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// True shows the label panel with MSG_UiToolTip2. False shows the core price panel and enables
    /// its button when the current ship of this item's type is at max level; otherwise it shows the
    /// label panel with MSG_UiToolTip1. For example, an owned but locked main target gives false,
    /// so a max-level current ship shows the price.
    /// </summary>
    void UpdatePanel(bool isFindShip)
    {
        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        if (isFindShip)
        {
            NGUITools.SetActive(Panel_Core, false);
            NGUITools.SetActive(Panel_Label, true);

            QDataUIText fuc_Text = QGameDataMgr.Get.FindUIText(eUIText.MSG_UiToolTip2);
            if (fuc_Text != null)
            {
                GameObject Label = Panel_Label.gameObject.transform.FindChild("Label").gameObject;
                if (null != Label)
                {
                    Label.GetComponent<UILabel>().text = fuc_Text.Context;
                }
            }
        }
        else
        {
            bool isMax = false;
            switch (_PlaneType)
            {
                case HangarUIManager.UI_PLANETYPE.MAINPLANE:
                    isMax = PInfo.CurrentMainShip.IsMaxLevel;
                    break;
                case HangarUIManager.UI_PLANETYPE.SUBPLANE:
                    isMax = PInfo.CurrentSub.IsMaxLevel;
                    break;
            }

            if (isMax)
            {
                NGUITools.SetActive(Panel_Core, true);
                NGUITools.SetActive(Panel_Label, false);
                _CoreButtonEnable = true;
            }
            else
            {
                NGUITools.SetActive(Panel_Core, false);
                NGUITools.SetActive(Panel_Label, true);

                QDataUIText fuc_Text = QGameDataMgr.Get.FindUIText(eUIText.MSG_UiToolTip1);
                if (fuc_Text != null)
                {
                    GameObject Label = Panel_Label.gameObject.transform.FindChild("Label").gameObject;
                    if (null != Label)
                    {
                        Label.GetComponent<UILabel>().text = fuc_Text.Context;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Points the QRenderToTexture on the render sprite at the given camera and refreshes its
    /// texture. With no sprite assigned, the call does nothing.
    /// </summary>
    public void SetRenderToTextureCamera(Camera camera)
    {
        if (null != Sprite_RenderTexture)
        {
            Sprite_RenderTexture.GetComponent<QRenderToTexture>().m_camera = camera;
            Sprite_RenderTexture.GetComponent<QRenderToTexture>().SetMainTexture();
        }
    }

    /// <summary>
    /// Formats message 79 with the price and opens an OK/NO box. Nothing happens if that message
    /// isn't found.
    /// </summary>
    public void OnClassUpgrade_Core(GameObject button)
    {
        QDataMessage findMsg = null;

        findMsg = QGameDataMgr.Get.FindMessage(79);
        if (findMsg != null)
        {
            MessageBox.SendMsg(string.Format(findMsg.Context, Global.UtilFunction.AddComaString(Core)), CommonMessageBox.MessageType.Message_OK_NO, this.RecvMsgBox_Core);
        }
    }

    /// <summary>
    /// Acts only on OK. It builds a change request from the account token, the user id, _Index and
    /// _Id, and sends it as a main or sub change according to _PlaneType.
    /// </summary>
    void RecvMsgBox_Core(bool isOk)
    {
        if (!isOk)
        {
            return;
        }

        PlayerInfo PInfo = Global.PlayerInfo;
        if (PInfo == null)
        {
            return;
        }

        switch (_PlaneType)
        {
            case HangarUIManager.UI_PLANETYPE.MAINPLANE:
                {
                    REQ_CHANGE_MAIN tmpAirPlane = new REQ_CHANGE_MAIN();
                    tmpAirPlane.accesstoken = Global.AccountInfo.AccessToken;
                    tmpAirPlane.userid = PInfo.UserID;
                    tmpAirPlane.flight_idx = _Index;
                    tmpAirPlane.change_id = _Id;

                    QUseNetworkHelper.Get.SendChangeMain(tmpAirPlane);
                }
		        break;
            case HangarUIManager.UI_PLANETYPE.SUBPLANE:
                {
                    REQ_CHANGE_SUB tmpSubShip = new REQ_CHANGE_SUB();
                    tmpSubShip.accesstoken = Global.AccountInfo.AccessToken;
                    tmpSubShip.userid = PInfo.UserID;
                    tmpSubShip.flight_idx = _Index;
                    tmpSubShip.change_id = _Id;

                    QUseNetworkHelper.Get.SendChangeSub(tmpSubShip);
                }
                break;
        }
    }

    /// <summary>
    /// On OK, opens the core purchase menu through the lobby's CommonBottomMenu.
    /// </summary>
    void RecvGoCorePanel(bool isOk)
    {
        if (isOk)
        {
            OpenBuyPanel(CommonBottomMenu.EventType.Event_CoreBuy);
        }
    }

    /// <summary>
    /// Does nothing when the lobby has no CommonBottomMenuPrefab child.
    /// </summary>
    void OpenBuyPanel(CommonBottomMenu.EventType type)
    {
        GameObject CommonBottomMenuObj = Global.UtilFunction.GetChild_AtLobby("CommonBottomMenuPrefab");
        if (null != CommonBottomMenuObj)
        {
            CommonBottomMenuObj.GetComponent<CommonBottomMenu>().OnClickEvent(type);
        }
    }
}
