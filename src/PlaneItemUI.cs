/*
 * Drives one plane entry in a hangar list. Its setters push icon, frame, lock, favor and sale
 * state onto the NGUI sprites wired in the inspector as soon as a value changes. Selection works
 * like a radio button among PlaneItemUI siblings that share a parent: the chosen entry scales to
 * full size and the others to 0.7. Setting _BaseGroup looks up ability data and derives the frame
 * sprite from its upgrade step, so _PlaneType should already be MAINPLANE.
 */
using UnityEngine;

public class PlaneItemUI : MonoBehaviour
{
	//==================================================================================
	//	設計指引
	//	這個物件負責管理每個飛機的物件
	//	子物件包含:
	//		Item			: 飛機的icon
	//		Frame			: 飛機框框的icon
	//		Bookmark_Stack	: 飛機疊加icon
	//		Bookmark_Lock	: 飛機有鎖的icon
	//==================================================================================
	public int _Index {get; set; }				//這個飛機的對應的ID,dataIndex
	public int _ItemID { get; set; }			//顯示的ID
	public int _ItemListCount { get; set; }		

	/// <summary>
	/// An unchanged value returns early, and when no ability data exists for the group the frame
	/// sprite keeps its old name.
	/// </summary>
	public int _BaseGroup{
		get{ return BaseGroup; }
		set{
			if(BaseGroup == value){ return; }
			BaseGroup =value;
			
			QDataPlaneAbility pData = QGameDataMgr.Get.FindPlaneAbilityData(BaseGroup);
			if(pData != null){
				string spriteName = GetResourceNameByPlaneStep((CLASS_UPGRADE_STEP)pData.Step);
				_BackgroundTextureName = spriteName;
			}
		}
	}

	public bool _IsSelect { 
		get { return IsSelect; } 
		set { Set(value); }
	}

	public HangarUIManager.UI_PLANETYPE _PlaneType { get; set; }
	public string _NameTextureName { get; set; }				//文字圖片的名稱		
	public string _ItemTextureName { get {return ItemTextureName;}
		set{
			if(ItemTextureName == value){ return; }			
			ItemTextureName = value;
			if(ItemTextureSprite != null){
				ItemTextureSprite.spriteName = ItemTextureName;
			}
		}
	}
	
	public string _BackgroundTextureName {get {return BackgroundTextureName;}
		set{
			if(BackgroundTextureName == value){ return; }
			BackgroundTextureName = value;
			if(BackgroundTextureSprite != null){
				BackgroundTextureSprite.spriteName = BackgroundTextureName;
			}			
			
			// Re-running the lock setter reapplies the tint and the lock icon after the frame
			// changes.
			if(IsLock){
				_IsLock = true;
			}
		}
	}
	/// <summary>
	/// Runs even when the value is unchanged. ItemTextureSprite must be assigned, since it is
	/// tinted (151,171,215) when locked and reset to white otherwise.
	/// </summary>
	public virtual bool _IsLock { 
		get {return IsLock;}
		set{
			IsLock = value;
			if(IsLock){
				ItemTextureSprite.color = new Color32(151,171,215,255);
			}else{
				ItemTextureSprite.color = new Color(1f,1f,1f, 1f);
			}
			if(null != LockSprite && LockSprite.active != IsLock){
				NGUITools.SetActive(LockSprite, IsLock);
			}
		}

 	}
	/// <summary>
	/// A count of -1 hides the favor icon, and 0, 1 and 2 pick the three bookmark sprites. Any
	/// other count keeps the previous sprite name while the label still shows the number.
	/// FavorSprite needs a UISprite whenever the count is not -1.
	/// </summary>
	public int _FavorCount { get {return FavorCount;} 
		set{ 
			FavorCount = value;

			if(null != FavorSprite && FavorSprite.active != _IsFavor){
				NGUITools.SetActive(FavorSprite, _IsFavor);
			}

			if(_IsFavor){
				UISprite Texture = FavorSprite.GetComponent<UISprite>();
				switch(FavorCount){
				case 0:
					Texture.spriteName = "FIT_ICO_PLANE_BOOKMARK_1";
					break;
				case 1:
					Texture.spriteName = "FIT_ICO_PLANE_BOOKMARK_2";
					break;
				case 2:
					Texture.spriteName = "FIT_ICO_PLANE_BOOKMARK_3";
					break;
				}
				if(null != FavorLabel){
					FavorLabel.text = FavorCount.ToString();
				}
			}
		}
	}

	public bool _IsFavor {
		get { return FavorCount != -1; } 
	}

	/// <summary>
	/// IsSale starts true, so the first assignment of true returns early and leaves SaleSprite as
	/// the scene placed it.
	/// </summary>
	public bool _IsSale{
		get{ return IsSale; }
		set{
			if(IsSale == value){ return; }
			IsSale = value;
			if(null != SaleSprite && SaleSprite.active != value){
				NGUITools.SetActive(SaleSprite, value);
			}
		}
	}

	public UISprite ItemTextureSprite;
	public UISprite BackgroundTextureSprite;		//位置,框框
	public GameObject LockSprite;					//借物鎖著的圖片
	public GameObject FavorSprite;					//疊加到幾倍的圖片
	public GameObject SaleSprite;                   //降價的圖示
	public UILabel FavorLabel;						//疊加到幾倍的文字

	/// <summary>
	/// The parent object whose PlaneItemUI children form one selection group; it is cached on the
	/// first Set call.
	/// </summary>
	GameObject radioButtonRoot;

	/// <summary>
	/// IsSelect starts true, so an entry must be set false before a later true assignment scales it
	/// and clears its siblings.
	/// </summary>
	private bool IsSelect			= true;
	private bool IsLock 			= true;
	private bool IsSale 			= true;
	private int BaseGroup;						//(主機專用)物件類型
	private string ItemTextureName;				//物件圖片名稱
	private string BackgroundTextureName;		//背景物件名稱
	private int FavorCount;						//(主機專用)幾倍的加乘數值

	void Start()
	{
	}

	/// <summary>
	/// Acts only on a change of state. Selecting walks every PlaneItemUI under the parent, inactive
	/// ones included, and sets false on each one in the same group, so at most one stays selected.
	/// Each change tweens the scale over 0.1 seconds.
	/// </summary>
	private void Set(bool state)
	{
		if(null == radioButtonRoot){
			this.radioButtonRoot = this.gameObject.transform.parent.gameObject;
		}

		if(this._IsSelect != state){
			if(null != radioButtonRoot && state)
			{
				PlaneItemUI[] itemUI = radioButtonRoot.GetComponentsInChildren<PlaneItemUI>(true);
				for(int i=0,imax=itemUI.Length;i<imax;++i)
				{
					PlaneItemUI item = itemUI[i];
					if(item != this && item.radioButtonRoot == this.radioButtonRoot)
						item.Set(false);
				}
			}
			float scale = state ? 1f : 0.7f;
			Vector3 newScale = new Vector3(scale,scale);
			TweenScale.Begin(this.gameObject,0.1f,newScale);
			IsSelect = state;
		}
	}


	/// <summary>
	/// 取得object對應的ResourcesName
	/// </summary>
	private string GetResourceNameByPlaneStep(CLASS_UPGRADE_STEP type)
	{
		// A plane type other than main only logs an error here; a name is still returned.
		if(_PlaneType != HangarUIManager.UI_PLANETYPE.MAINPLANE)
			Debug.LogError("Type is not MainPlane");
		string ret = string.Empty;
		switch(type)
		{
		case CLASS_UPGRADE_STEP.eFirst:		ret = "FIT_MAIN_SLOT";		break;									
		case CLASS_UPGRADE_STEP.eSecond:	ret = "FIT_MAIN_SLOT_1";	break;															
		case CLASS_UPGRADE_STEP.eThird:		ret = "FIT_MAIN_SLOT_2";	break;				
		default:							ret = "FIT_MAIN_SLOT_4";	break;
		}
		return ret;
	}
	
	
	/// <summary>
	/// 取得object對應的ResourcesName
	/// </summary>
	private string GetResourcesNameByPlaneType(MAIN_PLANE_TYPE type)
	{
		// Maps a main plane type to its slot sprite, with FIT_MAIN_SLOT_1 for any type not listed.
		if(_PlaneType != HangarUIManager.UI_PLANETYPE.MAINPLANE)
			Debug.LogError("Type is not MainPlane");
		string ret = string.Empty;
		switch(type)
		{
		case MAIN_PLANE_TYPE.Saver1:		ret = "FIT_MAIN_SLOT_1";		break;									//郭芹
		case MAIN_PLANE_TYPE.SkyWing1:		ret = "FIT_MAIN_SLOT_2";		break;									//邕恩
		case MAIN_PLANE_TYPE.SilverHawk1:	ret = "FIT_MAIN_SLOT_3";		break;									//道利亞特
		case MAIN_PLANE_TYPE.Claymore1:		ret = "FIT_MAIN_SLOT_6";		break;									//克雷摩爾
		case MAIN_PLANE_TYPE.Angel1:		ret = "FIT_MAIN_SLOT_4";		break;									//天使
		case MAIN_PLANE_TYPE.Ghost1:		ret = "FIT_MAIN_SLOT_5";		break;									//古斯特
		case MAIN_PLANE_TYPE.DarkSoul1:		ret = "FIT_MAIN_SLOT_7";		break;									//諾爾科魯斯
		default:							ret = "FIT_MAIN_SLOT_1";		break;
		}

		return ret;
	}
}
