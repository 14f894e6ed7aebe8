/// <summary>
/// Maps SaleRule codes 0 to 4 to rates 5, 10, 20, 30 and 50, and any other code to 0; ShopEventInfo
/// holds one store item's price, counts and sale rate.
/// </summary>
public class SaleInfo
{
	public int TableID;
	public int SaleRule;
	public int GetSaleRate()
	{
		switch (this.SaleRule)
		{
		case 0:
			return 5;
		case 1:
			return 10;
		case 2:
			return 20;
		case 3:
			return 30;
		case 4:
			return 50;
		default:
			return 0;
		}
	}
}
public class ShopEventInfo
{
	public int item_id;
	public STORE_UITYPE item_type;
	public int item_price;
	public int item_origin_count;
	public int item_count;
	public int sale_rate;
}
