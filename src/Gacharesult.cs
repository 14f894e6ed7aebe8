/*
 * Reveals gacha capsule rewards one at a time in a scrolling NGUI grid and grants each reward to
 * the local player data as it appears. Update calls ItemAddProcess every frame. That method calls
 * ChangeCurrentEffect when no effect is playing or the current particle effect has run its start
 * lifetime. ChangeCurrentEffect adds the next CapsuleRewardList entry through AddItem and scrolls
 * the panel once rows overflow the clip area. Init must run first to cache components and the
 * original clip and position, which GachaResultComplete restores before it hides the object and
 * resets the parent GachaResultBefor.
 */
using UnityEngine;
using System.Collections;

public class Gacharesult : MonoBehaviour {

	/// <summary>
	/// CapsuleRewardList is read at index m_iCurrentChild up to m_ItemListCount - 1, so
	/// m_ItemListCount must not exceed the list length.
	/// </summary>
	public RES_GACHA m_Gacha = new RES_GACHA();
	
	/// <summary>
	/// Indexes into atlaslist; of these values, only GACHA_LOBBY is read in this class, for parts
	/// icons.
	/// </summary>
	private enum GACHA_ATLAS{
		GACHA_COMMON	= 0,
		GACHA_LOBBY		= 1,
		GACHA_LOBBY1	= 2,
	};
	/// <summary>
	/// Matched against info.RewardType; a RewardType of 0 is rejected in AddItem before this enum
	/// is used.
	/// </summary>
	public enum CapsuleReward		
	{
		CAPSULE_REWARD_ITEM	= 1,		// 유료뽑기 아이템
		CAPSULE_REWARD_PARTS	= 2,	// 유료뽑기 장비
		CAPSULE_REWARD_TICKET	= 3,	// 유료뽑기 티켓
	};
	/// <summary>
	/// Item icons pick from these atlases by name, while parts icons pick by GACHA_ATLAS index.
	/// </summary>
	public UIAtlas[] atlaslist;
	
	public GameObject m_ObjPanel	= null;
	public GameObject m_ObjGrid		= null;
	public GameObject m_ObjItem		= null;
	public GameObject m_ObjButton	= null;
	
	private UIGrid m_uiGrid					= null;
	private UIPanel m_uiPanel				= null;	// 그리드의 클립할 렌지 체크용
	private UIButton m_uiButton				= null;
	private UIDraggablePanel m_uiDragPanel	= null;
	
	private ParticleSystem m_CurrentEffect	= null;
	
	/// <summary>
	/// Captured in Init and restored in GachaResultComplete, which undoes the scrolling applied
	/// while items are revealed.
	/// </summary>
	private Vector4 m_OldClip				= Vector4.zero;
	private Vector3 m_OldPos				= Vector3.zero;
	
	/// <summary>
	/// Icon scales, one for item rewards and one for parts rewards.
	/// </summary>
	private Vector3 m_vItemSize				= new Vector3(81, 81, 1);
	private Vector3 m_vPartsSize			= new Vector3(85, 85, 1);
	
	/// <summary>
	/// Index of the next reward to reveal; OverGrid also uses it as the number of rows already
	/// placed.
	/// </summary>
	private int m_iCurrentChild				= 0;
	/// <summary>
	/// Set by the caller; if it is zero, ItemAddProcess enables dragging and the confirm button on
	/// the first frame.
	/// </summary>
	public int m_ItemListCount				{ get; set; }
	
	/// <summary>
	/// When set, GachaResultComplete clears it and also closes the parent GachaResultBefor.
	/// </summary>
	public bool m_Tiket						{ get; set; }
	
	void Start() 
	{
		Init();
	}
	
	public void Init()
	{
		m_uiGrid		= m_ObjGrid.GetComponent<UIGrid>();
		m_uiPanel		= m_ObjPanel.GetComponent<UIPanel>();
		m_uiButton		= m_ObjButton.GetComponent<UIButton>();
		m_uiDragPanel	= m_ObjPanel.GetComponent<UIDraggablePanel>();
		
		m_OldClip		= m_uiPanel.clipRange;
		m_OldPos		= m_uiPanel.transform.localPosition;
		
		UILabel lbl = m_ObjButton.transform.FindChild( "Label" ).GetComponent<UILabel>();
		lbl.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_BtnComfirm).Context;
		// Stays disabled until ItemAddProcess finds that every reward has been revealed.
		m_uiButton.isEnabled = false;
	}
	
	void Update()
	{
		ItemAddProcess();
	}
	
	/// <summary>
	/// Destroys revealed items, resets the reveal index and effect, restores the clip and position,
	/// hides this object, and then re-enables the parent's buttons.
	/// </summary>
	void GachaResultComplete()
	{
		ClearItem();
		m_iCurrentChild		= 0;
		m_CurrentEffect		= null;
		
		m_uiButton.isEnabled	= false;
		
		m_uiPanel.clipRange			= m_OldClip;
		m_uiPanel.transform.localPosition = m_OldPos;
		
		this.gameObject.SetActiveRecursively( false );
		
		GachaResultBefor bef = null;
		if ( transform.parent != null )
			bef = ((GameObject)transform.parent.gameObject).GetComponent<GachaResultBefor>();
		
		if ( bef != null )
		{
			bef.ResetButton(true);
			bef.m_bReStart = false;
			
			if ( m_Tiket ){
				m_Tiket = false;
				bef.GachaResultBeforClose();
			}
		}
	}
	
	/// <summary>
	/// Dragging is off while the reveal scrolls the panel from code; when all rewards are shown,
	/// drag and the confirm button come back on.
	/// </summary>
	void ItemAddProcess()
	{
		if ( m_ItemListCount > 0 && 
		     m_iCurrentChild < m_ItemListCount)
		{
			if ( m_CurrentEffect == null )
			{
				m_uiDragPanel.enabled	= false;
				ChangeCurrentEffect();
				return;
			}
			
			// The slot is held for the particle system's start lifetime; for example, with
			// startLifetime 1.5 the next reward appears after about 1.5 s of playback.
			if ( m_CurrentEffect.time >= m_CurrentEffect.startLifetime)
			{
				ChangeCurrentEffect();
				return;
			}
		}
		else
		{
			m_uiDragPanel.enabled	= true;
			m_uiButton.isEnabled	= true;
			return;
		}
	}
	
	/// <summary>
	/// Visible row capacity minus the current index: for clip height 400 and cellHeight 81,
	/// capacity is (int)4.93 = 4, so indices 0-3 give 4..1, index 4 gives 0 and index 5 gives -1.
	/// </summary>
	int OverGrid()
	{
		int grid_ratio_panel = (int)( m_uiPanel.clipRange.w / m_uiGrid.cellHeight );
		return (grid_ratio_panel - m_iCurrentChild);
	}
	
	void ChangeCurrentEffect()
	{
		GameObject obj		= null;
		GachaItem	script	= null;
		
		if ( m_ObjGrid != null &&  m_ObjItem != null)
			obj = AddItem( m_Gacha.CapsuleRewardList[m_iCurrentChild] );
		else
			return;
		
		if ( obj != null )
			script = obj.GetComponent<GachaItem>();
		else
		{
			// An unresolvable reward is skipped by advancing the index with no effect set, so the
			// next frame tries the following entry.
			m_iCurrentChild++;
			return;
		}
		
		if ( script != null)
			m_CurrentEffect = script.Item_Effect;
		else
			return;
		
		// Re-lays out the grid with the new child before overflow is measured.
		m_uiGrid.ignoreReposition	= false;
		m_uiGrid.Reposition();
		// Raising the panel transform and lowering clipRange.y by the same amount keeps the clip
		// window fixed on screen while the content scrolls up.
		if ( OverGrid() <= 0)
		{
			float grid_rest	= 0;
			// The first overflowing row scrolls only by the part that doesn't fit: 400 - 81*4 = 76
			// remaining, so the shift is 81 - 76 = 5.
			if ( OverGrid() == 0)
			{
				int grid_ratio_panel = (int)( m_uiPanel.clipRange.w / m_uiGrid.cellHeight );
				grid_rest = m_uiPanel.clipRange.w - ( m_uiGrid.cellHeight * grid_ratio_panel );
				grid_rest = m_uiGrid.cellHeight - grid_rest;
				Vector3 vPos = new Vector3();
				vPos.Set(	m_uiPanel.transform.localPosition.x, 
							m_uiPanel.transform.localPosition.y + grid_rest,
							m_uiPanel.transform.localPosition.z );
							
				m_uiPanel.transform.localPosition = vPos;
					
				grid_rest = m_uiPanel.clipRange.y - grid_rest;
				Vector4 vec4 = new Vector4();
				vec4.Set(	m_uiPanel.clipRange.x,
							grid_rest,
							m_uiPanel.clipRange.z,
							m_uiPanel.clipRange.w );
							
				m_uiPanel.clipRange = vec4;
			}
			else
			{
				// Each later row scrolls by a full cellHeight.
				grid_rest = m_uiPanel.clipRange.y - m_uiGrid.cellHeight;
				Vector4 vec4 = new Vector4();
				vec4.Set(	m_uiPanel.clipRange.x,
							grid_rest,
							m_uiPanel.clipRange.z,
							m_uiPanel.clipRange.w );
							
				m_uiPanel.clipRange = vec4;
				
				Vector3 vPos = new Vector3();
				vPos.Set(	m_uiPanel.transform.localPosition.x, 
							m_uiPanel.transform.localPosition.y + m_uiGrid.cellHeight,
							m_uiPanel.transform.localPosition.z );
							
				m_uiPanel.transform.localPosition = vPos;
			}
		}
		
		m_iCurrentChild++;
	}
	
	/// <summary>
	/// Instantiates m_ObjItem under the grid, fills its GachaItem display fields by reward type and
	/// applies the reward to player data. Returns null for a null info, RewardType 0 or an ID with
	/// no data entry.
	/// </summary>
	GameObject AddItem(CapsuleRewardInfo info)
	{
		if ( info == null )
			return null;
		
		if (info.RewardType == 0)
			return null;
		
		GameObject _child = null;
		if ( m_ObjGrid != null )
		{
			GachaItem script = null;
			
			GameObject child = NGUITools.AddChild(m_ObjGrid, m_ObjItem);
			if ( child != null )
			{
				script = child.GetComponent<GachaItem>();
				
				switch( (CapsuleReward)info.RewardType )
				{
				case CapsuleReward.CAPSULE_REWARD_ITEM:
				{					
					QDataGoldCapsule item = QGameDataMgr.Get.FindGoldCapsule( info.RewardID );
					if ( item == null )
						return null;
					
					script.strItemInfo2 = item.ScriptName;
					
					script.strEquip		= string.Empty;
					script.strLevel		= string.Empty;
					script.strItemInfo	= string.Empty;
					
					script.gameObject.transform.localPosition = new Vector3(script.gameObject.transform.localPosition.x, 0, script.gameObject.transform.localPosition.z);
					STOREITEM_VALUETYPE storeItemType = STOREITEM_VALUETYPE.ScoreBonus;
					// ScoreBonus acts as the "no store item" marker. ReturnID 1 instead assigns
					// TotalCount as the ticket quantity, while 5, 6 and unlisted IDs grant nothing
					// here.
					switch (item.ReturnID)
					{
						case 1:
							Global.PlayerInfo.GameTicket.Quantity = info.TotalCount;
							break;
						case 5://부스터 5단백신
						case 6://         10단백신
							break;
						case 102://마그네틱
							storeItemType = STOREITEM_VALUETYPE.MagneticRange;
							break;
						case 103://솔루션.엘릭서
							storeItemType = STOREITEM_VALUETYPE.SaveShield;
							break;
						case 105://하이퍼부스터.탕비앱
							storeItemType = STOREITEM_VALUETYPE.HyperBooster;
							break;
						case 106://보스스턴라이플.몽몽베이
							storeItemType = STOREITEM_VALUETYPE.BossStunner;
							break;
						case 107://갑오타기
							storeItemType = STOREITEM_VALUETYPE.BombOn;
							break;
						case 108://기가부스터.K04
							storeItemType = STOREITEM_VALUETYPE.GigaBooster;
							break;
						case 116:
							storeItemType = STOREITEM_VALUETYPE.SlowTime;
							break;						
					}
					
					if (storeItemType != STOREITEM_VALUETYPE.ScoreBonus)
					{
						// TotalCount is passed to the inventory for the mapped store item type.
						Global.PlayerInfo.Inventory.SetStoreItem(storeItemType, info.TotalCount);
					}
					
					// Swaps atlas only when the names differ; if several entries match, the last
					// one wins, and if none match the sprite keeps its current atlas.
					if ( script.ItemIcon_Sprite.atlas.name != item.Atlas )
					{
						for ( int i = 0 ; i < atlaslist.Length ; i++ ){
							if ( item.Atlas == atlaslist[i].name ){
								script.ItemIcon_Sprite.atlas = atlaslist[i];
							}
						}
					}
					
					script.strSpriteName = item.IconResource;
					script.ItemIcon_Sprite.transform.localScale = m_vItemSize;
					BottomUIdate();
					break;
				}
				case CapsuleReward.CAPSULE_REWARD_PARTS:
				{
					QDataPartsAbility item = QGameDataMgr.Get.FindPartsAbilityItem( info.RewardID );
					if ( item == null )
						return null;
					
					// Adds one unit per parts reward regardless of TotalCount, then re-sorts the
					// parts list.
					Global.PlayerInfo.Inventory.AddParts( info.RewardID, 1 );
					Global.PlayerInfo.Inventory.SortPartsList();
					
					script.strItemInfo	= item.ScriptName;
					script.strItemInfo2	= string.Empty;
					script.strLevel		= item.ScriptGrade;
					script.strEquip		= item.ScriptUsablePlane;
		
					// Parts icons use the GACHA_LOBBY atlas entry whenever the sprite's atlas
					// isn't named LOBBY_00.
					if ( script.ItemIcon_Sprite.atlas.name != "LOBBY_00")
					{
						script.ItemIcon_Sprite.atlas = atlaslist[(int)GACHA_ATLAS.GACHA_LOBBY];
					}
					
					script.strSpriteName = item.IconResource;
					script.ItemIcon_Sprite.transform.localScale = m_vPartsSize;
					break;
				}
				// Ticket rewards set no fields before script.Init.
				case CapsuleReward.CAPSULE_REWARD_TICKET:
				
					break;
				}
				
				script.Init();
			}
			
			_child = child;
		}
		
		return _child;
	}
	
	/// <summary>
	/// Pushes the ticket quantity to the bottom menu's star display, found by tag; any missing link
	/// skips the update.
	/// </summary>
	void BottomUIdate()
	{
		PlayerInfo _info = Global.PlayerInfo;
		if ( _info != null )
		{
			GameObject commonBottom = GameObject.FindWithTag("UI_CommonBottomMenu");
			if ( commonBottom != null)
			{
				CommonBottomMenu bottomMenu = commonBottom.GetComponent<CommonBottomMenu>();
				if ( bottomMenu != null)
				{
					bottomMenu.UpdateStar(_info.GameTicket.Quantity);
				}
			}
		}
	}
	
	/// <summary>
	/// Children are gathered first and destroyed afterwards, so the grid's transform hierarchy
	/// isn't changed while it is being enumerated.
	/// </summary>
	void ClearItem()
	{
		NGUITools.Destroy(m_CurrentEffect);
		
		ArrayList _list = new ArrayList();
		foreach( Transform child in m_uiGrid.transform)
		{
			_list.Add(child.gameObject);
		}
		
		foreach( GameObject obj in _list)
		{
			NGUITools.Destroy(obj);
		}
	}
}
