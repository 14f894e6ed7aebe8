/*
 * An owned store item: its ID, its held quantity or expiry, and store data looked up on each
 * access.
 */
using System;

public class ItemInfo
{
	public ItemInfo()
	{
	}

	public int Id
	{
		get; set;
	}

	public QDataStoreItem Detail
	{
		get
		{
			return QGameDataMgr.Get.FindStoreItemData( Id );
		}
	}

	public int Quantity
	{
		get; set;
	}

	public DateTime expiredDate
	{
		get; set;
	}
}
