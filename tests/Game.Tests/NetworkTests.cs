using UnityEngine;
using Xunit;

// The client's requests answered offline by QUseNetworkHelper itself. Those that go over HTTP to the game
// server stand-in that tests/run starts (GAME_SERVER_URL) are driven from the screens that send them: a
// refused one in StoreTests (the period item), echoed ones in LobbyTests (fitting parts, leaving).
public class NetworkTests : GameTest
{
    [Fact]
    public void TheOfflineLoginChainFillsThePlayerFromTheSavedProfile()
    {
        Assert.NotNull(QGameDataMgr.Get);
        var req = new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" };
        QUseNetworkHelper.Get.SendAuth_LD(req);
        Assert.True(Global.ClientRuningTime.IsLogin);
        Assert.Equal("AccessToken", Global.AccountInfo.AccessToken);
        Assert.Equal(1500, Global.PlayerInfo.Core);
        Assert.NotNull(Global.PlayerInfo.CurrentMainShip);
    }

    [Fact]
    public void AnOfflineUnlockRefusesWhenMoneyIsShortOfTheTablePrice()
    {
        Assert.NotNull(QGameDataMgr.Get);
        // The lobby's helper, with its message box, as the scene holds it.
        GameObject common = Scenes.Make("CommonPanel", null);
        common.tag = "CommonPanel";
        Scenes.MessageBox(common.transform);
        Scenes.Make("UseNetworkHelper", null, typeof(QUseNetworkHelper));
        Engine.Step();
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        PlayerInfo player = Global.PlayerInfo;
        MainShipInfo locked = player.Inventory.FindMainShipByDataId(1101);
        Assert.True(locked.IsLocked);
        player.MainShipIdx = locked.Idx;
        int price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, locked.Id);

        player.Core = price - 1;
        QUseNetworkHelper.Get.SendUnlockMain(new REQ_UNLOCK_MAIN { flight_idx = locked.Idx });
        Assert.True(locked.IsLocked);
        Assert.Equal(price - 1, player.Core);
    }
}
