/*
 * Links a checkbox to the favor panel. Each checkbox change shows or hides FavorPanel, but only
 * while the hangar shows the main-plane view. On any other view the box is forced back to
 * unchecked and the panel is left alone.
 */
using UnityEngine;

public class Event_PlaneFavor : MonoBehaviour
{
    //关注界面
    public GameObject FavorPanel;
    private UICheckbox checkBox;

	void Start ()
    {
        checkBox = this.gameObject.GetComponent<UICheckbox>();
        if (null == checkBox)
        {
            Debug.LogError("check box null");
        }
    }
	
	void Update ()
    {
	
	}

    // CheckBox改变
    void OnActivate(bool isOk)
    {
        //只有主机型才能进入该界面
        if (HangarUIManager.Get._ViewType != HangarUIManager.UI_PLANETYPE.MAINPLANE)
        {
            checkBox.isChecked = false;
            return;
        }

        //设置关注界面显示
        if (null != FavorPanel)
        {
            // This needs the FavorPanel object to carry a FavorPanel component, whose _IsVisible
            // follows the checkbox state.
            FavorPanel.GetComponent<FavorPanel>()._IsVisible = isOk;
        }
    }
}
