using System;
using UnityEngine;
using Xunit;

// The client's requests: the offline ones answered by QUseNetworkHelper itself, the rest over HTTP
// to the game server stand-in that tests/run starts (GAME_SERVER_URL).
public class NetworkTests : GameTest
{
    // Without the setting the client would use its own fixed address, which no test may call.
    static void RequireServer()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
    }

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

    [Fact]
    public void AnOnlineRequestGoesOverHttpAndItsReplyReachesTheHandler()
    {
        RequireServer();
        RES_OPTION reply = null;
        NetPlayManager.Get.RequestOption(new REQ_OPTION { userid = "u1", accesstoken = "t" }, r => reply = r);
        Assert.True(RunUntilReal(() => reply != null, 30));
    }

    [Fact]
    public void AnErrorCodeReplyTakesTheClientsErrorPath()
    {
        RequireServer();
        string code = null;
        NetPlayManager.Get.RequestLeave(new REQ_LEAVE(), r => { }, (c, msg) => code = c);
        Assert.True(RunUntilReal(() => code != null, 30));
        Assert.Equal("400", code);
    }
}
