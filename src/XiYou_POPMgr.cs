/*
 * Popup shown when the gacha reveal reaches a rare item. Its continue click closes it and lets
 * MoFang_GachaItem_PanelMgr resume the sequence.
 */
using UnityEngine;

/// <summary>
/// 隶属物件:MoFang_GachaItem:PubSpr_BG_0
/// </summary>
public class XiYou_POPMgr : MonoBehaviour
{
    public UISprite Spr_Show;
    public MoFang_GachaItem_PanelMgr CS_MoFang_GachaItem_PanelMgr;
    public UILabel LbL_Count;

    public void Set_Spr_Show( string _IconRes )
    {
    }

    public void Set_LbL_Count( string str_LBL )
    {
        // Prefixes the count with x, so "3" shows as "x3".
        LbL_Count.text = "x" + str_LBL;
    }

    public void Open()
    {
        Transform[] m_T_List = gameObject.GetComponentsInChildren<Transform>();
        for ( int i = 0; i < m_T_List.Length; i++ )
        {
            m_T_List[i].gameObject.SetActive( true );
        }
        gameObject.SetActive( true );
    }

    private void Close()
    {
        gameObject.SetActive( false );
    }


    //隶属物件:PubSpr_BG_0
    private void Click_PlayContine()
    {
        Close();
        // Closing first and then resuming plays the held item at the index where the reveal
        // stopped.
        CS_MoFang_GachaItem_PanelMgr.ContinePlay();
    }
}
