/*
 * Shows or hides a sale marker on a hangar plane tab. Start checks the configured type and asks
 * the player's inventory whether any matching sale category is enabled. The answer goes through
 * _IsVisible, which toggles EventMark. OnEnable re-applies the stored flag without asking the
 * inventory again, so a re-enabled tab keeps the marker state it last computed.
 */
using UnityEngine;

public class Event_PlaneChange : MonoBehaviour {
    
    public HangarUIManager.UI_PLANETYPE type;

    //Mark图片
    public GameObject EventMark;

    //是否显示
    private bool IsVisible = true;
    /// <summary>
    /// The setter calls EventMarkSetActive even when the value is unchanged, so assigning the
    /// current value also works as a refresh.
    /// </summary>
    public bool _IsVisible
    {
        get { return IsVisible; }
        set
        {
            IsVisible = value;
            EventMarkSetActive(IsVisible);
        }
    }

    void Start()
    {
        InitEvent();
    }

    void Update()
    {
    }

    void OnActivate()
    {
    }

    void InitEvent()
    {
        switch (type)
        {
            case HangarUIManager.UI_PLANETYPE.MAINPLANE :
                _IsVisible = IsMainSale();
                break;
            case HangarUIManager.UI_PLANETYPE.SUBPLANE :
				_IsVisible = IsSubSale();
                break;
            // For any other type the flag keeps its initial true, so the marker stays visible.
            default :
                break;
        }
    }

    //判断是否有主机的打折信息
    bool IsMainSale()
    {
        Inventory Invent = Global.PlayerInfo.Inventory;
        if (Invent == null)
            return false;

        bool IsSale = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainBuy);
        bool IsSale1 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainUp1);
        bool IsSale2 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainUp2);
		bool IsSale3 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainWeapon);
        bool IsSale4 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainAbility);
        bool IsSale5 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.MainBomb);

        // On a main-plane tab the marker shows if any one of the six main sale categories is
        // enabled.
        if (IsSale || IsSale1 || IsSale2 || IsSale3 || IsSale4 || IsSale5)
			return true;
		else
			return false;
    }

	//判断是否有副机的打折信息
	bool IsSubSale()
	{
		Inventory Invent = Global.PlayerInfo.Inventory;
		if (Invent == null)
			return false;
		
		bool IsSale3 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.SubAbility);
		bool IsSale = Invent.IsEnableSale(Inventory.SALE_CATEGORY.SubBuy);
		bool IsSale1 = Invent.IsEnableSale(Inventory.SALE_CATEGORY.SubUp);

		// On a sub tab only these three sub categories are checked.
		if (IsSale || IsSale1 || IsSale3)
			return true;
		else
			return false;
	}

    //设置Mark是否显示
    void EventMarkSetActive(bool isVisible)
    {
        // Checking the marker's current active state first skips NGUITools.SetActive when nothing
        // would change.
        if (EventMark != null && EventMark.active != isVisible)
        {
            NGUITools.SetActive(EventMark, isVisible);
        }
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so on first activation this applies the initial true
        // before InitEvent replaces it with the sale result.
        _IsVisible = IsVisible;
    }
}
