/*
 * Switches a single panel between level, price and script displays, enabling the matching labels
 * and disabling the rest for each state. Start fills the price caption from the UI text table.
 * SetPanelState always activates the panel first, so eNone ends up hidden and every other state
 * leaves it shown.
 */
using UnityEngine;

public class MainPriceAndLevelPanel : MonoBehaviour {

    public UILabel Label_Level;
    public UILabel Label_Price;
    public UILabel Label_PriceName;
    public UILabel Label_Script;

    public GameObject Sprite_Core;
    public GameObject Sprite_ExclamationMark;

    public enum ePanelState
    {
        eNone,
        eLevel,
        ePrice,
        eScript,
    }

    public ePanelState PanelState = ePanelState.eNone;

	// Use this for initialization
	void Start () {
        // The caption is read once at start, so later changes to the UI text table do not reach
        // this label.
        QDataUIText partsUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_PriceBuyText);            
        Label_PriceName.text = partsUIText.Context;
	}
	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// The object is toggled only when it differs from the request, and the resulting active state
    /// is returned.
    /// </summary>
    public bool SetActive(bool isVisible)
    {
        if (this.gameObject.active != isVisible)
        {
            NGUITools.SetActive(this.gameObject, isVisible);
        }

        return this.gameObject.active;
    }

    public void SetPanelState(ePanelState state, string strText = "", BUY_TYPE buyType = BUY_TYPE.None)
    {
        SetActive(true);

        switch (state)
        {
            case ePanelState.eNone:
                {
                    SetActive(false);
                    break;
                }
            // Script mode is the only state that shows the exclamation mark; the level and price
            // states both hide it.
            case ePanelState.eScript:
                {                                        
                    Label_Price.enabled = false;
                    Label_PriceName.enabled = false;
                    Label_Level.enabled = false;
                    Label_Script.enabled = true;
                    Label_Script.text = strText;

                    SetCoreActive(false);
                    SetExclamationMark(true);
                    break;
                }
            case ePanelState.eLevel:
                {
                    Label_Price.enabled = false;
                    Label_PriceName.enabled = false;
                    Label_Script.enabled = false;
                    Label_Level.enabled = true;
                    Label_Level.text = strText;

                    SetCoreActive(false);
                    SetExclamationMark(false);
                    break;
                }
            case ePanelState.ePrice:
                {
                    // Buy types other than Core and Crystal keep the icon from an earlier call,
                    // although the core sprite is still shown.
                    if (buyType == BUY_TYPE.Core)
                    {
                        Sprite_Core.GetComponent<UISprite>().spriteName = "COM_ICO_GOLD";
                    }
                    else if (buyType == BUY_TYPE.Crystal)
                    {
                        Sprite_Core.GetComponent<UISprite>().spriteName = "COM_ICO_SOOJUNG";
                    }
                    
                    Label_Price.enabled = true;
                    Label_PriceName.enabled = true;
                    Label_Level.enabled = false;
                    Label_Script.enabled = false;
                    Label_Price.text = strText;

                    SetCoreActive(true);
                    SetExclamationMark(false);
                    break;
                }
        }
    }

    /// <summary>
    /// Both helpers toggle their object only when its active state differs from the request.
    /// </summary>
    void SetCoreActive(bool isVisible)
    {
        if (Sprite_Core.active != isVisible)
        {
            NGUITools.SetActive(Sprite_Core, isVisible);
        }
    }

    void SetExclamationMark(bool isVisible)
    {
        if (Sprite_ExclamationMark.active != isVisible)
        {
            NGUITools.SetActive(Sprite_ExclamationMark, isVisible);
        }
    }
}
