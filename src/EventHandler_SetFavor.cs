/*
 * Sets a favor button's caption from a two-value state. Assigning _BtnState stores the state and,
 * if a UIButton sits on the same object and Label is set, fetches the caption through findUIText.
 * Start moves the field from its eClear default to eSet, so the caption is written when the
 * component starts.
 */
using UnityEngine;

public class EventHandler_SetFavor : MonoBehaviour
{
    public enum eState
    {
        eSet,       // 设置关注
        eClear,     // 取消关注
        /// <summary>
        /// findUIText has no case for eState_None, so assigning this value writes an empty caption.
        /// </summary>
        eState_None,    // the state FavorPanel's click handler acts on; Start puts the button in eSet
    }

    public UILabel Label;

    private eState BtnState = eState.eClear;
    public eState _BtnState
    {
        get { return BtnState; }
        set
        {
            // Because of this early return, assigning the current state again never refreshes the
            // caption.
            if (BtnState == value)
                return;

            BtnState = value;
            UIButton mButton = this.gameObject.GetComponent<UIButton>();
            if (null != mButton && null != Label)
            {
                Label.text = findUIText(BtnState);
            }
        }
    }

    void Start()
    {
        _BtnState = eState.eSet;
    }

    void Update()
    {

    }

    private string findUIText(eState state)
    {
        QDataUIText mData = null;
        switch (state)
        {
            case eState.eSet:
                mData = QGameDataMgr.Get.FindUIText(eUIText.MSG_BtnSetting);
                break;
            case eState.eClear:
                mData = QGameDataMgr.Get.FindUIText(eUIText.MSG_BtnClear);
                break;
        }

        if (null != mData)
            return mData.Context;

        return string.Empty;
    }
}
