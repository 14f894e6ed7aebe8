/*
 * Card for one sub ship in the sub-ship change screen. Show fills it from a sub ship data Id and
 * marks it when that ship is the equipped one; Close hides it and disables its collider; Select
 * swaps between the small unselected look and the large selected look. ChangeSubPlaneBoxMgr drives
 * all three and reads ItemID back when equipping.
 */
using UnityEngine;

/// <summary>
/// 更换僚机界面中 每一个单独的僚机信息 管理脚本
/// </summary>
public class ChangeSubPlaneBoxInfoMgr : MonoBehaviour
{
    public enum EM_Type
    {
        NoneSelect,
        Select
    }

    public GameObject SubPlane;
    public UISlicedSprite BG;
    public BoxCollider This_BoxCollider;
    public UIAtlas SubPlane_Atlas;
    private EM_Type m_Type;

    public UISprite Spr_Now;
    void Test()
    {
        m_Type = EM_Type.Select;
        UpDataType();
    }
    /// <summary>
    /// Uses the same sizes as the main-ship card: 0.9 scale unselected, 1.15 selected.
    /// </summary>
    void UpDataType()
    {
        if (m_Type == EM_Type.NoneSelect)
        {
            BG.spriteName = "attack set_not";
            BG.transform.localScale = new Vector3(203, 157, 1);
            this.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        }
        else if (m_Type == EM_Type.Select)
        {
            BG.spriteName = "attack set";
            BG.transform.localScale = new Vector3(233, 263, 1);
            this.gameObject.transform.localScale = new Vector3(1.15f, 1.15f, 1);
        }
    }
    /// <summary>
    /// Data Id of the shown sub ship, set on each Show.
    /// </summary>
    public int ItemID;

    public void Show(int n_Id)
    {
        this.gameObject.SetActive(true);
        // Show turns the collider back on, since Close turns it off.
        This_BoxCollider.enabled = true;
        SubPlane.SetActive(true);
        BG.gameObject.SetActive(true);

        SubShipInfo _SubShipInfo = Global.PlayerInfo.Inventory.FindSubShipByDataId(n_Id);

        SubPlane.GetComponent<UISprite>().atlas = SubPlane_Atlas;
        SubPlane.GetComponent<UISprite>().spriteName = _SubShipInfo.Detail.Icon_Resource;
        SubPlane.GetComponent<UISprite>().MakePixelPerfect();

        ItemID = n_Id;

        // The "now" marker shows only when a sub ship is equipped and its Id equals this card's;
        // with none equipped, the marker is hidden.
        SubShipInfo sss = Global.PlayerInfo.CurrentSub;
        if (sss != null)
        {

            if (ItemID == sss.Id)
            {
                Spr_Now.enabled = true;
            }
            else
            {
                Spr_Now.enabled = false;
            }
        }
        else
        {
            Spr_Now.enabled = false;
        }
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
        This_BoxCollider.enabled = false;
        SubPlane.SetActive(false);
        BG.gameObject.SetActive(false);
    }
    public void Select(bool _Is)
    {
        if (_Is)
        {
            m_Type = EM_Type.Select;
            UpDataType();
        }
        else
        {
            m_Type = EM_Type.NoneSelect;
            UpDataType();
        }
    }
}
