/*
 * Holds the player's owned main ships, sub ships, store items and parts in dictionaries keyed by
 * index or ID, along with a per-category table of sale entries and per-grade parts combine costs.
 * Data enters through the Add, SetStoreItem, AddParts and AddConfigInfo calls, and lookups return
 * null, 0 or -1 when a key is missing. Prices and sale percentages are worked out by pairing a
 * stored SaleRule index with game data tables from QGameDataMgr. init_config_info must run before
 * any sale lookup, because the sale dictionaries start out null. Favorite slots are kept in step
 * with Global.FavorDataMng.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

public class Inventory
{
	private Dictionary<int, MainShipInfo> mainShipList;
	private Dictionary<int, SubShipInfo> subShipList;
	private Dictionary<int, ItemInfo> itemList;
	private Dictionary<int, PartsAbilityInfo> partsList;
	/// <summary>
	/// Combine costs per parts grade, set through SetPartsCombineCost; a grade that was never set
	/// reads as 0.
	/// </summary>
	private int partsCombineCostB;
	private int partsCombineCostA;
	private int partsCombineCostS;
	private int partsCombineCostR;
	/// <summary>
	/// Each value indexes sale_info_dictionary, and max is the array length rather than a real
	/// category.
	/// </summary>
	public enum SALE_CATEGORY
	{
		InApp,
		Store,
		MainBuy,
		SubBuy,
		MainAbility,
		MainWeapon,
		MainBomb,
		SubAbility,
		MainUp1,
		MainUp2,
		SubUp,
		max
	};
	/// <summary>
	/// One dictionary per SALE_CATEGORY, keyed by table ID; the slots stay null until
	/// init_config_info fills them, so any sale lookup before that call throws.
	/// </summary>
	public Dictionary<int, SaleInfo>[] sale_info_dictionary = new Dictionary<int, SaleInfo>[(int)SALE_CATEGORY.max];

	public Inventory()
	{
		this.mainShipList = new Dictionary<int, MainShipInfo>();
		this.subShipList = new Dictionary<int, SubShipInfo>();
		this.itemList = new Dictionary<int, ItemInfo>();
		this.partsList = new Dictionary<int, PartsAbilityInfo>();
	}

	/// <summary>
	/// Returns one more than the largest sub ship key, so an empty list gives 1 and keys 3 and 7
	/// give 8; main ships are not considered.
	/// </summary>
	public int GetNextIDX()
	{
		int maxOfidx = 0;
		foreach( KeyValuePair<int, SubShipInfo> pair in this.subShipList )
		{
			if( pair.Key > maxOfidx )
			{
				maxOfidx = pair.Key;
			}
		}

		return maxOfidx + 1;
	}

	/// <summary>
	/// Dictionary.Add throws if a ship with the same Idx is already stored. An unlocked ship counts
	/// as bought and takes its favorite slot from the favor data.
	/// </summary>
	public void Add( MainShipInfo mainShip )
	{
		this.mainShipList.Add( mainShip.Idx, mainShip );
		mainShip.IsBuy = !mainShip.IsLocked;
		if( mainShip.IsLocked == false )
		{
			int favarit_count = Global.FavorDataMng.IsFavorData(mainShip.Idx);
			mainShip.FavorCount = favarit_count;
		}
	}

	/// <summary>
	/// Builds a MainShipInfo from the plane ability table and the flight's weapon, ability and bomb
	/// level IDs, then stores it through Add(MainShipInfo); an unknown FlightID is logged and
	/// nothing is added.
	/// </summary>
	public void Add( MainFlightInfo mainShip )
	{
		// 플레이어 플레인
		QDataPlaneAbility playerPlane = QGameDataMgr.Get.FindPlaneAbilityData( mainShip.FlightID );
		if( playerPlane == null )
		{
			Debug.LogError( string.Format("MainFlight can't found: {0}", mainShip.FlightID) );
			return;
		}

		MainShipInfo _mainShip = PlayerInfoHelper.CreateMainShip( mainShip.IDX, playerPlane.PlaneType, mainShip.WeaponLevelID, mainShip.AbilityLevelID, mainShip.BombLevelID );
		this.Add( _mainShip );
	}

	public void Add( SubShipInfo subShip )
	{
		this.subShipList.Add( subShip.Idx, subShip );
	}

	public void Clear()
	{
		this.mainShipList.Clear();
		this.subShipList.Clear();
		this.itemList.Clear();
		this.partsList.Clear();
	}

	public MainShipInfo FindMainShip( int idx )
	{
		if( this.mainShipList.ContainsKey( idx ) )
		{
			return this.mainShipList[idx];
		}

		return null;
	}

	/// <summary>
	/// Searches by table Id rather than Idx; when several ships share an Id, the one the dictionary
	/// enumerates first is returned.
	/// </summary>
	public MainShipInfo FindMainShipByDataId( int id )
	{
		MainShipInfo info  = this.mainShipList
								.Where( p => p.Value.Id == id )
								.Select( p => p.Value )
								.FirstOrDefault();

		if( info != null )
		{
			return info;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the first owned ship whose plane type matches, or null when none does.
	/// </summary>
	public MainShipInfo FindMainShipByType( MAIN_PLANE_TYPE planeType )
	{
		MainShipInfo info  = this.mainShipList
			.Where( p => p.Value.Detail.PlaneType == planeType)
				.Select( p => p.Value )
				.FirstOrDefault();
		
		if( info != null )
		{
			return info;
		}
		else
		{
			return null;
		}
	}

	public SubShipInfo FindSubShip( int idx )
	{
		// Idx 0 is treated as no sub ship and returns null without a lookup.
		if( idx == 0 )
		{
			return null;
		}

		if( this.subShipList.ContainsKey( idx ) )
		{
			return this.subShipList[idx];
		}

		return null;
	}

	public SubShipInfo FindSubShipByDataId( int id )
	{
		SubShipInfo info  = this.subShipList
								.Where( p => p.Value.Id == id )
								.Select( p => p.Value )
								.FirstOrDefault();
		if( info != null )
		{
			return info;
		}
		else
		{
			return null;
		}
	}

	public void Remove( MainShipInfo mainShipInfo )
	{
		this.RemoveMainShip( mainShipInfo.Idx );
	}

	/// <summary>
	/// An index that is not present is ignored rather than thrown on.
	/// </summary>
	public void RemoveMainShip( int mainShipIdx )
	{
		if( null != FindMainShip(mainShipIdx)  )
		{
			this.mainShipList.Remove( mainShipIdx );
		}
	}

	public void Remove( SubShipInfo subshipInfo )
	{
		this.RemoveSubShip( subshipInfo.Idx );
	}

	public void RemoveSubShip( int subShipIdx )
	{
		if( null != this.FindSubShip( subShipIdx ) )
		{
			this.subShipList.Remove( subShipIdx );
		}
	}

	/// <summary>
	/// Returns a new list on each call, so adding to or removing from it does not change the
	/// inventory.
	/// </summary>
	public List<MainShipInfo> MainShipList
	{
		get
		{
			return new List<MainShipInfo>( this.mainShipList.Values );
		}
	}

	public List<SubShipInfo> SubShipList
	{
		get
		{
			return new List<SubShipInfo>( this.subShipList.Values );
		}
	}

	/// <summary>
	/// Counts unlocked main ships by reading the global player inventory rather than this instance.
	/// </summary>
	public int AvalidMainShipCount
	{
		get
		{
			int count = 0;
			foreach( MainShipInfo item in Global.PlayerInfo.Inventory.MainShipList )
			{
				if( !item.IsLocked ) count++;
			}

			return count;
		}
	}

	public List<ItemInfo> ItemList
	{
		get
		{
			return new List<ItemInfo>( this.itemList.Values );
		}
	}

    /// <summary>
    /// Sets the stack count of a storage item. For an owned item, a negative count removes it and
    /// any other count replaces the quantity; for a new item, a count of zero or less is stored as
    /// 0. After the change, every object tagged UIShopItem that has an ItemStore is asked to
    /// refresh its slot. An unknown item type is logged and nothing changes.
    /// </summary>
    public void SetStoreItem(STOREITEM_VALUETYPE itemType, int NumOfItems)
    {
        STORE_RETURN_TYPE storePurchaseType = STORE_RETURN_TYPE.StorageItem;
        QDataStoreItem item = QGameDataMgr.Get.FindStoreItemData(storePurchaseType, itemType);
        if (item == null)
        {
            Debug.LogError(string.Format("StoreItem not found: {0}", itemType.ToString()));
            return;
        }

        // 아이템 교체
        ItemInfo rstStoreItem = this.FindStoreItem(item.ItemID);
        if (rstStoreItem != null)
        {
            if (NumOfItems < 0)
                this.RemoveStoreItem(item.ItemID);
            else
                rstStoreItem.Quantity = NumOfItems;
        }
        else
        {
            if (NumOfItems <= 0) NumOfItems = 0;

            rstStoreItem = new ItemInfo();
            rstStoreItem.Quantity = NumOfItems;
            rstStoreItem.Id = item.ItemID;
            itemList.Add(rstStoreItem.Id, rstStoreItem);
        }

        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("UIShopItem");
        if (gameObjects != null)
        {
            foreach (GameObject gameObject in gameObjects)
            {
                ItemStore item_store = gameObject.GetComponent<ItemStore>();
                if (null != item_store)
                    item_store.UpdateItemSlot();
            }
        }
    }

	public ItemInfo FindStoreItem(int ItemId)
	{
		if( this.itemList.ContainsKey(ItemId) )
		{
			return this.itemList[ItemId];
		}

		return null;
	}

	/// <summary>
	/// Resolves the store item ID from the return and value types, then returns the quantity held
	/// in the global player inventory; a missing table entry logs an error and gives 0, and so does
	/// an item that is not owned.
	/// </summary>
	public int FindStoreItemDataQuality(STORE_RETURN_TYPE returnType, STOREITEM_VALUETYPE valueType)
	{
		QDataStoreItem storeItem = QGameDataMgr.Get.FindStoreItemData( returnType, valueType );
		if( storeItem == null )
		{
			Debug.LogError("res_start : QDataStoreItem not found error");
			return 0;
		}

		ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem( storeItem.ItemID );
		if( item != null )
		{
			return item.Quantity;
		}

		return 0;
	}

	private void RemoveStoreItem(int ItemId)
	{
		itemList.Remove(ItemId);
	}

    /// <summary>
    /// Sets the expiry of a period item. An owned item whose expiry has already passed is removed,
    /// and otherwise its expiry is replaced. A new item is added only if its expiry is not yet
    /// past.
    /// </summary>
    public void SetStoreItem(STOREITEM_VALUETYPE itemType, DateTime ExpiredTime)
    {
        STORE_RETURN_TYPE storePurchaseType = STORE_RETURN_TYPE.PeriodItem;
        QDataStoreItem item = QGameDataMgr.Get.FindStoreItemData(storePurchaseType, itemType);
        if (item == null)
        {
            Debug.LogError(string.Format("StoreItem not found: {0}", itemType.ToString()));
            return;
        }

        // 아이템 교체
        ItemInfo rstStoreItem = this.FindStoreItem(item.ItemID);
        if (rstStoreItem != null)
        {
            DateTime now = DateTime.Now;
            // CompareTo returns 1 only when now is later than ExpiredTime, so an expiry equal to
            // now still counts as valid.
            if (now.CompareTo(ExpiredTime) == 1)
                RemoveStoreItem(item.ItemID);
            else
                rstStoreItem.expiredDate = ExpiredTime;
        }
        else
        {
            DateTime now = DateTime.Now;
            if (now.CompareTo(ExpiredTime) == 1)
                return;

            rstStoreItem = new ItemInfo();
            rstStoreItem.expiredDate = ExpiredTime;
            rstStoreItem.Id = item.ItemID;
            itemList.Add(rstStoreItem.Id, rstStoreItem);
        }
    }

	public bool coupon_enable
	{
		get;
		set;
	}

	public bool direct_billing_enable
	{
		get;
		set;
	}

	/// <summary>
	/// Resets both billing flags and gives each sale category a fresh empty dictionary; call this
	/// before AddConfigInfo or any sale query.
	/// </summary>
	public void init_config_info()
	{
		coupon_enable = false;
		direct_billing_enable = false;

		for(int i = 0; i < (int)SALE_CATEGORY.max; ++i)
		{
			sale_info_dictionary[i] = new Dictionary<int, SaleInfo>();
			sale_info_dictionary[i].Clear();
		}
	}

	/// <summary>
	/// Registers one sale entry. PriceRule is 1-based, with 0 or less meaning no sale, so PriceRule
	/// 3 is stored as SaleRule 2. info.Type indexes the category array directly, and a repeated
	/// TableID in the same category makes Dictionary.Add throw.
	/// </summary>
	public void AddConfigInfo(ShopInfo info)
	{
		if(info.PriceRule <= 0)
			return;

		Debug.Log(((Inventory.SALE_CATEGORY)info.Type) + "/" + info.TableID + "/" + info.PriceRule);

		SaleInfo sale_info = new SaleInfo();
		sale_info.TableID = info.TableID;			///<! 테이블 ID
		sale_info.SaleRule = info.PriceRule-1;		///<! 할인 결과

		bool bInsert = true;
		if(info.Type == 0)
		{
		}

		if( bInsert )
			sale_info_dictionary[(int)info.Type].Add(info.TableID, sale_info);
	}

	public SaleInfo Find_Sale_Info(SALE_CATEGORY eType, int table_id)
	{
		if(sale_info_dictionary[(int)eType].ContainsKey(table_id))
		{
			return sale_info_dictionary[(int)eType][table_id];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the price for a table row in the given category: the entry at SaleRule in that row's
	/// sale array when a sale exists, or else its normal price. A SaleRule below 0 or above the
	/// length of QDataPlaneAbility.SaleArray returns 0. InApp and Store return -1, and so does a
	/// table ID with no data row. Example: MainBuy with SaleRule 1 returns UnLockPriceSale[1].
	/// </summary>
	public int FindSaleMoney(SALE_CATEGORY eType, int table_id)
	{
		SaleInfo sale_info = null;
		if(sale_info_dictionary[(int)eType].ContainsKey(table_id))
		{
			sale_info = sale_info_dictionary[(int)eType][table_id];
		}

		bool bExistSale = (null != sale_info);
		if( bExistSale )
		{
			if(sale_info.SaleRule < 0 || sale_info.SaleRule > QDataPlaneAbility.SaleArray.Length )
			{
				Debug.Log(string.Format("SaleRule이 범위를 범위를 넘었습니다..SaleRule ::{0}", sale_info.SaleRule));
				return 0;
			}
		}

		switch(eType)
		{
			case SALE_CATEGORY.InApp:		/// 인앱
			case SALE_CATEGORY.Store:		/// 상점
				break;
			case SALE_CATEGORY.MainBuy:		/// 비행기 구매
			{
				QDataPlaneAbility ability = QGameDataMgr.Get.FindPlaneAbilityData(table_id);
				if(ability != null)
				{
					return bExistSale ? ability.UnLockPriceSale[sale_info.SaleRule] : ability.UnLockPrice;
				}
				break;
			}
			case SALE_CATEGORY.SubBuy:		/// 보조기 구매
			{
				QDataSubAbility ability = QGameDataMgr.Get.FindSubAbilityData(table_id);
				if(ability != null)
				{
					return bExistSale ? ability.PriceSale[sale_info.SaleRule] : ability.Price;
				}
				break;
			}
			case SALE_CATEGORY.MainAbility:	/// 날개 능력치
			{
				QDataUpGradeAbility ability = QGameDataMgr.Get.FindUpgradeAbilityData(table_id);
				if(ability != null)
				{
					return bExistSale ? ability.RequireCoreSale[sale_info.SaleRule] : ability.RequireCore;
				}
				break;
			}
			case SALE_CATEGORY.MainWeapon:	/// 무기 능력치
			{
				QDataUpGradeWeapon weapon = QGameDataMgr.Get.FindUpgradeWeaponData(table_id);
				if(weapon != null)
				{
					return bExistSale ? weapon.RequireCoreSale[sale_info.SaleRule] : weapon.RequireCore;
				}
				break;
			}
			case SALE_CATEGORY.MainBomb:	/// 폭탄 능력치
			{
				QDataUpGradeBomb bomb = QGameDataMgr.Get.FindUpgradeBombData(table_id);
				if(bomb != null)
				{
					return bExistSale ? bomb.RequireCoreSale[sale_info.SaleRule] : bomb.RequireCore;
				}
				break;
			}
			case SALE_CATEGORY.SubAbility:	/// 보조기 능력치
			{
				QDataUpGradeSub sub = QGameDataMgr.Get.FindUpgradeSubData(table_id);
				if(sub != null)
				{
					return bExistSale ? sub.RequireCoreSale[sale_info.SaleRule] : sub.RequireCore;
				}
				break;
			}
			case SALE_CATEGORY.MainUp1:		/// 메인 클래스1 업
			{
				QDataPlaneAbility ability = QGameDataMgr.Get.FindPlaneAbilityData(table_id);
				if(ability != null)
				{
					// Class-up prices form a two-row table: row 0 serves MainUp1 and row 1 serves
					// MainUp2.
					return bExistSale ? ability.StepUpPriceSale[0, sale_info.SaleRule] : ability.StepUpPrice[0];
				}
				break;
			}
			case SALE_CATEGORY.MainUp2:		/// 메인 클래스2 업
			{
				QDataPlaneAbility ability = QGameDataMgr.Get.FindPlaneAbilityData(table_id);
				if(ability != null)
				{
					return bExistSale ? ability.StepUpPriceSale[1, sale_info.SaleRule] : ability.StepUpPrice[1];
				}
				break;
			}
			case SALE_CATEGORY.SubUp:		/// 보조기 클래스 업
			{
				QDataSubAbility ability = QGameDataMgr.Get.FindSubAbilityData(table_id);
				if(ability != null)
				{
					return bExistSale ? ability.StepUpPriceSale[sale_info.SaleRule] : ability.StepUpPrice;
				}
				break;
			}
		}

		return -1;
	}

	/// <summary>
	/// Takes the highest SaleRule among the ship's two class-up entries and all of its ability,
	/// bomb and weapon upgrade entries, then converts it to a percentage; -1 means no sale and maps
	/// to 0. Example: class1 at 1 and a weapon entry at 3 give index 3, so 30 is returned.
	/// </summary>
	public int MainPlaneMaxUpgradeAndClass(MainShipInfo ship)
	{
		int saleIndex = -1;

		int class1 = FindClassUpSale(Inventory.SALE_CATEGORY.MainUp1, ship.Id);
		int class2 = FindClassUpSale(Inventory.SALE_CATEGORY.MainUp2, ship.Id);

		int parts_ability = FindPartsAbilitySale(ship);
		int parts_bomb = FindPartsBombSale(ship);
		int parts_weapon = FindPartsWeaponSale(ship);

		saleIndex = Mathf.Max(saleIndex, class1);
		saleIndex = Mathf.Max(saleIndex, class2);
		saleIndex = Mathf.Max(saleIndex, parts_ability);
		saleIndex = Mathf.Max(saleIndex, parts_bomb);
		saleIndex = Mathf.Max(saleIndex, parts_weapon);

		return get_salerate(saleIndex);
	}

	/// <summary>
	/// Works like the main ship version, over the sub ship's class-up entry and its ability upgrade
	/// entries.
	/// </summary>
	public int SubPlaneMaxUpgradeAndClass(SubShipInfo ship)
	{
		int saleIndex = -1;

		int sale = FindClassUpSale(Inventory.SALE_CATEGORY.SubUp, ship.Id);
		int upgrade = FindSubAbilitySale(ship);

		saleIndex = Mathf.Max(saleIndex, sale);
		saleIndex = Mathf.Max(saleIndex, upgrade);

		return get_salerate(saleIndex);
	}

	/// <summary>
	/// Only the class-up categories are keyed by ship Id; any other type returns -1.
	/// </summary>
	int FindClassUpSale(Inventory.SALE_CATEGORY type, int shipID)
	{
		if( (type == Inventory.SALE_CATEGORY.MainUp1) || (type == Inventory.SALE_CATEGORY.MainUp2) || (type == Inventory.SALE_CATEGORY.SubUp))
		{
			SaleInfo sale_info = Find_Sale_Info(type, shipID);
			if(sale_info != null)
			{
				return sale_info.SaleRule;
			}
		}
		return -1;
	}

	/// <summary>
	/// Scans the whole sub upgrade table for rows of this sub ship and keeps the highest SaleRule
	/// among their SubAbility entries, keyed by UpgradeID; returns -1 when none match. Each row is
	/// cast to QDataUpGradeSub, so the table must hold only that type.
	/// </summary>
	int FindSubAbilitySale(SubShipInfo ship)
	{
		int result = -1;

		DataTableType tbl = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eUpgradeSub);
		foreach(QDataBase kv in tbl.Values)
		{
			QDataUpGradeSub upgradeSub = (QDataUpGradeSub)kv;
			if(upgradeSub.SubID == ship.Id)
			{
				SaleInfo sale_info = Find_Sale_Info(Inventory.SALE_CATEGORY.SubAbility, upgradeSub.UpgradeID);
				if(sale_info != null)
				{
					result = Mathf.Max(result, sale_info.SaleRule);
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Runs the same scan over the ability upgrade table, matching PlaneID and looking up
	/// MainAbility entries by PartsID.
	/// </summary>
	int FindPartsAbilitySale(MainShipInfo ship)
	{
		int result = -1;
		
		DataTableType tbl = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eUpgradeAbility);
		foreach(QDataBase kv in tbl.Values)
		{
			QDataUpGradeAbility upgradePlane = (QDataUpGradeAbility)kv;
			if(upgradePlane.PlaneID == ship.Id)
			{
				SaleInfo sale_info = Find_Sale_Info(Inventory.SALE_CATEGORY.MainAbility, upgradePlane.PartsID);
				if(sale_info != null)
				{
					result = Mathf.Max(result, sale_info.SaleRule);
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Runs the same scan over the weapon upgrade table, looking up MainWeapon entries by PartsID.
	/// </summary>
	int FindPartsWeaponSale(MainShipInfo ship)
	{
		int result = -1;
		
		DataTableType tbl = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon);
		foreach(QDataBase kv in tbl.Values)
		{
			QDataUpGradeWeapon upgradePlane = (QDataUpGradeWeapon)kv;
			if(upgradePlane.PlaneID == ship.Id)
			{
				SaleInfo sale_info = Find_Sale_Info(Inventory.SALE_CATEGORY.MainWeapon, upgradePlane.PartsID);
				if(sale_info != null)
				{
					result = Mathf.Max(result, sale_info.SaleRule);
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Runs the same scan over the bomb upgrade table, looking up MainBomb entries by PartsID.
	/// </summary>
	int FindPartsBombSale(MainShipInfo ship)
	{
		int result = -1;
		
		DataTableType tbl = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eUpgradeBomb);
		foreach(QDataBase kv in tbl.Values)
		{
			QDataUpGradeBomb upgradePlane = (QDataUpGradeBomb)kv;
			if(upgradePlane.PlaneID == ship.Id)
			{
				SaleInfo sale_info = Find_Sale_Info(Inventory.SALE_CATEGORY.MainBomb, upgradePlane.PartsID);
				if(sale_info != null)
				{
					result = Mathf.Max(result, sale_info.SaleRule);
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Returns false for every category, so the Crystal branches and IsStoreSale get false from
	/// this overload.
	/// </summary>
	public bool IsEnableSale(SALE_CATEGORY eType)
	{
		return false;
	}

	/// <summary>
	/// Crystal defers to the in-app category. Star matches store rows that return stars, and any
	/// other kind matches core rows. Returns true as soon as one Store sale entry's store data has
	/// that return type.
	/// </summary>
	public bool IsEnableSale(SHOP_KIND eKind)
	{
		if(eKind == SHOP_KIND.Crystal)
		{
			return IsEnableSale(SALE_CATEGORY.InApp);
		}

		STORE_RETURN_TYPE return_type = STORE_RETURN_TYPE.Core;
		if(eKind == SHOP_KIND.Star)
		{
			return_type = STORE_RETURN_TYPE.Star;
		}
		foreach(KeyValuePair<int, SaleInfo> kv in sale_info_dictionary[(int)SALE_CATEGORY.Store])
		{
			QDataStore dataPurchase = QGameDataMgr.Get.FindStoreData(kv.Value.TableID);
			if(dataPurchase != null && dataPurchase.ReturnType == return_type)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the same matching as IsEnableSale(SHOP_KIND) and keeps the highest SaleRule. The search
	/// starts at 0, so with no matching entry the result is get_salerate(0), which is 5.
	/// </summary>
	public int SaleRate(SHOP_KIND eKind)
	{
		if(eKind == SHOP_KIND.Crystal)
		{
			return SaleRate(SALE_CATEGORY.InApp);
		}

		STORE_RETURN_TYPE return_type = STORE_RETURN_TYPE.Core;
		if(eKind == SHOP_KIND.Star)
		{
			return_type = STORE_RETURN_TYPE.Star;
		}

		int sale_index = 0;
		foreach(KeyValuePair<int, SaleInfo> kv in sale_info_dictionary[(int)SALE_CATEGORY.Store])
		{
			QDataStore dataPurchase = QGameDataMgr.Get.FindStoreData(kv.Value.TableID);
			if(dataPurchase != null && dataPurchase.ReturnType == return_type)
			{
				sale_index = Mathf.Max(sale_index, kv.Value.SaleRule);
			}
		}
		
		return get_salerate(sale_index);
	}

    /// <summary>
    /// Highest SaleRule in one category, starting from 0, turned into a percentage.
    /// </summary>
    public int SaleRate(SALE_CATEGORY eType)
    {
        int sale_index = 0;
        foreach (KeyValuePair<int, SaleInfo> kv in sale_info_dictionary[(int)eType])
        {
            sale_index = Mathf.Max(sale_index, kv.Value.SaleRule);
        }

        return get_salerate(sale_index);
    }
	
	/// <summary>
	/// Maps a 0-based SaleRule to a discount percentage; index -1, used for no sale, and any value
	/// above 4 give 0.
	/// </summary>
	public int get_salerate(int index)
	{
		switch(index)
		{
		case 0: return 5;
		case 1: return 10;
		case 2: return 20;
		case 3: return 30;
		case 4: return 50;
		default: return 0;
		}
	}

	/// <summary>
	/// Matches on the store data's StoreItemID, whereas IsItemSale matches the sale key itself.
	/// </summary>
	public bool IsStoreItemSale(int store_item_id, SALE_CATEGORY eType = SALE_CATEGORY.Store)
	{
		foreach(KeyValuePair<int, SaleInfo> kv in sale_info_dictionary[(int)eType])
		{
			QDataStore dataPurchase = QGameDataMgr.Get.FindStoreData(kv.Value.TableID);
			if(dataPurchase != null && dataPurchase.StoreItemID == store_item_id)
			{
				return true;
			}
		}

		return false;
	}

	public bool IsItemSale(int store_id, SALE_CATEGORY eType = SALE_CATEGORY.Store)
	{
		return sale_info_dictionary[(int)eType].ContainsKey(store_id);
	}

	public bool IsStoreSale()
	{
		bool isSale = IsEnableSale(SALE_CATEGORY.InApp);
		if(isSale)
			return isSale;

		isSale = IsEnableSale(SALE_CATEGORY.Store);
		if(isSale)
			return isSale;

		return false;
	}

	/// <summary>
	/// Checks the first three CommonBottomMenu.EventType values in order and stops at the first
	/// shop that has a sale.
	/// </summary>
	public bool IsTotalShopSale()
	{
		for(int i = 0; i < 3; ++i)
		{
			bool bTotalSale = IsShopSale((CommonBottomMenu.EventType)i);
			if(bTotalSale)
				return bTotalSale;
		}

		return false;
	}


	public bool IsShopSale(CommonBottomMenu.EventType shop_type)
	{
		if(shop_type == CommonBottomMenu.EventType.Event_CrystalBuy)
		{
			return IsEnableSale(SALE_CATEGORY.InApp);
		}

        // Event types other than core and star purchases look for Store sales on storage items.
        STORE_RETURN_TYPE return_type = STORE_RETURN_TYPE.StorageItem;
		if(shop_type == CommonBottomMenu.EventType.Event_CoreBuy)
		{
			return_type = STORE_RETURN_TYPE.Core;
		}
		else if(shop_type == CommonBottomMenu.EventType.Event_StarBuy)
		{
			return_type = STORE_RETURN_TYPE.Star;
		}
		foreach(KeyValuePair<int, SaleInfo> kv in sale_info_dictionary[(int)SALE_CATEGORY.Store])
		{
			QDataStore dataPurchase = QGameDataMgr.Get.FindStoreData(kv.Value.TableID);
			if(dataPurchase != null && dataPurchase.ReturnType == return_type)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// removeFavorCount is the favorite slot being cleared. Its ship gets FavorCount -1, then the
	/// favor data is rebuilt from every ship still in a slot, with slots above the removed one
	/// moved down by one, and then saved. Example: ships in slots 1, 2 and 3 with slot 2 removed
	/// end up in slots 1 and 2. A slot that matches no owned ship leaves everything unchanged.
	/// </summary>
	public void RefreshFavor(int removeFavorCount)
	{
		int rm_idx = Global.FavorDataMng.FindFavorIndex(removeFavorCount);
		MainShipInfo info = FindMainShip(rm_idx);
		if(info == null)
			return;

		info.FavorCount = -1;
		
		Global.FavorDataMng.ResetFavor();
		foreach( MainShipInfo item in Global.PlayerInfo.Inventory.MainShipList )
		{
			// 즐겨찾기를 갖고 있지 않으면 통과
			if( item.FavorCount == -1 ) continue;

			if( removeFavorCount < item.FavorCount )
				item.FavorCount = item.FavorCount - 1;
			
			Global.FavorDataMng.SetFavor(item.FavorCount, item.Idx);
		}
		Global.FavorDataMng.SaveData();
	}

	#region Parts

	public List<PartsAbilityInfo> PartsAbilityList
	{
		get
		{
			return new List<PartsAbilityInfo>( this.partsList.Values );
		}
	}

	/// <summary>
	/// Adds count to an owned part or creates a new entry for it; a count of 0, or a part ID with
	/// no ability data, does nothing.
	/// </summary>
	public void AddParts( int partsID, int count = 1 )
	{
		if( count == 0 )
		{
			return;
		}

		QDataPartsAbility partsData = QGameDataMgr.Get.FindPartsAbilityItem( partsID );
		if( partsData == null )
		{
			return;
		}

		PartsAbilityInfo partsInfo = this.FindParts( partsID );
		if( partsInfo != null )
		{
			partsInfo.Quantity += count;
		}
		else
		{
			partsInfo = new PartsAbilityInfo();
			partsInfo.Id = partsID;
			partsInfo.Quantity = count;
			this.partsList.Add( partsID, partsInfo );
		}
	}

	/// <summary>
	/// Rebuilds the parts dictionary in the order of the game data parts list and stops once every
	/// owned part has been placed; owned IDs absent from that list are not carried over.
	/// </summary>
	public void SortPartsList()
	{
		Dictionary<int, PartsAbilityInfo> SortList = new Dictionary<int, PartsAbilityInfo>();

		ArrayList partsList = QGameDataMgr.Get.AllPartsList();
		foreach( QDataPartsAbility partsData in partsList )
		{
			PartsAbilityInfo info = FindParts( partsData.PartsID );
			if( null != info )
			{
				SortList.Add( partsData.PartsID, info );
			}

			if( SortList.Count == this.partsList.Count )
			{
				break;
			}
		}

		this.partsList = SortList;
	}

	public PartsAbilityInfo FindParts( int partsID )
	{
		if( this.partsList.ContainsKey( partsID ) )
		{
			return this.partsList[partsID];
		}

		return null;
	}

	/// <summary>
	/// Subtracts count and drops the entry once the quantity reaches 0 or less; an ID that is not
	/// owned is ignored.
	/// </summary>
	public void RemoveParts( int partsID, int count = 1 )
	{
		PartsAbilityInfo partsInfo = this.FindParts( partsID );
		if( partsInfo == null )
		{
			return;
		}

		partsInfo.Quantity -= count;

		if( partsInfo.Quantity <= 0 )
		{
			this.partsList.Remove( partsID );
		}
	}

	public void RemoveAllParts()
	{
		this.partsList.Clear();
	}
	
	// 인벤토리에 있는 좌표 정보에 파츠를 장착한다
	public void InstallParts( MainShipInfo mainship, int partsID, int index )
	{
		// Part ID 0 means there is nothing to install. Otherwise the owned part goes to the ship
		// at slot index and one unit leaves the inventory, so the entry disappears if it was the
		// last unit.
		if( partsID == 0 )
		{
			return;
		}

		PartsAbilityInfo partsInfo = this.FindParts( partsID );
		if( partsInfo == null )
		{
			return;
		}

		mainship.SetInstalledParts( index, partsInfo );	// 해당 메인 비행기에 파츠 장착
		this.RemoveParts( partsID, 1 );
	}

	public bool HasParts( int partsID )
	{
		if( this.partsList.ContainsKey( partsID ) )
		{
			return true;
		}

		return false;
	}

	// 토탈 파츠 갯수 리턴
	public int PartsCount()
	{
		// Counts distinct part IDs, not the sum of their quantities.
		return this.partsList.Count;
	}

	/// <summary>
	/// Grades other than B, A, S and R return -1.
	/// </summary>
	public int PartsCombineCost( PARTS_GRADE partsGrade )
	{
		switch( partsGrade )
		{
			case PARTS_GRADE.B: return this.partsCombineCostB;		
			case PARTS_GRADE.A: return this.partsCombineCostA;		
			case PARTS_GRADE.S: return this.partsCombineCostS;
			case PARTS_GRADE.R: return this.partsCombineCostR;
		}
		return -1;
	}

	/// <summary>
	/// Grades other than B, A, S and R are ignored.
	/// </summary>
	public void SetPartsCombineCost( PARTS_GRADE partsGrade, int cost )
	{
		switch( partsGrade )
		{
			case PARTS_GRADE.B: this.partsCombineCostB = cost;		break;
			case PARTS_GRADE.A: this.partsCombineCostA = cost;		break;
			case PARTS_GRADE.S: this.partsCombineCostS = cost;		break;
			case PARTS_GRADE.R: this.partsCombineCostR = cost;		break;
		}
	}

	#endregion Parts
}
