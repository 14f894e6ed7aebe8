// The host's RenewalLobbyScene, its store side: item store, bottom bar, packages, VIP, gacha, coupons, activities.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLobbyStore()
    {
    }
}
