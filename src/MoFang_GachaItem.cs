/*
 * One reward cell that shows an icon, a name and a count. Init fills the cell either from an
 * EM_Icon, which SetIcon turns into a fixed sprite name, or from a sprite name given directly.
 * SetBG_Type and Play_Effect toggle the Effect object.
 */
using UnityEngine;

public class MoFang_GachaItem : MonoBehaviour
{
    public enum EM_Type
    {
        PuTong,
        JingPing,
        XiYou
    }

    public enum EM_Icon
    {
        CiTie,
        ZhaDan,
        DaZhao,
        ZuanShi,
        JinBi
    }


    public UISprite ItemIcon_Sprite;
    public UILabel LBL_Name;
    public UILabel LBL_Count;
    public UISprite BG;
    public EM_Type m_EM_Type;

    public GameObject Effect;

    public int List_Index = -1;

    /// <summary>
    /// The icon comes from SetIcon, so e.g. EM_Icon.JinBi shows "ICON_GOLD"; the name and count
    /// text are shown as given.
    /// </summary>
    public void Init(EM_Icon _emIcon, string _name, string _count, EM_Type _emType = EM_Type.PuTong)
    {
        SetIcon(_emIcon);
        
        
        LBL_Name.text = _name;
        LBL_Count.text = _count;
    }
    /// <summary>
    /// Takes the sprite name as is, for items that have no EM_Icon value.
    /// </summary>
    public void Init(string _Icon, string _name, string _count, EM_Type _emType = EM_Type.PuTong)
    {
        ItemIcon_Sprite.spriteName = _Icon;
        LBL_Name.text = _name;
        LBL_Count.text = _count;
    }
    /// <summary>
    /// PuTong hides the effect; JingPing and XiYou both show it.
    /// </summary>
    void SetBG_Type(EM_Type _emType)
    {
        switch (_emType)
        {
            case EM_Type.PuTong:
                {
                    Effect.SetActive(false);
                }
                break;
            case EM_Type.JingPing:
                {
                    Effect.SetActive(true);
                }
                break;
            case EM_Type.XiYou:
                {
                    Effect.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Shows the effect whatever the type.
    /// </summary>
    public void Play_Effect()
    {
        Effect.SetActive(true);
    }
    void SetIcon(EM_Icon _emIcon)
    {
        switch (_emIcon)
        {
            case EM_Icon.CiTie:
                {
                    ItemIcon_Sprite.spriteName = "MAGNETICRANGE";
                    break;
                }
            case EM_Icon.ZhaDan:
                {
                    ItemIcon_Sprite.spriteName = "FIT_ICO_BOMB";
                    break;
                }
            case EM_Icon.DaZhao:
                {
                    ItemIcon_Sprite.spriteName = "dazhao";
                    break;
                }
            case EM_Icon.ZuanShi:
                {
                    ItemIcon_Sprite.spriteName = "ICON_CRYSTAL";
                    break;
                }
            case EM_Icon.JinBi:
                {
                    ItemIcon_Sprite.spriteName = "ICON_GOLD";
                    break;
                }
        }
    }
}
