/*
 * Shows a reward popup in one of two modes: a prop panel that lays out item icons, counts and
 * names, or a plane panel that puts a ship model, rendered to texture, into an upgrade list item.
 * On Start it checks a global flag. If a story reward is pending, it turns the reward's three
 * typed slots into item entries and opens the prop panel. Both Open methods store an optional
 * callback, which Close runs after hiding everything, stopping the effects and destroying the
 * plane list item. Icons and names come from the store data table, with ids 0 and 1 as fixed gold
 * and crystal entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class RewardPopMgr : MonoBehaviour {
	
	public GameObject AllChild;
	public GameObject Panel_Plane;
	public GameObject Panel_Prop;
	
	public RewardPop_ItemPostionMgr CS_Prop_RewardPop_ItemPostionMgr;
	
	public GameObject ClassUpgradeItemPrefab;
	
	/// <summary>
	/// Upgrade list item reused across Open_Plane calls. Close destroys it and clears this field,
	/// so the next open creates a fresh one from ClassUpgradeItemPrefab.
	/// </summary>
	private GameObject OBJ_ListItem_PlaneClassUpgrade;
	
	public Camera L_RenderToTextureCamera;
	
	public UIAtlas[] atlaslist;
	
	public ParticleSystem[] Plane_Effect;
	public ParticleSystem[] Prop_Effect;
	
	public ParticleSystem MainPlane_Effect;
	public ParticleSystem SubPlane_Effect;

	private QDataStoryRewardItem CS_QDataStoryRewardItem;

	/// <summary>
	/// Callback run at the end of Close. Each Open call replaces it, with null when no callback is
	/// passed.
	/// </summary>
	private System.Action ReceiveFun;

	public int TTTTTTTTTT = 1611;
	
	void Start()
	{
		EndFighting_IfHaveReward();
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Searches the scene by object name only while the cached component is null, so the search
	/// stops once it is found.
	/// </summary>
	private void Find_QDataStoryRewardItem_DataMgr()
	{
		if(CS_QDataStoryRewardItem == null)
		{
			GameObject go = GameObject.Find("QDataStoryRewardItem_DataMgr");
			if(go != null)
			{
				CS_QDataStoryRewardItem = go.GetComponent<QDataStoryRewardItem>();
			}
		}
	}
	
	private void EndFighting_IfHaveReward()
	{
		if (!Global.PlayerInfo._IsCanGetTheReward)
			return;

		Find_QDataStoryRewardItem_DataMgr();

		StoryRewardItem _Item = CS_QDataStoryRewardItem._Curr_StoryRewardItem;

		if(_Item !=null)
		{
			// Entries go in props first, then gold (id 0), then crystal (id 1), each group in slot
			// order 0 to 2. Example: slot 0 gold 100, slot 1 prop 107 x2, slot 2 crystal 5 gives
			// [107 x2, gold 100, crystal 5].
			List<RewardPop_ItemPostionMgr.ItemInfo> _list = new List<RewardPop_ItemPostionMgr.ItemInfo>();

			if(_Item.Type_0 == StoryRewardItem.ItemTpye.Prop)
			{
				_list.Add(SetItemInfo(_Item.Item_Id_0,_Item.Count_0));
			}
			if(_Item.Type_1 == StoryRewardItem.ItemTpye.Prop)
			{
				_list.Add(SetItemInfo(_Item.Item_Id_1,_Item.Count_1));
			}
			if(_Item.Type_2 == StoryRewardItem.ItemTpye.Prop)
			{
				_list.Add(SetItemInfo(_Item.Item_Id_2,_Item.Count_2));
			}
			
			if(_Item.Type_0 == StoryRewardItem.ItemTpye.Gold)
			{
				_list.Add(SetItemInfo(0,_Item.Count_0));
			}
			if(_Item.Type_1 == StoryRewardItem.ItemTpye.Gold)
			{
				_list.Add(SetItemInfo(0,_Item.Count_1));
			}
			if(_Item.Type_2 == StoryRewardItem.ItemTpye.Gold)
			{
				_list.Add(SetItemInfo(0,_Item.Count_2));
			}
			
			if(_Item.Type_0 == StoryRewardItem.ItemTpye.Crystal)
			{
				_list.Add(SetItemInfo(1,_Item.Count_0));
			}
			if(_Item.Type_1 == StoryRewardItem.ItemTpye.Crystal)
			{
				_list.Add(SetItemInfo(1,_Item.Count_1));
			}
			if(_Item.Type_2 == StoryRewardItem.ItemTpye.Crystal)
			{
				_list.Add(SetItemInfo(1,_Item.Count_2));
			}
			
			Open_Prop(_list);
			// Clearing the current reward keeps the same reward from popping up again on a later
			// Start.
			CS_QDataStoryRewardItem._Curr_StoryRewardItem = null;
		}
	}
	
	
	
	
	/// <summary>
	/// Chooses which inventory lookup and model setup Open_Plane uses.
	/// </summary>
	public enum EM_RewardPlaneOrSub
	{
		Reward_plane,
		Reward_Sub,
	}
	
	/// <summary>
	/// _Id is a data id looked up in the player's inventory: main ships for Reward_plane, sub ships
	/// for Reward_Sub. The main-ship branch fills id, name, class and step-up script and strips
	/// some particle effects. The sub branch sets only the name.
	/// </summary>
	public void Open_Plane(EM_RewardPlaneOrSub _em ,int _Id,System.Action _ReceiveFun = null)
	{
		AllChild.SetActive(true);
		Panel_Plane.SetActive(true);
		for(int it = 0 ;it < Plane_Effect.Length ; it ++)
		{
			Plane_Effect[it].Play();
		}
		
		ReceiveFun = null;
		if(_ReceiveFun != null)
		{
			ReceiveFun = _ReceiveFun;
		}
		
		if(_em == EM_RewardPlaneOrSub.Reward_plane)
		{
			MainPlane_Effect.Play();
			
			GameObject _Obj = OBJ_ListItem_PlaneClassUpgrade;
			if(_Obj == null)
			{
				_Obj =NGUITools.AddChild(this.gameObject,ClassUpgradeItemPrefab);
			}
			
			// Places the item at x -580 and tweens it to x 0 over 0.1 s, keeping its y and holding
			// z at -750.
			_Obj.transform.localPosition = new Vector3(-580, _Obj.transform.localPosition.y,-750f);
			
			TweenPosition.Begin(_Obj,0.1f,new Vector3(0, _Obj.transform.localPosition.y,-750f));
				
			MainShipInfo _MainShipInfo = Global.PlayerInfo.Inventory.FindMainShipByDataId(_Id);
			
			QDataPlaneAbility _QDataPlaneAbility = _MainShipInfo.Detail;
			
			if(null != _Obj)
			{
				OBJ_ListItem_PlaneClassUpgrade = _Obj;
				
				ListItem_PlaneClassUpgrade _CS_ListItem_PlaneClassUpgrade = _Obj.GetComponent<ListItem_PlaneClassUpgrade>();
				
				QRenderToTexture _QRenderToTexture = _CS_ListItem_PlaneClassUpgrade.GetComponentInChildren<QRenderToTexture>();
				
				if(_QRenderToTexture != null)
				{
					// Sizes the render-texture quad to 430 by 330 and switches its shader to
					// Unlit/Transparent only when the current one differs.
					_QRenderToTexture.transform.localScale = new Vector3(430,330,1);
					
					if(_QRenderToTexture.GetComponent<UITexture>().shader != Shader.Find("Unlit/Transparent") )
						_QRenderToTexture.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent");
				}
				
				_CS_ListItem_PlaneClassUpgrade._Id = _QDataPlaneAbility.PlaneID;
				
				_CS_ListItem_PlaneClassUpgrade._PlaneName = _QDataPlaneAbility.PlaneName;
				
				_CS_ListItem_PlaneClassUpgrade._PlaneClass = _QDataPlaneAbility.PlaneClass;
				
				_CS_ListItem_PlaneClassUpgrade._SkillScript = _QDataPlaneAbility.StepUpScript;
				
				RenderToTextureModel _RenderToTextureModel = L_RenderToTextureCamera.GetComponentInChildren<RenderToTextureModel>();
				if(_RenderToTextureModel != null)
				{
					_RenderToTextureModel.SetMainPlanePrefab(_QDataPlaneAbility.PlaneType);
					
					// Runs after SetMainPlanePrefab, so the particle objects it hides belong to
					// the model just set up under the camera.
					CloseSomeEffect(L_RenderToTextureCamera.transform,_Id);
					
					// Assigns the camera only when the list item's render texture has none yet, so
					// a reused item keeps the one it already has.
					if(_CS_ListItem_PlaneClassUpgrade.Sprite_RenderTexture.GetComponent<QRenderToTexture>().m_camera == null)
					{
						_CS_ListItem_PlaneClassUpgrade.SetRenderToTextureCamera(L_RenderToTextureCamera);
					}
				}
			}
		}
		else if(_em == EM_RewardPlaneOrSub.Reward_Sub)
		{
			SubPlane_Effect.Play();
			
			GameObject _Obj = OBJ_ListItem_PlaneClassUpgrade;
			if(_Obj == null)
			{
				_Obj =NGUITools.AddChild(this.gameObject,ClassUpgradeItemPrefab);
			}
			
			_Obj.transform.localPosition = new Vector3(-580, _Obj.transform.localPosition.y,-750f);
			
			TweenPosition.Begin(_Obj,0.1f,new Vector3(0, _Obj.transform.localPosition.y,-750f));
			
			SubShipInfo _SubShipInfo = Global.PlayerInfo.Inventory.FindSubShipByDataId(_Id);
			
			QDataSubAbility _QDataSubAbility = _SubShipInfo.Detail;
			
			if(null != _Obj)
			{
				OBJ_ListItem_PlaneClassUpgrade = _Obj;
				
				ListItem_PlaneClassUpgrade _CS_ListItem_PlaneClassUpgrade = _Obj.GetComponent<ListItem_PlaneClassUpgrade>();
				
				QRenderToTexture _QRenderToTexture = _CS_ListItem_PlaneClassUpgrade.GetComponentInChildren<QRenderToTexture>();
				
				if(_QRenderToTexture != null)
				{
					_QRenderToTexture.transform.localScale = new Vector3(430,330,1);
					
					if(_QRenderToTexture.GetComponent<UITexture>().shader != Shader.Find("Unlit/Transparent") )
						_QRenderToTexture.GetComponent<UITexture>().shader = Shader.Find("Unlit/Transparent");
				}
				
				_CS_ListItem_PlaneClassUpgrade._PlaneName = _QDataSubAbility.SubName;
				
				RenderToTextureModel _RenderToTextureModel = L_RenderToTextureCamera.GetComponentInChildren<RenderToTextureModel>();
				
				if(_RenderToTextureModel != null)
				{
					_RenderToTextureModel.SetSubPlanePrefab(_QDataSubAbility.SubType);
					
					if(_CS_ListItem_PlaneClassUpgrade.Sprite_RenderTexture.GetComponent<QRenderToTexture>().m_camera == null)
					{
						_CS_ListItem_PlaneClassUpgrade.SetRenderToTextureCamera(L_RenderToTextureCamera);
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Shows the prop panel and passes the list to the slot layout. The list length must not exceed
	/// the layout's slot count.
	/// </summary>
	public void Open_Prop(List<RewardPop_ItemPostionMgr.ItemInfo> _List,System.Action _ReceiveFun = null)
	{
		AllChild.SetActive(true);
		Panel_Prop.SetActive(true);
		
		for(int it = 0 ;it < Prop_Effect.Length ; it ++)
		{
			Prop_Effect[it].Play();
		}
		
		ReceiveFun = null;
		if(_ReceiveFun != null)
		{
			ReceiveFun = _ReceiveFun;
		}
		
		CS_Prop_RewardPop_ItemPostionMgr.SetItem(_List);
	}
	
	
	/// <summary>
	/// Opens the sub-ship mode for data id 101 with a callback that logs an error when the popup
	/// closes.
	/// </summary>
	private void Test_Open_Plane()
	{
		Open_Plane(EM_RewardPlaneOrSub.Reward_Sub,101,Test_Test);
	}
	
	
	private void Test_Open_Plane_2()
	{
		Open_Plane(EM_RewardPlaneOrSub.Reward_plane,TTTTTTTTTT);
	}
	
	/// <summary>
	/// Opens the prop panel with five entries mixing crystal, gold and store ids, which fills every
	/// layout slot.
	/// </summary>
	private void Test_Open_Prop()
	{
		List<RewardPop_ItemPostionMgr.ItemInfo> _list = new List<RewardPop_ItemPostionMgr.ItemInfo>();
		
		_list.Add(SetItemInfo(1,1));
		_list.Add(SetItemInfo(107,2));
		_list.Add(SetItemInfo(103,5));
		_list.Add(SetItemInfo(116,5));
		_list.Add(SetItemInfo(0,5));
		
		Open_Prop(_list);
	}
	
	
	private void Test_Test()
	{
		Debug.LogError("________!!!_____");
	}
	
	
	/// <summary>
	/// Ids 0 and 1 take atlaslist[0]; every other id takes atlaslist[1]. Icon and name are resolved
	/// separately, and each scans the store table.
	/// </summary>
	public RewardPop_ItemPostionMgr.ItemInfo SetItemInfo(int _ItemId, int GetCount)
	{
		RewardPop_ItemPostionMgr.ItemInfo _ItemInfo = new RewardPop_ItemPostionMgr.ItemInfo();
		
		if(_ItemId == 0 || _ItemId == 1)
		{
			_ItemInfo.UIAtl = atlaslist[0];
		}
		else
		{
			_ItemInfo.UIAtl = atlaslist[1];
		}
		
		_ItemInfo.Str_SpriteName =GetIcon(_ItemId);
		
		_ItemInfo.Num = GetCount;
		
		_ItemInfo.Name = GetName(_ItemId);
		
		return _ItemInfo;
	}
	
	
	/// <summary>
	/// Deactivates one particle child inside specific rider models, found by walking name paths
	/// under the first child of the first child of _Transform. Ids 1004, 1013, 1214 and 1313 follow
	/// rider, BusterFx, Buster_01, Particle System 5. Ids 1601 and 1611 follow rider, Buster_01,
	/// Particle System 5. Other ids change nothing. _Transform needs both child levels, or GetChild
	/// throws.
	/// </summary>
	private void CloseSomeEffect(Transform _Transform, int _PlaneId)
	{
		if(_PlaneId == 1004 || _PlaneId == 1013 || _PlaneId == 1214 || _PlaneId == 1313)
		{
			foreach(Transform LOD in _Transform.GetChild(0).GetChild(0))
			{
				if(	LOD.gameObject.name == "Rider_08_R1" || 
					LOD.gameObject.name == "Rider_09_R2" || 
					LOD.gameObject.name == "Rider_04_R2" || 
					LOD.gameObject.name == "Rider_07_R2" )
				{
					foreach(Transform N0 in LOD)
					{
						if(N0.gameObject.name == "BusterFx")
						{
							foreach(Transform N1 in N0)
							{
								if(N1.gameObject.name == "Buster_01")
								{
									foreach(Transform N2 in N1)
									{
										if(N2.gameObject.name == "Particle System 5")
										{
											N2.gameObject.SetActive(false);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else if(_PlaneId == 1601)
		{
			foreach(Transform LOD in _Transform.GetChild(0).GetChild(0))
			{
				if(	LOD.gameObject.name == "Rider_darksoul")
				{
					foreach(Transform N0 in LOD)
					{
						if(N0.gameObject.name == "Buster_01")
						{
							foreach(Transform N1 in N0)
							{
								if(N1.gameObject.name == "Particle System 5")
								{
									N1.gameObject.SetActive(false);
								}
							}
						}
					}
				}
			}
		}
		else if(_PlaneId == 1611)
		{
			foreach(Transform LOD in _Transform.GetChild(0).GetChild(0))
			{
				if(	LOD.gameObject.name == "Rider_whiteSoul")
				{
					foreach(Transform N0 in LOD)
					{
						if(N0.gameObject.name == "Buster_01")
						{
							foreach(Transform N1 in N0)
							{
								if(N1.gameObject.name == "Particle System 5")
								{
									N1.gameObject.SetActive(false);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Hides and stops everything before running the callback, so the callback sees the popup
	/// already closed.
	/// </summary>
	public void Close()
	{
		AllChild.SetActive(false);
		Panel_Plane.SetActive(false);
		Panel_Prop.SetActive(false);
		
		for(int it = 0 ;it < Plane_Effect.Length ; it ++)
		{
			Plane_Effect[it].Stop();
		}
		
		MainPlane_Effect.Stop();
		SubPlane_Effect.Stop();
		
		for(int it = 0 ;it < Prop_Effect.Length ; it ++)
		{
			Prop_Effect[it].Stop();
		}
		
		if(OBJ_ListItem_PlaneClassUpgrade)
		{
			Destroy(OBJ_ListItem_PlaneClassUpgrade);
			OBJ_ListItem_PlaneClassUpgrade = null;
		}
		
		
		if(ReceiveFun != null)
		{
			ReceiveFun();
		}
	}
	
	private void OnReceiveClick()
	{
		Close();
	}
	
	
	/// <summary>
	/// Resolves an icon name in this order: fixed names for ids 0 and 1, then the first store entry
	/// whose StoreItemID matches, then a main ship with that data id, else an empty string.
	/// </summary>
	private string GetIcon(int _id)
	{
		if(_id == 0)
		{
			return "ICON_GOLD";
		}
		else if(_id == 1)
		{
			return "ICON_CRYSTAL";
		}
		
		DataTableType dataTableType = null;
        dataTableType = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        foreach (QDataBase data in dataTableType.Values)
        {
            QDataStore back = (QDataStore)data;
            if (back.StoreItemID == _id)
            {
                return back.Icon_Resource;
            }
        }
		
		MainShipInfo _MainShipInfo = Global.PlayerInfo.Inventory.FindMainShipByDataId(_id);
		
		if( _MainShipInfo != null)
		{
			return _MainShipInfo.Detail.Icon_Resource;
		}
		
		name = string.Empty;
		return string.Empty;
	}
	
	/// <summary>
	/// Uses the same order as GetIcon but without the ship lookup, so ship ids get an empty name.
	/// </summary>
	private string GetName(int _id)
	{
		if(_id == 0)
		{
			return "金币";
		}
		else if(_id == 1)
		{
			return "钻石";
		}
		
		DataTableType dataTableType = null;
        dataTableType = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        foreach (QDataBase data in dataTableType.Values)
        {
            QDataStore back = (QDataStore)data;
            if (back.StoreItemID == _id)
            {
                return back.GoodsName;
            }
        }
		
		return string.Empty;
	}
}
