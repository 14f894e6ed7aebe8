/*
 * Each test starts from the same lobby. The constructor touches QGameDataMgr.Get, logs in offline
 * as "test", resets the lobby panel type, loads RenewalLobbyScene and steps once. Dispose switches
 * SkyNet's paid flag back off. Tests drive the UI only through Click, which sends OnClick to an
 * object found by its path. They read the result three ways: money and Held stacks in memory, the
 * message box text through Shown, and the profile reloaded from its save through Saved. Several
 * purchases run twice, first unpaid and then with SetPaidForTest(true).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's store side: item store, bottom bar, pay packages, VIP, gacha, coupons, each through
// its own handler in the built RenewalLobbyScene after the offline login.
public class StoreTests : GameTest
{
    /// <summary>
    /// Taken after the scene's first step; it is the same object as Global.PlayerInfo, so the tests
    /// can set money on it directly.
    /// </summary>
    readonly PlayerInfo player;

    public StoreTests()
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_None;   // the lobby opens on the hangar, not on a tab an earlier test left
        Engine.LoadScene("RenewalLobbyScene");
        // The single step after loading gives the scene a frame before any test looks up its
        // objects by path.
        Engine.Step();
        player = Global.PlayerInfo;
    }

    public override void Dispose()
    {
        // The paid flag is reset before the base teardown so that a test which turned it on leaves
        // the next test unpaid.
        SkyNet.SetPaidForTest(false);
        base.Dispose();
    }

    // The saved profile, read back as the next start would.
    static LocalData Saved() { return LocalData.LoadGameData(); }

    /// <summary>
    /// OnClick is delivered straight to the object without a pointer. GameObject.Find only finds
    /// active objects, so a hidden path yields null.
    /// </summary>
    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); }

    // The text of the message box's plain message.
    static string Shown()
    {
        Transform box = GameObject.FindWithTag("CommonMessageBox").transform.FindChild("EmptyMessageBox");
        return box.FindChild("Message").GetComponent<UILabel>().text;
    }

    static CommonBottomMenu Menu() { return GameObject.FindWithTag("UI_CommonBottomMenu").GetComponent<CommonBottomMenu>(); }

    /// <summary>
    /// A missing inventory entry counts as 0, so counts taken before a purchase still compare when
    /// the item was never owned.
    /// </summary>
    static int Held(int storeItem)
    {
        ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem(storeItem);
        return item == null ? 0 : item.Quantity;
    }

    [Fact]
    public void TheItemStoreSellsForCoreAndCrystalAndSavesTheStack()
    {
        player.Core = 1000;
        player.Crystal = 50;
        int bombs = Held(107), boosters = Held(105);
        Click("ItemStore/Item1/BuyButton");            // Bomb, 300 Core
        Click("ItemStore/Item5/BuyButton");            // Hyper Booster, 10 Crystal
        // 1000 - 300 = 700 Core and 50 - 10 = 40 Crystal, and each buy adds one to its stack.
        Assert.Equal(700, player.Core);
        Assert.Equal(40, player.Crystal);
        Assert.Equal(bombs + 1, Held(107));
        Assert.Equal(boosters + 1, Held(105));
        // The bottom bar's label and the saved profile both hold the new amounts, so a purchase
        // refreshes the UI and writes the save.
        Assert.Equal("700", GameObject.Find("LobbyPanel/CommonBottomMenuPrefab/CoreLabel").GetComponent<UILabel>().text);
        Assert.Equal(700, Saved().GetLocalPlayerInfo().Core);
        Assert.Equal(40, Saved().GetLocalPlayerInfo().Crystal);
    }

    [Fact]
    public void ShortMoneyBuysNothing()
    {
        // 100 Core is below the Bomb's 300. The click must leave money and stack as they were,
        // show the short-money prompt and open the shop panel.
        player.Core = 100;
        int bombs = Held(107);
        Click("ItemStore/Item1/BuyButton");
        Assert.Equal(100, player.Core);
        Assert.Equal(bombs, Held(107));
        Assert.Equal("Not enough Core. Open the Core shop?", Shown());
        Assert.True(Menu().TotalShopPanel.activeSelf);
    }

    [Fact]
    public void TheBottomBarOpensTheShopAndTheOptionsInTurn()
    {
        // The panels are held as references from CommonBottomMenu, so their activeSelf can still
        // be read after they are hidden.
        GameObject shop = Menu().TotalShopPanel;
        GameObject option = Menu().OptionPanel;
        Click("LobbyPanel/CommonBottomMenuPrefab/Event_CrystalBuy");
        Assert.True(shop.activeSelf);
        Assert.True(shop.transform.FindChild("CrystalShop").gameObject.activeSelf);
        Assert.False(shop.transform.FindChild("CoreShop").gameObject.activeSelf);
        // Opening the options closes the shop, so the two panels are never open together here.
        Click("LobbyPanel/CommonBottomMenuPrefab/Event_Option");
        Assert.False(shop.activeSelf);
        Assert.True(option.activeSelf);
    }

    [Fact]
    public void VipTiersAreBoughtInOrderWithCrystal()
    {
        // With 100 Crystal left at the end, VIP 1 and VIP 2 together cost 600 of the 700.
        player.Crystal = 700;
        Click("VipPanelButton");
        // The step after opening the VIP panel lets it show before its buttons are clicked.
        Engine.Step();
        Click("VipMainPanel/MainPanel/VipItem2/BuyButton"); // level 1 first: refused
        Assert.Equal(0, player.vipLevel);
        Assert.Equal("Buy VIP 1 first.", Shown());
        Click("VipMainPanel/MainPanel/VipItem1/BuyButton");
        Click("VipMainPanel/MainPanel/VipItem2/BuyButton");
        Assert.Equal(2, player.vipLevel);
        Assert.Equal(100, player.Crystal);
        Assert.Equal(2, Saved().GetLocalGameInfo().vipLevel);
        // VIP 2 makes the first store card permanent: shown again, it can no longer be bought.
        GameObject card = GameObject.Find("ItemStore/Item1");
        card.SetActive(false);
        card.SetActive(true);
        Assert.False(GameObject.Find("ItemStore/Item1/BuyButton").GetComponent<UIButton>().isEnabled);
        Assert.Equal("永久", GameObject.Find("ItemStore/Item1/BuyButton/Label").GetComponent<UILabel>().text);
        Click("VipMainPanel/MainPanel/VipItem3/BuyButton"); // 2000 Crystal: short
        Assert.Equal(2, player.vipLevel);
        Assert.Equal("Not enough Crystal. Open the Crystal shop?", Shown());
    }

    // The first draw reveals its fixed ten; the rare ones (6th and 10th) wait for the pop-up's click,
    // then the back button, enabled at the end, leaves the panel.
    [Fact]
    public void AFirstGachaDrawOfTenIsRevealedToItsEndAndLeftByTheBackButton()
    {
        player.Crystal = 300;
        // The log is cleared so the last check sees only exceptions from this draw.
        Log.Clear();
        Click("GachaRun");
        Engine.Step();
        GachaResultBefor before = GameObject.Find("GachaResultBefor").GetComponent<GachaResultBefor>();
        // CubeResponse starts the reveal. Assert.Equal compares sequences in order, so the rewards
        // must match FirstGachaGoldCapsuleID entry for entry.
        Click("GachaResultBefor/CubeResponse");
        RES_GACHA result = before.m_GachaResult.m_Gacha;
        Assert.Equal(GachaRun.FirstGachaGoldCapsuleID, result.CapsuleRewardList.Select(r => r.RewardID));
        // 300 - 200 + 10 = 110, and the saved profile must already hold that value.
        Assert.Equal(300 - 200 + 10, player.Crystal);
        Assert.Equal(110, Saved().GetLocalPlayerInfo().Crystal);
        // RunUntil keeps stepping, clicks each rare pop-up when it appears, and stops once the
        // back button is enabled. Exactly two pop-ups and ten revealed items are expected.
        int pops = 0;
        Assert.True(RunUntil(() =>
        {
            GameObject pop = GameObject.Find("GachaResultBefor/XiYou_POP/PubSpr_BG_0");
            if (pop != null) { pops++; Click("GachaResultBefor/XiYou_POP/PubSpr_BG_0"); }
            return before.ObjBackButton.GetComponent<UIButton>().isEnabled;
        }));
        Assert.Equal(2, pops);
        Assert.Equal(10, before.MoFang_GachaItem_Panel.GetComponentsInChildren<MoFang_GachaItem>().Length);
        Click("GachaResultBefor/BackButton");
        Assert.False(before.gameObject.activeSelf);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") && l.Contains("Gacha"));
    }

    [Fact]
    public void AGachaRefillWithoutCrystalGoesToTheSdkUnpaidDrawsNothingPaidDrawsFree()
    {
        // With no Crystal the refill goes to the SDK. Unpaid, two steps for the reply leave
        // Crystal, Core and Bombs unchanged and show the failure text.
        player.Crystal = 0;
        int core = player.Core, bombs = Held(107);
        Click("GachaRun");
        Engine.Step();
        Click("GachaResultBefor/RestartButton");
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, player.Crystal);
        Assert.Equal(core, player.Core);
        Assert.Equal(bombs, Held(107));
        Assert.Equal("The item could not be bought.   ", Shown());

        // Paid, the same button draws ten with nothing charged. Crystal was 0, so any Crystal
        // afterwards is 10 per reward with ID 6: two such rewards give 20.
        SkyNet.SetPaidForTest(true);
        Click("GachaResultBefor/RestartButton");
        Engine.Step();
        RES_GACHA result = GameObject.Find("GachaResultBefor").GetComponent<GachaResultBefor>().m_GachaResult.m_Gacha;
        Assert.Equal(10, result.CapsuleRewardList.Count);
        Assert.Equal(result.CapsuleRewardList.Count(r => r.RewardID == 6) * 10, player.Crystal);
    }

    // The currency button shows the Gold package; the story tab, the Bronze one.
    [Fact]
    public void AnUnpaidPackageGrantsNothingAndAPaidOneGrantsItsContents()
    {
        Log.Clear();
        int core = player.Core, bombs = Held(107);
        string gold = "PayPackageUIManager/PayPackagePanel/GoldPanel/";
        Click("LobbyPanel/CommonBottomMenuPrefab/Event_CrystalBuy");
        // Unpaid, the Gold buy grants no Core and no Gold flag. Closing the panel hides it, so
        // Find then returns null for its button.
        Click(gold + "BuyButton");
        Engine.Step();
        Assert.Equal(core, player.Core);
        Assert.False(player.IsHaveGold);
        Assert.Equal("The item could not be bought.   ", Shown());
        Click(gold + "CloseButton");
        Assert.Null(GameObject.Find(gold + "BuyButton"));

        // Paid, Gold adds 12000 Core and two Bombs and leaves Crystal at 100. It sets IsHaveGold
        // in memory and in the save and shows the reward pop-up.
        SkyNet.SetPaidForTest(true);
        Click("LobbyPanel/CommonBottomMenuPrefab/Event_CrystalBuy");
        Click(gold + "BuyButton");
        Engine.Step();
        Assert.True(player.IsHaveGold);
        Assert.Equal(core + 12000, player.Core);
        Assert.Equal(100, player.Crystal);
        Assert.Equal(bombs + 2, Held(107));
        Assert.True(Saved().GetLocalGameInfo().IsHaveGold);
        Assert.True(GameObject.Find("RewardPopMgr").GetComponent<RewardPopMgr>().Panel_Prop.activeInHierarchy);

        // Bronze: its plane and VIP 1.
        MainShipInfo plane = player.Inventory.FindMainShipByDataId(1101);
        // The paid flag is still on here. The Bronze package, reached from the story tab, must
        // unlock plane 1101, set VIP 1 and save IsHaveBronze.
        Assert.True(plane.IsLocked);
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Click("PayPackageUIManager/PayPackagePanel/BronzePanel/BuyButton");
        Engine.Step();
        Assert.False(plane.IsLocked);
        Assert.Equal(1, player.vipLevel);
        Assert.True(Saved().GetLocalGameInfo().IsHaveBronze);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ACouponRedeemFailsAndGrantsNothing()
    {
        int core = player.Core, crystal = player.Crystal;
        // Two steps are given for the redeem's reply. Core, Crystal and the Gold flag must stay as
        // they were.
        Click("CouponManager/CouponButton");
        Engine.Step();
        Engine.Step();
        Assert.Equal(core, player.Core);
        Assert.Equal(crystal, player.Crystal);
        Assert.False(player.IsHaveGold);
    }

    // Each slot of the shop list names the item its store row sells.
    [Fact]
    public void TheShopListSellsWhatEachSlotNames()
    {
        // The log must not hold that table message, and slots 101 and 121 must show their item
        // names.
        Assert.DoesNotContain(Log, l => l.Contains("상점 아이템 테이블을 찾을수 없습니다."));
        Assert.Equal("Score Bonus", GameObject.Find("LobbyPanel/ItemShop/Grid/Item101/ItemName").GetComponent<UILabel>().text);
        Assert.Equal("Score Bonus (days)", GameObject.Find("LobbyPanel/ItemShop/Grid/Item121/ItemName").GetComponent<UILabel>().text);
        // Item 101 takes 1000 to 800 Core with one more in stock. Unlike the period item below,
        // this leaves WaitNetworkMgr's key empty.
        player.Core = 1000;
        int bonus = Held(101);
        Click("LobbyPanel/ItemShop/Grid/Item101");
        Click("LobbyPanel/ItemShop/BuyButton");
        Assert.Equal(800, player.Core);
        Assert.Equal(bonus + 1, Held(101));
        Assert.Equal("", WaitNetworkMgr.Get.GetKey());
    }

    [Fact]
    public void APeriodItemGoesOnlineAndTheServersRefusalShowsItsMessageAndKeepsTheMoney()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
        // Money is read from the save and the stack from the inventory, so the refusal can be
        // checked to leave all of them alone.
        int core = Saved().GetLocalPlayerInfo().Core, crystal = Saved().GetLocalPlayerInfo().Crystal, held = Held(101);
        Click("LobbyPanel/ItemShop/Grid/Item121");
        Click("LobbyPanel/ItemShop/BuyButton");
        // This waits on real time with a limit of 30 for the box to show text ending in [400]. The
        // full message, money in memory and in the save, and the stack are then checked.
        Assert.True(RunUntilReal(() => GameObject.FindWithTag("CommonMessageBox").activeSelf && Shown().EndsWith("[400]"), 30));
        Assert.Equal("The server refused the request. [400]", Shown());
        Assert.Equal((core, crystal), (player.Core, player.Crystal));
        Assert.Equal((core, crystal), (Saved().GetLocalPlayerInfo().Core, Saved().GetLocalPlayerInfo().Crystal));
        Assert.Equal(held, Held(101));
    }

    [Fact]
    public void WithoutSdkActivitiesTheActivityButtonShowsTheNotice()
    {
        ActivityPanelManager activity = GameObject.Find("ActivityPanelManager").GetComponent<ActivityPanelManager>();
        // With no SDK activities, the button opens only the verify panel with its fixed notice,
        // and the content and tip stay hidden.
        Assert.Empty(player.SDKActivityList);
        Click("ActivityPanelManager/ActivityButton");
        Assert.True(activity.VerifyPanel.activeSelf);
        Assert.Equal("暂无活动", activity.m_VerifyLabel.text);
        Assert.False(activity.PanelContent.activeSelf);
        Assert.False(activity.ActivityTip.activeSelf);
        Typed("click ActivityPanelManager/VerifyPanel/CloseButton");
        Assert.False(activity.VerifyPanel.activeSelf);
    }

    [Fact]
    public void ACrystalBundleUnpaidGivesNothingAndPaidGivesTheFirstBuyAmountOnce()
    {
        player.Crystal = 0;
        player.FirstBuy_MinCrystal = false;       // the first-buy bonus not yet taken
        Click("LobbyPanel/CommonBottomMenuPrefab/Event_CrystalBuy");
        string bundle = "LobbyPanel/CommonBottomMenuPrefab/TotalShopPanel/CrystalShop/Item1";
        // Unpaid, the bundle gives nothing and shows the failure text.
        Click(bundle);
        Engine.Step();
        Assert.Equal(0, player.Crystal);
        Assert.Equal("The item could not be bought.   ", Shown());

        SkyNet.SetPaidForTest(true);
        // Paid and bought twice, Crystal ends at 120 + 60 = 180: the first buy gives 120 and the
        // second 60. The first-buy flag and the total are both saved.
        Click(bundle);
        Engine.Step();
        Click(bundle);
        Engine.Step();
        Assert.Equal(120 + 60, player.Crystal);
        Assert.True(Saved().GetLocalGameInfo().isFirstBuy_MinCrystal);
        Assert.Equal(180, Saved().GetLocalPlayerInfo().Crystal);
    }
}
