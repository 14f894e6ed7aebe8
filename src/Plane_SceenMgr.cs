/*
 * Fills the hangar panel that compares the current plane with the one it can be upgraded to.
 * Property setters store each value and push it to its label or sprite at once. Setting
 * _UpDataPlane_Img picks a one- or two-plane layout, and setting it to null also hides the upgrade
 * button through _LabelJinJie. Btn_JinJie asks for confirmation in the shared message box. On OK,
 * it sends a change request for a main or sub plane according to m_Type, using _NowPlane_Idx and
 * _UpDataPlaneId, so both must be set first.
 */
using UnityEngine;
using SealSDK.Web.GameInterfaces.GamePlay;

public class Plane_SceenMgr : MonoBehaviour
{
    public UILabel LBL_NowPlane_ATK;
    public UISprite Spr_NowPlane_Img;

    public UILabel LBL_UpDataPlane_ATK;
    public UISprite Spr_UpDataPlane_Img;

    public UILabel LBL_NextUp_NeedAtk;
    public UILabel LBL_UpData_TotalAtk;
    public UILabel LBL_LabelMax;
    

    public UILabel LBL_JinJie;
    public GameObject OBJ_Button_JingJie;
    public GameObject[] Obj_Show_ByJinJie;
    /// <summary>
    /// Upgrade cost text. It is parsed as an int when the confirmation is built.
    /// </summary>
    private string LabelJinJie;

    public ListItem_PlaneClassUpgrade CS_ListItem_PlaneClassUpgrade;
    public HangarUIManager.UI_PLANETYPE m_Type;
    private CommonMessageBox MessageBox;

    
    private string LabelMax;
    private string NowPlane_ATK;
    private string NowPlane_ResImg;
    private int NowPlane_Id;
    private int NowPlane_Idx;

    private int UpDataPlaneId;
    private int UpDataPlaneIdx;
    
    private string UpDataPlane_ATK;
    private string UpDataPlane_Img;


    public GameObject OBJ_NowPlane;
    public GameObject OBJ_UpDataPlane;
    public GameObject OBJ_JianTou;

    /// <summary>
    /// X offset of the current plane in the two-plane layout. The upgrade plane mirrors it at
    /// +183.1.
    /// </summary>
    private float MarkPosX = -183.1f;

    /// <summary>
    /// Works in reverse: passing true hides every listed object, and false shows them.
    /// </summary>
    public void Show_ByJinJie( bool _Is )
    {
        for ( int i = 0; i < Obj_Show_ByJinJie.Length; i++ )
        {
            Obj_Show_ByJinJie[i].SetActive( !_Is );
        }
    }

    /// <summary>
    /// Non-null text updates the label and shows the upgrade button. Null only hides the button and
    /// keeps the previous text.
    /// </summary>
    public string _LabelJinJie
    {
        get
        {
            return LabelJinJie;
        }
        set
        {
            if ( value != null )
            {
                LabelJinJie = value;
                LBL_JinJie.text = LabelJinJie;
                OBJ_Button_JingJie.SetActive( true );
            }
            else
            {
                OBJ_Button_JingJie.SetActive( false );
            }
        }
    }

    private void Btn_JinJie()
    {
        OnClassUpgrade_Core();

    }

    private void OnClassUpgrade_Core()
    {
        QDataMessage pMessageBody = null;
        // Message 79 is used as a format string. The cost text is parsed to an int and passed
        // through AddComaString into it.
        pMessageBody = QGameDataMgr.Get.FindMessage( 79 );

        // The message box is looked up once under the CommonPanel-tagged object and then cached.
        if ( MessageBox == null )
        {
            GameObject pNoticePanel = GameObject.FindWithTag("CommonPanel");
            if ( null != pNoticePanel)
            {
                Transform tm = pNoticePanel.transform.FindChild("CommonMessageBox");
                MessageBox = tm.GetComponent<CommonMessageBox>();
            }
        }
      
        // With no message found, nothing is shown and no request is sent.
        if ( pMessageBody != null )
        {
            MessageBox.SendMsg( string.Format( pMessageBody.Context,Global.UtilFunction.AddComaString( int.Parse( LabelJinJie ) ) ), CommonMessageBox.MessageType.Message_OK_NO, RecvMsgBox_Core ); 
        }
    }

    /// <summary>
    /// Cancel, or a missing player record, ends here without a request.
    /// </summary>
    void RecvMsgBox_Core( bool isOk )
    {
        if ( isOk == false )
            return;

        PlayerInfo pInfo = Global.PlayerInfo;
        if ( pInfo == null )
            return;

        // Only MAINPLANE and SUBPLANE send a request; other types do nothing.
        switch ( m_Type )
        {
            case HangarUIManager.UI_PLANETYPE.MAINPLANE:
                REQ_CHANGE_MAIN pChangeMain = new REQ_CHANGE_MAIN();
               
                pChangeMain.accesstoken = Global.AccountInfo.AccessToken;
                pChangeMain.userid = pInfo.UserID;
                pChangeMain.flight_idx = _NowPlane_Idx;
                pChangeMain.change_id = _UpDataPlaneId;
               
                QUseNetworkHelper.Get.SendChangeMain( pChangeMain );  

            break;
            case HangarUIManager.UI_PLANETYPE.SUBPLANE:
               REQ_CHANGE_SUB pChangeSub = new REQ_CHANGE_SUB();

               pChangeSub.accesstoken = Global.AccountInfo.AccessToken;
               pChangeSub.userid = pInfo.UserID;
               pChangeSub.flight_idx = _NowPlane_Idx;
               pChangeSub.change_id = _UpDataPlaneId;

               QUseNetworkHelper.Get.SendChangeSub( pChangeSub );  

            break;
        }
        
    }

    public string _LabelMax
    {
        get
        {
            return LabelMax;
        }
        set
        {
            LabelMax = value;
            LBL_LabelMax.text = LabelMax;
        }
    }
   
    public string _NowPlane_ATK
    {
        get
        {
            return NowPlane_ATK;
        }
        set
        {
            NowPlane_ATK = value;
            LBL_NowPlane_ATK.text = NowPlane_ATK;
        }
    }

    public string _NowPlane_ResImg
    {

        get
        {
            return NowPlane_ResImg;
        }
        set
        {
            // After the name changes, the sprite is resized to the new image's native size.
            NowPlane_ResImg = value;
            Spr_NowPlane_Img.spriteName = value;
            Spr_NowPlane_Img.MakePixelPerfect();
        }
    }
       
    public int _NowPlane_Id
    {
        get
        { 
            return NowPlane_Id;
            
        }
        set
        {
            NowPlane_Id = value;
        }
    }

    public int _NowPlane_Idx
    {
        get
        {
            return NowPlane_Idx;

        }
        set
        {
            NowPlane_Idx = value;
        }
    }
    
    public int _UpDataPlaneId
    {
        get
        {
            return UpDataPlaneId;

        }
        set
        {
            UpDataPlaneId = value;
        }
    }

    public int _UpDataPlaneIdx
    {
        get
        {
            return UpDataPlaneIdx;
        }
        set
        {
            UpDataPlaneIdx = value;
        }
    }
  
    public string _UpDataPlane_ATK
    {
        get
        {
            return UpDataPlane_ATK;
        }
        set
        {
            UpDataPlane_ATK = value;
            LBL_UpDataPlane_ATK.text = UpDataPlane_ATK;
        }
    }

    public string _UpDataPlane_Img
    {
        get
        {
            return UpDataPlane_Img;
        }
        set
        {
            // A non-null image means an upgrade exists and selects the two-plane layout with that
            // image. Null falls back to a single centered plane and hides the upgrade button.
            if ( value != null )
            {
                Set_NowPlaneAndUpDatePlane_LocalPostion_ByCount( 2 );

                UpDataPlane_Img = value;
                Spr_UpDataPlane_Img.spriteName = UpDataPlane_Img;
                Spr_UpDataPlane_Img.MakePixelPerfect();

            }
            else
            {
                Set_NowPlaneAndUpDatePlane_LocalPostion_ByCount( 1 );
                _LabelJinJie = null;
            }

        }
    }

    /// <summary>
    /// Only counts 1 and 2 change the layout. The current plane's y and z are kept in both.
    /// </summary>
    private void Set_NowPlaneAndUpDatePlane_LocalPostion_ByCount( int _count )
    {
        Vector3 MarkPos = new Vector3( 0, OBJ_NowPlane.transform.localPosition.y, OBJ_NowPlane.transform.localPosition.z );
        if ( _count == 1 )
        {
            OBJ_NowPlane.SetActive( true );
            // Count 1 centers the current plane at x 0 and hides the upgrade plane and the arrow.
            OBJ_NowPlane.transform.localPosition = MarkPos;

            OBJ_UpDataPlane.SetActive( false );
            OBJ_JianTou.SetActive( false );

            

        }
        else if ( _count == 2 )
        {
            OBJ_NowPlane.SetActive( true );
            // Count 2 places the planes at -183.1 and 183.1 and shows the arrow.
            OBJ_NowPlane.transform.localPosition = new Vector3( MarkPosX, MarkPos.y, MarkPos.z );

            OBJ_UpDataPlane.SetActive( true );
            OBJ_UpDataPlane.transform.localPosition = new Vector3( MarkPosX *  -1, MarkPos.y, MarkPos.z );
            OBJ_JianTou.SetActive( true );

        }
    }

}
