/*
 * Lays out up to five reward slots in a row. Awake records each slot's starting local x as an
 * anchor. SetItem hides every slot, restores its anchor and fills the first slots in list order.
 * It then places the used slots on anchors chosen by the list count, shifted by a fraction of the
 * first slot's icon scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardPop_ItemPostionMgr : MonoBehaviour {

	public GameObject[] Item;
	
	/// <summary>
	/// Maps slot index to starting local x. SetItemlocalPosition reads anchors 0 to 4, so layouts
	/// for up to five entries need at least five slots.
	/// </summary>
	private Dictionary<int  , float> Dic_Pos = new Dictionary<int, float>();

	void Start()
	{
	
	}

	void Awake()
	{
		Init();
	}

	private void Init()
	{
		if (Dic_Pos != null) 
		{
			for(int it = 0 ; it < Item.Length ; it ++)
			{
				if(!Dic_Pos.ContainsKey(it))
				{
					Dic_Pos.Add(it,Item[it].transform.localPosition.x);
				}
				else
				{
					Dic_Pos[it] = Item[it].transform.localPosition.x;
				}
			}
		}
	}

	private void ReSet()
	{
		for(int it = 0 ; it < Item.Length ; it ++)
		{
			Item[it].SetActive(false);
			Item[it].transform.localPosition = new Vector3(Dic_Pos[it],Item[it].transform.localPosition.y,Item[it].transform.localPosition.z);
		}
	}

	private void Test()
	{
		ItemInfo _ItemInfo = new ItemInfo();
		
		_ItemInfo.Local_Pos_Index = 0;
		_ItemInfo.UIAtl = null;
		_ItemInfo.Str_SpriteName = "XX";
		_ItemInfo.Num = 12;
		
		List<ItemInfo> _list = new List<ItemInfo>();
		
		_list.Add(_ItemInfo);
		_list.Add(_ItemInfo);
		_list.Add(_ItemInfo);
		_list.Add(_ItemInfo);
		_list.Add(_ItemInfo);
		
		SetItem(_list);
	}
	
	
	
	public class ItemInfo
	{
		public int      Local_Pos_Index;
		public UIAtlas 	UIAtl;
		public string 	Str_SpriteName;
		public int		Num;
		public string 	Name = string.Empty;
	}

	public void SetItem(List<ItemInfo> _list)
	{
		ReSet();
		
		// Offsets scale with this value. Example: at scale 100, count 2 puts slot 0 at anchor 1 +
		// 30 and slot 1 at anchor 3 - 30. Count 3 puts the slots at anchor 1 - 20, anchor 2 and
		// anchor 3 + 20.
		float _FloatPos	= Item[0].transform.FindChild("ItemSprite").gameObject.transform.localScale.x;
		
		for(int it = 0 ; it < _list.Count ; it ++)
		{
			SetItemInfoContent(Item[it],_list[it]);
		}

		// A count of 0 or above five leaves every slot at its reset position.
		switch(_list.Count)
		{
		case 1:
			SetItemlocalPosition(0,2,0);
			break;
		case 2:
			float _OneAndTwoMove = 0.3f;
			SetItemlocalPosition(0,1,_FloatPos * _OneAndTwoMove);
			SetItemlocalPosition(1,3,_FloatPos * -1 * _OneAndTwoMove);
			break;
		case 3:
			float _ThreeMove = -0.2f;
			SetItemlocalPosition(0,1,_FloatPos * _ThreeMove);
			SetItemlocalPosition(1,2,0);
			SetItemlocalPosition(2,3,_FloatPos * -1 * _ThreeMove);
			break;
		case 4:
			float _FourMove = 0.65f;
			SetItemlocalPosition(0,0,_FloatPos * _FourMove);
			SetItemlocalPosition(1,1,_FloatPos * _FourMove);
			SetItemlocalPosition(2,3,_FloatPos * -1 * _FourMove);
			SetItemlocalPosition(3,4,_FloatPos * -1 * _FourMove);
			break;
		case 5:
			SetItemlocalPosition(0,0,0);
			SetItemlocalPosition(1,1,0);
			SetItemlocalPosition(2,2,0);
			SetItemlocalPosition(3,3,0);
			SetItemlocalPosition(4,4,0);
			break;
		}
	}

	private void SetItemlocalPosition(int _ItemIndex,int _UseDic_PosIndex,float _MoveDic)
	{
		Item[_ItemIndex].transform.localPosition = new Vector3(Dic_Pos[_UseDic_PosIndex] + _MoveDic ,Item[_ItemIndex].transform.localPosition.y ,Item[_ItemIndex].transform.localPosition.z);
	}

	
	private void SetItemInfoContent(GameObject _Obj,ItemInfo _ItemInfo)
	{
		UISprite _UISprite  = _Obj.transform.FindChild("ItemSprite").GetComponent<UISprite>();
		UILabel _NumUILabel = _Obj.transform.FindChild("Num").GetComponent<UILabel>();
		UILabel _NameUILabel = _Obj.transform.FindChild("Name").GetComponent<UILabel>();
		
		_Obj.SetActive(true);
		
		// Returns early when the icon or count label is missing, leaving the slot active with its
		// previous content. The Name label is not checked.
		if(_UISprite == null || _NumUILabel == null)
		{
			Debug.LogError("SetItemInfoContent Something _____ Is Null_0");
			return;
		}
		
		// A count of 5 shows as "X 5".
		_NumUILabel.text = "X " + _ItemInfo.Num.ToString();
		_NameUILabel.text = _ItemInfo.Name.ToString();
		
		if(_ItemInfo.UIAtl != null&&_UISprite.spriteName != null)
		{
			_UISprite.atlas 		= _ItemInfo.UIAtl;
			_UISprite.spriteName 		= _ItemInfo.Str_SpriteName;
		}
		else
		{
			Debug.LogError("SetItemInfoContent Something _____ Is Null_2");
			return;
		}
	}
}
