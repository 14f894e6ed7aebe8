using UnityEngine;

/// <summary>
/// Contents of one coupon gift, set in the inspector on a child of CouponManager.ItemsInfo named
/// after its CouponType: store items with their counts, the billing row of a crystal coupon, and
/// the Core given instead of a plane the player already owns.
/// </summary>
public class CouponItemInfo : MonoBehaviour
{
    public enum CouponType
    {
        CouponBronzeGift,
        CouponSliverGift,
        CouponFastBomb,
        CouponFDiamonds,
        CouponSDiamonds,
        CouponLDiamonds,
    }

    public int[] ItemIndexList;
    public int[] ItemIndexCount;
    public int CrystalItemIndex;
    public int ReplaceCore;
}
