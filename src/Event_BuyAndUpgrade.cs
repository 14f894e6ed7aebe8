/*
 * Drives the look of a hangar buy or upgrade button from a BuyAndUpgrade value. Setting
 * _ButtonType activates the object and repaints it through BackgroundChange. OnEnable repaints
 * too, so the current state shows whenever the button appears.
 */
using UnityEngine;

public class Event_BuyAndUpgrade : MonoBehaviour
{

	public enum BuyAndUpgrade
	{
        eNone,
        Type_Buy,			//구매
        Type_BuyDisable,    //구매-不可执行
        Type_Upgrade,       //원기옥화suo放大
        Type_UpgradeDisable,//원기옥化suo放大-不可执行
        Type_ClassUpgrade,   //변신
        Type_ClassUpgradeDisable, //변신-不可执行
        Type_ShengJi,//生级,
        Type_Disable = Type_UpgradeDisable, // the name HangarUIManager uses for an upgrade button at max level
	}

	/// <summary>
	/// Starts as eNone, which paints the disabled no-equipment look until a type is assigned.
	/// </summary>
	private BuyAndUpgrade ButtonType = BuyAndUpgrade.eNone;
    public UILabel nameLabel =null;
    public AlphaTween BtnTweener = null;
	
	/// <summary>
	/// Assigning a type activates an inactive button first, then applies the sprite and enabled
	/// state at once.
	/// </summary>
	public BuyAndUpgrade _ButtonType
	{
		get { return ButtonType; }
		set { 
            ButtonType = value;
            if (this.gameObject.active == false) NGUITools.SetActive(this.gameObject, true);
            BackgroundChange();
		}
	}

        private void Start()
        {
	
        }
	
	void Update()
	{
	
	}

    /// <summary>
    /// Repaints the button from ButtonType. It sets the enabled flag, resets the label and tween,
    /// picks a sprite per type, and for the unavailable types writes a UI text into nameLabel. It
    /// returns early when the UIButton has no tweenTarget.
    /// </summary>
    void BackgroundChange()
    {
        UIButton uibtn = this.gameObject.GetComponent<UIButton>();
        GameObject tweenTarget = uibtn.tweenTarget;
        if (null == tweenTarget)
            return;

        // The three Disable types turn the button off; every other value enables it here, though
        // some cases below switch it off again.
        bool IsEnable = ButtonType == BuyAndUpgrade.Type_BuyDisable || ButtonType == BuyAndUpgrade.Type_UpgradeDisable || ButtonType == BuyAndUpgrade.Type_ClassUpgradeDisable ? false : true;
        uibtn.isEnabled = IsEnable;

        string spriteName = string.Empty;
        string highlightColorStr = string.Empty;

        // The label and alpha tween are reset on each repaint, so a previous state's text and
        // animation do not carry over.
        nameLabel.enabled = false;
        BtnTweener.SetPlay(false);

        switch (ButtonType)
        {
            case BuyAndUpgrade.eNone:
                spriteName = "yishizuiqiang";
                uibtn.isEnabled = false;
                uibtn.UpdateColor(true,false);//黑
                QDataUIText UI_Result_Yq_1 = QGameDataMgr.Get.FindUIText(eUIText.MSG_BtnNoEquip );
                if (null != UI_Result_Yq_1)
                {
                    nameLabel.text = UI_Result_Yq_1.Context;
                }
                break;
            case BuyAndUpgrade.Type_Buy:
            case BuyAndUpgrade.Type_BuyDisable:
                // Buy, upgrade and ShengJi sprites are set only for the MAINPLANE or SUBPLANE
                // view; any other view type leaves spriteName empty.
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
                {
                    spriteName = "jiku_lijigoumai";
                }
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
                {
                    spriteName = "jiku_lijigoumai";
                }
                break;
            case BuyAndUpgrade.Type_Upgrade:
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
                {
                    spriteName = "lijishengji";
                }
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
                {
                    spriteName = "lijishengji";
                }
                break;
            case BuyAndUpgrade.Type_ShengJi:
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.MAINPLANE)
                {
                    spriteName = "lijijinjie";
                }
                if (HangarUIManager.Get._ViewType == HangarUIManager.UI_PLANETYPE.SUBPLANE)
                {
                    
                    spriteName = "lijijinjie";
                }
                break;
            case BuyAndUpgrade.Type_UpgradeDisable:
                spriteName = "yishizuiqiang";
                uibtn.isEnabled = false;
                uibtn.UpdateColor( true,false);//黑
                QDataUIText UI_Result_2 = QGameDataMgr.Get.FindUIText(eUIText.MSG_Strongest);
                if (null != UI_Result_2)
                {
                    nameLabel.text = UI_Result_2.Context;
                }
                break;
            case BuyAndUpgrade.Type_ClassUpgrade:
                spriteName = "yishizuiqiang";
                break;
            case BuyAndUpgrade.Type_ClassUpgradeDisable:
                spriteName = "yishizuiqiang";
                uibtn.isEnabled = false;
                uibtn.UpdateColor( true,false);//黑
                QDataUIText UI_Result_3 = QGameDataMgr.Get.FindUIText(eUIText.MSG_Strongest);
                if (null != UI_Result_3)
                {
                    nameLabel.text = UI_Result_3.Context;
                }
                break;
        }
        // MakePixelPerfect resizes the sprite to the newly chosen image.
        tweenTarget.GetComponent<UISprite>().spriteName = spriteName;
        tweenTarget.GetComponent<UISprite>().MakePixelPerfect();
    }

    void OnEnable()
    {
        BackgroundChange();
    }
}
