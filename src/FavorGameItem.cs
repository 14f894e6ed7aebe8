/*
 * A list item that can be greyed out. Assigning _ItemTextureName sets the item sprite and a grey
 * copy on ItemDisableObj. _IsDisItemActive shows that grey overlay and swaps the background to its
 * grey version.
 */
using UnityEngine;

public class FavorGameItem : MonoBehaviour
{
    public UISprite Sprite_ItemTexture;

    //放弃Item Active
    public GameObject ItemDisableObj;

    //背景
    public UISprite Sprite_BG;

    private string ItemTextureName;
    public string _ItemTextureName
    {
        get { return ItemTextureName; }
        set
        {
            ItemTextureName = value;
            //更新Item图片
            if (null != Sprite_ItemTexture)
            {
                Sprite_ItemTexture.spriteName = ItemTextureName;
                Sprite_ItemTexture.MakePixelPerfect();
            }
            
            //更新禁用物品图片
            UISprite disableSprite = ItemDisableObj.GetComponent<UISprite>();
            if (null != disableSprite)
            {
                // The grey sprite's name is the item name plus a suffix, so "plane01" becomes
                // "plane01_Grey".
                disableSprite.spriteName = ItemTextureName + "_Grey";
                disableSprite.MakePixelPerfect();
            }
        }
    }

    //是否激活禁用Item
    private bool IsDisItemActive;
    public bool _IsDisItemActive
    {
        get { return IsDisItemActive; }
        set
        {
            // The background is swapped only when the overlay's active state changes, so assigning
            // the same value again leaves Sprite_BG alone.
            IsDisItemActive = value;
            //禁用物品激活
            if (null != ItemDisableObj && ItemDisableObj.activeSelf != IsDisItemActive)
            {
                ItemDisableObj.SetActive(IsDisItemActive);
                //背景变灰
                if (IsDisItemActive)
                {
                    if (null != Sprite_BG)
                    {
                        Sprite_BG.spriteName = "order_bg_Grey";
                    }
                }
                else
                {
                    if (null != Sprite_BG)
                    {
                        Sprite_BG.spriteName = "order_bg";
                    }
                }
            }
        }
    }

	void Start () {
	
	}
	
	void Update () 
    {
	}
}
