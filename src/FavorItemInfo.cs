/*
 * A card for one plane in a selectable list. Property setters push values straight into NGUI
 * widgets: texture names into sprites, lock state into a tint and lock icon, the favor slot into a
 * bookmark icon and label, and sale state into a sale icon. Assigning _BaseGroup looks up the
 * plane's upgrade step to choose a background, and that step re-applies the lock look. Set(bool)
 * makes cards under one parent act as radio buttons, scaling the chosen card up and the others
 * down.
 */
using UnityEngine;

public class FavorItemInfo : MonoBehaviour
{
    //单选
    private GameObject radioButtonRoot;

    //对应ID物品图片
    public UISprite ItemTextureSprite;
    //对应ID背景图片
    public UISprite BackgroundTextureSprite;
    //锁定标志
    public GameObject LockSprite;
    //关注标志
    public GameObject FavorSprite;

    //Sale标志
    public GameObject SaleSprite;

    //关注数量
    public UILabel FavorLabel;

    //物品的ID
    public int _Index { get; set; }

    //物品ID
    public int _ItemID { get; set; }

    //列表种类数量
    public int _ItemListCount { get; set; }

    //物品图片
    private string ItemTextureName;
    public string _ItemTextureName
    {
        set
        {
            // When the name is unchanged, the setter skips reassigning the sprite and
            // MakePixelPerfect.
            if (ItemTextureName == value)
                return;

            ItemTextureName = value;
            if (ItemTextureSprite != null)
            {
                ItemTextureSprite.spriteName = ItemTextureName;
                ItemTextureSprite.MakePixelPerfect();
            }
        }
        get { return ItemTextureName; }
    }
    
    //背景图片
    private string BackgroundTextureName;
    public string _BackgroundTextureName
    {
        set
        {
            if (BackgroundTextureName == value)
                return;

            BackgroundTextureName = value;
            if (BackgroundTextureSprite != null)
            {
                BackgroundTextureSprite.spriteName = BackgroundTextureName;
            }

            // Running the lock setter again after a background change keeps the locked tint and
            // lock icon applied.
            if (IsLock)
            {
                _IsLock = true;
            }
        }
        get { return BackgroundTextureName; }
    }
    
    //锁定状态
    private bool IsLock = true;
    /// <summary>
    /// A locked card tints its item sprite to (151,171,215), and an unlocked one is white. The
    /// setter writes ItemTextureSprite without a null check.
    /// </summary>
    public virtual bool _IsLock
    {
        set
        {
            IsLock = value;
            
            //物品颜色
            if (IsLock)
            {
                ItemTextureSprite.color = new Color32(151, 171, 215, 255);
            }
            else
            {
                ItemTextureSprite.color = Color.white;
            }
            
            //锁图片
            if (null != LockSprite && LockSprite.active != IsLock)
            {
                NGUITools.SetActive(LockSprite, IsLock);
            }
        }
        get { return IsLock; }
    }
    
    //关注数量
    private int FavorCount;
    /// <summary>
    /// -1 means not favored. Slots 0 to 2 pick BOOKMARK_1 to BOOKMARK_3, and the label shows the
    /// slot number as stored, so 1 gives BOOKMARK_2 and "1". Any other non-negative value keeps the
    /// earlier sprite.
    /// </summary>
    public int _FavorCount
    {
        set
        {
            FavorCount = value;

            if (null != FavorSprite && FavorSprite.active != _IsFavor)
            {
                NGUITools.SetActive(FavorSprite, _IsFavor);
            }

            //关注激活
            if (_IsFavor)
            {
                UISprite Spt = FavorSprite.GetComponent<UISprite>();

                switch(FavorCount)
                {
                    case 0 : 
                        Spt.spriteName = "FIT_ICO_PLANE_BOOKMARK_1";
                        break;
                    case 1 : 
                        Spt.spriteName = "FIT_ICO_PLANE_BOOKMARK_2";
                        break;
                    case 2 : 
                        Spt.spriteName = "FIT_ICO_PLANE_BOOKMARK_3";
                        break;
                };

                if (null != FavorLabel)
                {
                    FavorLabel.text = FavorCount.ToString();
                }
            }
        }
        get { return FavorCount; }
    }

    public bool _IsFavor
    {
        get { return (_FavorCount == -1) ? false : true; }
    }

    //是否有攻击力
    private int ATK;
    /// <summary>
    /// The label shows the value after a fixed "战斗力 " prefix.
    /// </summary>
    public int _ATK
    {
        set 
        {
            //机子的类型
            ATK = value;
            if (LabelATK != null) {
                LabelATK.text = "战斗力 " + ATK.ToString();
            }
        }
        get { return ATK; }
    }

    public UILabel LabelATK;	

    //组ID
    private int BaseGroup;
    public int _BaseGroup
    {
        set 
        {
            // Assigning the same group does no lookup. If no plane data is found, the background
            // keeps its earlier name.
            if (BaseGroup == value)
                return;
            
            BaseGroup = value;
            QDataPlaneAbility mDataPlaneAbility = QGameDataMgr.Get.FindPlaneAbilityData(BaseGroup);
            if (mDataPlaneAbility != null)
            {
                string Str = GetResourceNameByPlaneStep((CLASS_UPGRADE_STEP)mDataPlaneAbility.Step);
                _BackgroundTextureName = Str;
            }
        }
        get { return BaseGroup; }
    }

    //标识是否正被选中
    private bool IsSelect = true;
    /// <summary>
    /// The setter ignores its value, so selection changes only through Set. It starts true, so a
    /// first Set(true) does nothing.
    /// </summary>
    public bool _IsSelect
    {
        get { return IsSelect; }
        set
        {
        }
    }

    //物体类型
    public HangarUIManager.UI_PLANETYPE _PlaneType { get; set; }

    //名字
    public string _NameTextureName { get; set; }

    //是否在售
    private bool IsSale = true;

    /// <summary>
    /// Since the flag starts true, the sale icon is first touched only when the value becomes
    /// false.
    /// </summary>
    public bool _IsSale
    {
        get
        {
            return IsSale;
        }

        set
        {
            if (IsSale == value)
                return;

            IsSale = value;

            //Sale激活
            if (null != SaleSprite && SaleSprite.active != value)
            {
                NGUITools.SetActive(SaleSprite, value);
            }
        }
    }

	void Start()
    {
	
	}

    void Set(bool state)
    {
        // The parent is cached on first use, and its direct children form the radio group.
        if (null == radioButtonRoot)
        {
            radioButtonRoot = this.gameObject.transform.parent.gameObject;
        }

        if (_IsSelect != state)
        {
            if (radioButtonRoot != null && state)
            {
                // Passing true includes inactive and nested cards. The parent check then limits
                // deselection to direct children, and only when this card is being selected.
                FavorItemInfo[] bts = radioButtonRoot.GetComponentsInChildren<FavorItemInfo>(true);

                for (int i = 0, imax = bts.Length; i < imax; ++i)
                {
                    FavorItemInfo rb = bts[i];

                    if (rb != this && rb.transform.parent == radioButtonRoot.transform)
                    {
                        rb.Set(false);
                    }
                }
            }
            
            // The selected card tweens to scale 1 and deselected cards to 0.7, over 0.1 seconds.
            float _selectedSize = state ? 1f : 0.7f;
            Vector3 selectedScale = new Vector3(_selectedSize, _selectedSize);
            
            //补间动画
            TweenScale.Begin(this.gameObject, 0.1f, selectedScale);

            IsSelect = state;
        }
    }

    //基础型
    private string GetResourceNameByPlaneStep(CLASS_UPGRADE_STEP type)
    {
        // A non-main type is only logged; a name is still returned.
        if (_PlaneType != HangarUIManager.UI_PLANETYPE.MAINPLANE)
        {
            Debug.LogError("Type is not MainPlane");
        }

        string Str = string.Empty;
        switch(type)
        {
        case CLASS_UPGRADE_STEP.eFirst :
            Str = "FIT_MAIN_SLOT";
            break;
        case CLASS_UPGRADE_STEP.eSecond :
            Str = "FIT_MAIN_SLOT_1";
            break;
        case CLASS_UPGRADE_STEP.eThird :
            Str = "FIT_MAIN_SLOT_2";
            break;
        default :
            // Steps after eThird, and any other value, use FIT_MAIN_SLOT_4.
            Str = "FIT_MAIN_SLOT_4";
            break;
        };

        return Str;
    }

    //改造型
    private string GetResourcesNameByPlaneType(MAIN_PLANE_TYPE type)
    {
        if (_PlaneType != HangarUIManager.UI_PLANETYPE.MAINPLANE)
        {
            Debug.LogError("Type is not MainPlane");
        }

        string Str = string.Empty;
        switch(type)
        {
        case MAIN_PLANE_TYPE.Saver1:
            Str = "FIT_MAIN_SLOT_1";            //Storm
            break;
        case MAIN_PLANE_TYPE.SkyWing1:
            Str = "FIT_MAIN_SLOT_2";            //TrueSoul
            break;
        case MAIN_PLANE_TYPE.SilverHawk1:
            Str = "FIT_MAIN_SLOT_3";            //SilverWind
            break;
        case MAIN_PLANE_TYPE.Claymore1:
            Str = "FIT_MAIN_SLOT_6";            //BlackHammer
            break;
        case MAIN_PLANE_TYPE.Angel1:
            Str = "FIT_MAIN_SLOT_4";            //Angel
            break;
        case MAIN_PLANE_TYPE.Ghost1:
            Str = "FIT_MAIN_SLOT_5";            //GreenBox
            break;
        case MAIN_PLANE_TYPE.DarkSoul1:
            Str = "FIT_MAIN_SLOT_7";            //DarkSoul
            break;
        // Unlisted types get the same name as Saver1.
        default:
            Str = "FIT_MAIN_SLOT_1";            //默认
            break;
        };

        return Str;
    }
}
