/*
 * Reveals a ten-reward gacha result one item at a time. AddChild stores the result, destroys old
 * items and plays index 0. Play spawns an item, fills it from capsule data and tweens it into its
 * slot. When the position tween ends, callWhenFinished_Fun advances the index and plays the
 * previous item's effect. It then either plays the next item or, for a reward of rare level 2,
 * opens the popup, whose continue button calls ContinePlay to resume at the same index. After the
 * tenth item, the cube loop stops and the state resets.
 */
using UnityEngine;
using System.Collections.Generic;
using SealSDK.Web.GameInterfaces.GamePlay;

/// <summary>
/// 隶属物件：ResultPanel - Spr_All_Bg:MoFang_GachaItem_PanelMgr
/// </summary>
public class MoFang_GachaItem_PanelMgr : MonoBehaviour
{
    public GameObject Prefab_MoFang_GachaItem;
    public GachaResultBefor CS_GachaResultBefor;
    public XiYou_POPMgr CS_XiYou_POPMgr;

    /// <summary>
    /// Index of the item being revealed, from 0 to 9. A value of 10 means all items are done until
    /// Reset sets it back to 0.
    /// </summary>
    private int Cur_Runing_Index = 0;
    private RES_GACHA Cur_Res_Gacha;
    /// <summary>
    /// Spawned item objects by index, used to trigger each item's effect once the next step begins.
    /// </summary>
    private Dictionary<int, GameObject> Dic_SaveGaChaObj = new Dictionary<int, GameObject>();
    public float f_Duration = 0.3f;

    public void AddChild ( RES_GACHA _res_Gacha )
    {
        Cur_Res_Gacha = _res_Gacha;
        Clear();
        Play( Cur_Runing_Index );
    }

    /// <summary>
    /// 聚集制作完成，CallBack
    /// </summary>
    private void callWhenFinished_Fun()
    {
        Cur_Runing_Index++;

        // Trace: item 0 finishes, the index becomes 1, item 0's effect plays, and reward 1 is
        // checked. At rare level 2 the sequence halts until ContinePlay plays item 1.
        if ( Cur_Runing_Index <= 9 )
        {
            QDataGoldCapsule m_QDataGoldCapsule = QGameDataMgr.Get.FindGoldCapsule( Cur_Res_Gacha.CapsuleRewardList[Cur_Runing_Index].RewardID );

            if ( Dic_SaveGaChaObj.ContainsKey( Cur_Runing_Index - 1 ) )
            {
                Dic_SaveGaChaObj[Cur_Runing_Index - 1].GetComponent<MoFang_GachaItem>().Play_Effect();
            }


            if ( m_QDataGoldCapsule.RareLevel != 2 )
            {
                Play( Cur_Runing_Index );
            }
            else
            {
                QDataGoldCapsule m_Capsule = QGameDataMgr.Get.FindGoldCapsule( Cur_Res_Gacha.CapsuleRewardList[Cur_Runing_Index].RewardID );
                CS_XiYou_POPMgr.Set_Spr_Show( m_Capsule.IconResource );
                CS_XiYou_POPMgr.Set_LbL_Count( m_Capsule.ReturnValue.ToString() );
                CS_XiYou_POPMgr.Open();
            }
        }
        else//表示10个已经全部生成了
        {
            // The index is now 10, so the last spawned item, at index 9, gets its effect here.
            if ( Dic_SaveGaChaObj.ContainsKey( Cur_Runing_Index - 1 ) )
            {
                Dic_SaveGaChaObj[Cur_Runing_Index - 1].GetComponent<MoFang_GachaItem>().Play_Effect();
            }

            CS_GachaResultBefor.Stop_CubeAnimation_Loop();
            // Reset re-enables the result buttons and drops the stored result, so AddChild must be
            // called before the next sequence.
            Reset();
        }
    }

    /// <summary>
    /// 按下跳过按钮之后马上触发此函数
    /// </summary>
    public void ContinePlay()
    {
        if ( Cur_Runing_Index <= 9 )
        {
            Play( Cur_Runing_Index );
        }
        else
        {
            CS_GachaResultBefor.Stop_CubeAnimation_Loop();
            Reset();
        }
    }

    private void Reset()
    {
        Cur_Runing_Index = 0;
        Cur_Res_Gacha = null;
        CS_GachaResultBefor.ResetButton( true );
    }

    public void Clear()
    {
        Dic_SaveGaChaObj.Clear();

        MoFang_GachaItem[] m_MoFang_GachaItem_List = gameObject.GetComponentsInChildren<MoFang_GachaItem>();
        for ( int i = 0; i < m_MoFang_GachaItem_List.Length; i++ )
        {
            GameObject.Destroy( m_MoFang_GachaItem_List[i].gameObject );
        }
    }

    /// <summary>
    /// Needs a CapsuleRewardList with at least ten entries and a Mark_ItemPos slot for each index.
    /// </summary>
    private void Play( int _Index )
    {
        if( _Index > 9)
        {
            Debug.LogError("Play()________");
            return;
        }


        MoFang_GachaItem m_MoFang_GachaItem = NGUITools.AddChild( gameObject, Prefab_MoFang_GachaItem ).GetComponent<MoFang_GachaItem>();

        if ( !Dic_SaveGaChaObj.ContainsKey( _Index ) )
        {
            Dic_SaveGaChaObj.Add( _Index, m_MoFang_GachaItem.gameObject );
        }

        CapsuleRewardInfo m_CapsuleRewardInfo = Cur_Res_Gacha.CapsuleRewardList[_Index];
        m_MoFang_GachaItem.List_Index = _Index;

        QDataGoldCapsule m_QDataGoldCapsule = QGameDataMgr.Get.FindGoldCapsule( m_CapsuleRewardInfo.RewardID );
        // The rare level is cast straight to the item's type enum.
        m_MoFang_GachaItem.Init( m_QDataGoldCapsule.IconResource, m_QDataGoldCapsule.ItemName, m_QDataGoldCapsule.ReturnValue.ToString(), ( MoFang_GachaItem.EM_Type ) m_QDataGoldCapsule.RareLevel );


        //Scale----##把需要执行的Tween加入完成系，执行
        TweenScale m_TweenScale = m_MoFang_GachaItem.gameObject.AddComponent<TweenScale>();
        TweenRotation m_TweenRotation = m_MoFang_GachaItem.gameObject.AddComponent<TweenRotation>();
        TweenPosition m_TweenPosition = m_MoFang_GachaItem.gameObject.AddComponent<TweenPosition>();

        // Only the position tween reports completion. All three tweens share f_Duration, so they
        // end together.
        m_TweenPosition.eventReceiver = gameObject;
        m_TweenPosition.callWhenFinished = "callWhenFinished_Fun";

        // The tweens stay disabled while being configured and are enabled together below, so each
        // starts from its from value.
        m_TweenScale.enabled = false;
        m_TweenRotation.enabled = false;
        m_TweenPosition.enabled = false;

        m_TweenScale.duration = f_Duration;
        m_TweenScale.from = new Vector3( 0.01f, 0.01f, 1f );
        m_TweenScale.to = new Vector3( 1f, 1f, 1f );

        m_TweenRotation.duration = f_Duration;
        m_TweenRotation.from = new Vector3( 0, 0, 45f );
        m_TweenRotation.to = new Vector3( 0, 0, 0 );

        m_TweenPosition.duration = f_Duration;
        // Items fly in from 260 units above the panel's origin, while growing from near zero and
        // turning from 45 degrees to upright.
        m_TweenPosition.from = new Vector3( 0f, 260f, 0f );
        m_TweenPosition.to = CS_GachaResultBefor.Mark_ItemPos[_Index].localPosition;

        m_TweenScale.enabled = true;
        m_TweenRotation.enabled = true;
        m_TweenPosition.enabled = true;
    }
}
