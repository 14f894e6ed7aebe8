/// <summary>
/// The shop's purchase messages; m_bInit tells PurchaseEventListener whether there is any to handle.
/// </summary>
public class ShopBuyMsg
{
    public bool m_bInit = false;
}
