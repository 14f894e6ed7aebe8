/*
 * Upgrade panel for the player's current sub ship, sharing its GameObject with a ClassUpgradePanel
 * whose visibility it mirrors. Showing or hiding tweens the panel, switches which sub-panels and
 * the ShengJiManJi button are active, and passes the current and step-up ship icons and IDs to
 * CS_PlaneSceenMgr. CreateSubItem fills the single upgrade list item and the ATK progress bar.
 * OnShengJiManJi either opens the class upgrade view or asks for confirmation and sends a max
 * upgrade request.
 */
using UnityEngine;
using LitJson;

public class SubPartsUpgradePanel : MonoBehaviour
{
	public UILabel Label_Title;
	public UISprite Sprite_TitleImg;
	
	public UISlider ProgressBar;
	public UILabel Label_ProgressTitle;
	
	private Vector3 StartPosition;
	
	public GameObject Grid_PartsUpgrade;
	public GameObject Panel_Progress;	
	public GameObject Button_ShengJiManJi;
	public GameObject Panel_ShengJiManJi;
	
	
	/// <summary>
	/// Reset in CreateSubItem to the ATK at the highest reachable upgrade level plus the sub's base
	/// ATK. It is then used as the progress bar maximum.
	/// </summary>
	public int TotalATK = 0;
	
	public Plane_SceenMgr CS_PlaneSceenMgr;	

	

	bool IsVisible = false;
	
	public ParticleSystem m_UpgradeEffect;
	
	bool _Init = false;
	
	/// <summary>
	/// Always calls init first, so StartPosition is captured even if this runs before Start.
	/// Setting the same value only refreshes the ClassUpgradePanel items and the plane screen data.
	/// A change propagates to ClassUpgradePanel, toggles the sub-panels, refreshes the screen data
	/// and tweens over 0.2 s to x = 0 or back.
	/// </summary>
	public bool _IsVisible
	{
		get { return IsVisible; }
		set	
		{
			init();			
			
			if( IsVisible == value )
			{
				GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
				UpDate_SubPlane_Sceen();
				return;
			}
			
			IsVisible = value;
			
			GetComponent<ClassUpgradePanel>()._IsVisible = value;
			
			
			OnShengji(value);
			
			Vector3 StartPos = StartPosition;
			
			if( IsVisible == true )
				StartPos.x = 0;
			
			UpDate_SubPlane_Sceen();
			TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, StartPos);
			tween.method = UITweener.Method.EaseOut;			
		}
	}
	
	/// <summary>
	/// Returns early without a player or current sub. When the step-up sub exists, its icon and ID
	/// are passed on. Otherwise only the image is cleared, and _UpDataPlaneId keeps its previous
	/// value.
	/// </summary>
	void UpDate_SubPlane_Sceen( )
	{
		PlayerInfo player = Global.PlayerInfo;
		
		if( player == null )
			return;
		
		SubShipInfo nowsub = player.CurrentSub;
		
		if( nowsub == null )
			return;
		
		CS_PlaneSceenMgr._NowPlane_ResImg = nowsub.Detail.Icon_Resource;
		CS_PlaneSceenMgr._NowPlane_Id = nowsub.Id;
		CS_PlaneSceenMgr._NowPlane_Idx = nowsub.Idx;
		
		QDataSubAbility nowdata= QGameDataMgr.Get.FindSubAbilityData( nowsub.Detail.SubType );
		QDataSubAbility updata = QGameDataMgr.Get.FindSubAbilityData( nowdata.StepUpSub );
		
		if( null != updata )
		{
			CS_PlaneSceenMgr._UpDataPlane_Img = updata.Icon_Resource;
			CS_PlaneSceenMgr._UpDataPlaneId = updata.SubID;
		}
		else
		{
			CS_PlaneSceenMgr._UpDataPlane_Img = null;
		}
		
	}
	
	
	void Start()
	{
		init();		
	}
	
	/// <summary>
	/// Runs once. The _Init flag makes later calls from the setter or CreateSubItem do nothing.
	/// </summary>
	void init()
	{
		if( _Init == true ) return;
		
		Label_Title.text = QGameDataMgr.Get.FindUIText( eUIText.MSG_SubPlaneUpgrade ).Context;
		
		StartPosition = this.gameObject.transform.localPosition;
		
		_Init = true;	
	}
	 
	public void OnPlayEffect()
	{
		m_UpgradeEffect.Play(true);
	}
	
	/// <summary>
	/// ismax means the sub is at max level and its step-up type is not Normal. Hiding reactivates
	/// the grid, the progress panel and the ShengJiManJi panel. Showing with ismax hides the grid,
	/// the button and the panel but keeps the progress panel. Showing otherwise leaves them as they
	/// are.
	/// </summary>
	void OnShengji( bool value )
	{
		PlayerInfo player = Global.PlayerInfo;
		
		if( player == null )
			return;
		
		SubShipInfo subinfo = player.CurrentSub;
		
		if( subinfo == null )
			return;
		
		bool ismax = subinfo.IsMaxLevel && subinfo.Detail.StepUPType!=SubHullAbility.UPGRADE_TYPE.Normal;
		
		QDataSubAbility updata = QGameDataMgr.Get.FindSubAbilityData( subinfo.Detail.StepUpSub );			
		
		// The ShengJiManJi panel is placed at x 0, y -165.98 whether or not a step-up sub exists.
		if( null != updata )
		{
			Vector3 postion = Panel_ShengJiManJi.gameObject.transform.localPosition;	
			postion.x = 0;
			postion.y = -165.98f;
			Panel_ShengJiManJi.gameObject.transform.localPosition =postion;			
		}
		else
		{
			Vector3 postion = Panel_ShengJiManJi.gameObject.transform.localPosition;	
			postion.x = 0;
			postion.y = -165.98f;
			Panel_ShengJiManJi.gameObject.transform.localPosition =postion;
		}			
		
		if( value == false )
		{
			Grid_PartsUpgrade.SetActive(true);
			Panel_Progress.SetActive(true);
			Panel_ShengJiManJi.SetActive(true);
		}
		else
		{
			if( ismax == true )
			{
				Grid_PartsUpgrade.SetActive(false);
				Panel_Progress.SetActive(true);
				Button_ShengJiManJi.SetActive(false);				
				Panel_ShengJiManJi.SetActive(false);	
			}
		}
		
	}
	
	public void CreateSubItem()
	{
		init();
		
		TotalATK = 0;		
		// The list item adds the max-level ATK into TotalATK before the base ATK is added below.
		// For example, base 100, max-level 50 and current upgrade 20 gives a bar of 120 out of
		// 150.
		CreateNextLevelListItem();
		
		PlayerInfo player = Global.PlayerInfo;
		if( player != null )
		{
			SubShipInfo subinfo = player.CurrentSub;
			int CurATK = 0;
			if( subinfo != null )
			{
				
				CurATK=subinfo.Detail.ATK + subinfo.UpgradeData.ATK;
				TotalATK+=subinfo.Detail.ATK;
				
				UpdateProgressBar( CurATK , TotalATK );
				
				// The Type_ShengJi button appears only at max level with a non-Normal step-up, and
				// only while the grid is active. Below max level the button becomes Type_ManJi. At
				// max level with a Normal step-up, neither branch runs and the button keeps its
				// earlier state.
				if( subinfo.IsMaxLevel == true && subinfo.Detail.StepUPType!=SubHullAbility.UPGRADE_TYPE.Normal )
				{
					//add 升级or满级 按钮
					if( Grid_PartsUpgrade.gameObject.activeSelf == true )
					{
						Button_ShengJiManJi.SetActive( true );						
						Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType = Event_ShengJiManJi.ShengJiManJi.Type_ShengJi;						
					}
					
				}
				if( subinfo.IsMaxLevel == false )
				{
					Button_ShengJiManJi.SetActive( true );						
					Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType = Event_ShengJiManJi.ShengJiManJi.Type_ManJi;
				}
			}
			
		}		
		
	}
	
	/// <summary>
	/// Type_ShengJi hides the grid and the button and shows ClassUpgradePanel. Type_ManJi opens an
	/// OK/NO box whose answer goes to ResSubManJi. Each branch records its click event by name.
	/// </summary>
	public void OnShengJiManJi()
	{
		if( Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType==Event_ShengJiManJi.ShengJiManJi.Type_ShengJi )
		{
			SkyNet.Track_UI_Click_Event ("SubshipShengJi");
			Grid_PartsUpgrade.SetActive(false);
			Panel_Progress.SetActive(true);
			GetComponent<ClassUpgradePanel>()._IsVisible =true;
			Button_ShengJiManJi.SetActive(false);		
			Panel_ShengJiManJi.SetActive(false);	
		}
		
		if( Button_ShengJiManJi.GetComponent<Event_ShengJiManJi>()._ButtonType==Event_ShengJiManJi.ShengJiManJi.Type_ManJi )
		{
			SkyNet.Track_UI_Click_Event("SubshipManJi");
			
			string Msg = QGameDataMgr.Get.FindMessageString( eMessage.MSG_ASK_MANJI );			
			
			CommonMessageBox.Get.SendMsg( Msg, CommonMessageBox.MessageType.Message_OK_NO, ResSubManJi );			
		}		
	}
	
	/// <summary>
	/// OK sends a max upgrade request for the current sub's Idx, and NO does nothing.
	/// </summary>
	private void ResSubManJi( bool isOk )
	{
		if( isOk == true )
		{
			PlayerInfo player = Global.PlayerInfo;
		
			if( player == null )
				return;
			
			REQ_UPGRADE_SUB_MAX upgradedata = new REQ_UPGRADE_SUB_MAX();
			
			upgradedata.userid = player.UserID;
			upgradedata.accesstoken = Global.AccountInfo.AccessToken;
			upgradedata.flight_idx = player.CurrentSub.Idx;				
					
			QUseNetworkHelper.Get.SendUpgradeSubMax(upgradedata);
		}
				
	}
	
	/// <summary>
	/// Fills the existing child UpgradePartsItem0 under Grid_PartsUpgrade instead of instantiating
	/// one, and returns null when the player or that child is missing. For example, current level 3
	/// with ATK 30, next level 36, and level 10 as the max with ATK 80 gives an increase of 6, a
	/// local total of 80, and a bar of 3 out of 10.
	/// </summary>
	GameObject CreateNextLevelListItem()
	{
		PlayerInfo player = Global.PlayerInfo;		
		if( player == null ) return null;
		
		Transform Grid = transform.FindChild( "Grid_PartsUpgrade" );
		
		Transform ListItem0 = Grid.FindChild("UpgradePartsItem0");
		
		if( null == ListItem0 ) 	return null;	
		
		
		int ATK = 0;
		int IncreaseATK = 0;		
		
		int TotalATK_Local=1;
		int level=1;
		int MaxLevel=1;
		
		ListItem_Upgrade CS =ListItem0.GetComponent<ListItem_Upgrade>();
		
		SubShipInfo subinfo = player.CurrentSub;
		
		if( subinfo!=null )
		{
			CS._Index = subinfo.Idx;
			CS._ItemID = subinfo.Id;
			CS._UpgradeParts = ListItem_Upgrade.UI_UPGRADE_PARTS.eSub_Weapon;
			 
			QDataUpGradeSub nowdata = QGameDataMgr.Get.FindUpgradeSubData( subinfo.LevelId );
			
			if( null != nowdata )
			{
				CS._MaxLevel = subinfo.Detail.MaxUpgradeSub;
				CS._Level = nowdata.Level;
				CS._Name = FindUIText(eUIText.MSG_FitSubText).Context;
				CS._TextureName = "FIT_ICO_WEAPON";
				
				ATK = nowdata.ATK;
				TotalATK_Local = nowdata.ATK;
				
				IncreaseATK = 0;
				
				level=nowdata.Level;
				MaxLevel=subinfo.Detail.MaxUpgradeSub;			
				
				QDataUpGradeSub nextdata = QGameDataMgr.Get.FindUpgradeSubData( nowdata.NextUpgrade );
				
				if( null != nextdata )
				{	
					CS._Core = player.Inventory.FindSaleMoney( Inventory.SALE_CATEGORY.SubAbility, nowdata.NextUpgrade );
					
					IncreaseATK = nextdata.ATK - ATK;
					
					// Follows the NextUpgrade chain until the entry whose Level equals
					// MaxUpgradeSub. If the chain ends first, TotalATK_Local stays at the current
					// ATK.
					while( nextdata!=null )
					{
						if( nextdata.Level == subinfo.Detail.MaxUpgradeSub)
						{
							TotalATK_Local = nextdata.ATK;
							break;
						}
						nextdata = QGameDataMgr.Get.FindUpgradeSubData( nextdata.NextUpgrade );						
					}
				}
			}
			
			 QDataUIText ATKUP= QGameDataMgr.Get.FindUIText(eUIText.MSG_ATKUp);
			 QDataUIText ATKHighest= QGameDataMgr.Get.FindUIText(eUIText.MSG_ATKHighest);
			// No increase, because there is no next level or no data, shows the highest-ATK text.
			// Otherwise the ATKUP text is used as a format string with the increase as argument
			// {0}.
			if( IncreaseATK == 0 )
			{
				if( ATKHighest != null )
					CS._ATKUp = ATKHighest.Context;
			}
			else
			{
				if( ATKUP != null )
				{
					string Msg = string.Format( ATKUP.Context , IncreaseATK );					
					CS._ATKUp = Msg;
				}
			}
				
			
			TotalATK+=TotalATK_Local;
			CS.UpdateProgressBar( level , MaxLevel );			
		}	
		
		return ListItem0.gameObject;
	}
	
	/// <summary>
	/// Runs only when Label_ProgressTitle is set. The label shows the current ATK through a format
	/// string, and the slider is current divided by max, for example 120 / 150 = 0.8. The max is
	/// also handed to the plane screen as text.
	/// </summary>
	private void UpdateProgressBar(int current, int max)
	{
		if(null != Label_ProgressTitle)
		{
			QDataUIText ui= QGameDataMgr.Get.FindUIText(eUIText.MSG_CurrentATK);
				
			if( null!= ui )
				Label_ProgressTitle.text = string.Format(QGameDataMgr.Get.FindUIText(eUIText.MSG_CurrentATK).Context, current);
			
			ProgressBar.sliderValue = (float)current / (float)max;
			CS_PlaneSceenMgr._LabelMax = max.ToString();
		}
		
	}
	
	
	
		
	/// <summary>
	/// Logs an error and returns null when the UI text lookup finds nothing.
	/// </summary>
	private QDataUIText FindUIText(eUIText type)
	{
		QDataUIText data = QGameDataMgr.Get.FindUIText(type);
		if( data == null )
		{
			Debug.LogError("UIText find ");
			return null;
		}
		
		return data;
	} 
	
}
