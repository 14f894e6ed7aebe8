/*
 * Fills a store item panel for one store item ID. It writes the name and description labels from
 * the store item row, and names the help image after the first matching store row's icon plus
 * "_HelpPic". It then gives up to three ItemGoods children the store IDs of the rows belonging to
 * that item. InitStore must run after m_storeItemID is set, because it filters the store table by
 * it. Missing children or components are skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemContext : MonoBehaviour {

	int m_storeItemID;
	/// <summary>
	/// Store IDs kept in the order the table enumerates them.
	/// </summary>
	List<int> m_storeList = new List<int>();

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public void SetItem(int storeItemID)
	{
		m_storeItemID = storeItemID;

		InitStore();

		QDataStoreItem storeItem = QGameDataMgr.Get.FindStoreItemData( storeItemID );

		if( storeItem != null )
		{
			// Name
			GameObject itemName = Global.UtilFunction.GetChild( gameObject, "ItemName" );
			if( null != itemName )
			{
				UILabel itemNameLab = itemName.GetComponent<UILabel>();
				
				if( null != itemNameLab )
				{
					itemNameLab.text = storeItem.ItemName;
				}
			}

			GameObject itemContext = Global.UtilFunction.GetChild( gameObject, "ItemContext" );
			if( null != itemContext )
			{
				UILabel itemContextLab = itemContext.GetComponent<UILabel>();

				if( null != itemContextLab )
				{
					itemContextLab.text = storeItem.OutStoreScript;
				}
			}

			// Icon
			GameObject itemHelpImage = Global.UtilFunction.GetChild(gameObject, "ItemHelpImage");
			if( null != itemHelpImage )
			{
				UISlicedSprite sprite = itemHelpImage.GetComponent<UISlicedSprite>();

				if( null != sprite )
				{
					// With no matching store row, GetIcon returns empty and the sprite name is
					// just "_HelpPic".
					sprite.spriteName = GetIcon() + "_HelpPic";
				}
			}

			// With two matching rows, Goods1 and Goods2 are filled and Goods3 keeps its earlier
			// content.
			for( int count=1; count < 4; count++ )
			{
				// Children Goods1 to Goods3 map to list entries 0 to 2; a child without a
				// matching store row is left unset.
				GameObject goodObject = Global.UtilFunction.GetChild( gameObject, "Goods" + count.ToString() );

				if( null != goodObject )
				{
					ItemGoods goods = goodObject.GetComponent<ItemGoods>();

					if( null != goods && count - 1 < m_storeList.Count )
					{
						goods.SetGoods( m_storeList[count - 1] );
					}
				}
			}
		}
	}

	private void InitStore()
	{
		// Cleared so that a second SetItem does not append to the previous item's IDs.
		m_storeList.Clear();

		DataTableType table = QGameDataMgr.Get.GetDataTable( GAME_DATA_TYPE.eStore );

		foreach( QDataStore store in table.Values )
		{
			if( store.StoreItemID == m_storeItemID )
			{
				m_storeList.Add( store.StoreID );
			}
		}

	}

	/// <summary>
	/// Returns the icon of the first row in table order whose StoreItemID matches, or an empty
	/// string.
	/// </summary>
	private string GetIcon()
	{
		DataTableType table = QGameDataMgr.Get.GetDataTable( GAME_DATA_TYPE.eStore );
		
		foreach( QDataStore store in table.Values )
		{
			if( store.StoreItemID == m_storeItemID )
			{
				return store.Icon_Resource;
			}
		}

		return string.Empty;
	}
}
