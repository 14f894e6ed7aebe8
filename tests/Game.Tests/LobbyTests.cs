using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby jobs: the offline login chain, then RenewalLobbyScene as the host builds it, driven through
// the panels' own handlers (clicks, or the calls the engine and the message box make).
public class LobbyTests : GameTest
{
    PlayerInfo Player { get { return Global.PlayerInfo; } }

    void EnterLobby(Action profile = null)
    {
        Assert.NotNull(QGameDataMgr.Get);
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        profile?.Invoke();
        Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.Panel_None;
        Global.FavorDataMng.GetData();   // the sortie queue as this test's profile holds it
        Engine.LoadScene("RenewalLobbyScene");
        RunUntil(() => false, 1f);
    }

    static T InScene<T>() where T : Component { return GameObject.Find("LobbyPanel").GetComponentsInChildren<T>(true).First(); }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Step(); }

    // From the home page: the plane card's setting button opens the plane box, whose jump button opens the hangar's plane view.
    void ToHangar()
    {
        Click("HomePage/m_PanelHomeInfo/SettingButton");
        Click("MainBoxMgr/AllChild/Button_GuanLiJiKu");
        RunUntil(() => false, 1f);
    }

    // The profile as the next start reads it back.
    int SavedCore() { Player.Core = -1; Player.SyncLocalData(); return Player.Core; }

    string MessageText { get { return GameObject.Find("CommonPanel").GetComponentInChildren<CommonMessageBox>().transform.Find("EmptyMessageBox/Message").GetComponent<UILabel>().text; } }

    [Fact]
    public void TheTopMenuTabsSwitchBetweenHangarStoryAndHunting()
    {
        EnterLobby();
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, Global.LobbyPanelType);
        Assert.Equal(1, SetupDataInfo.Get.ModeLevel);
        Click("CommonTopMenuPrefab/ControlGrid/HurntingModeButton");
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_HurntingMode, Global.LobbyPanelType);
        Assert.Equal(2, SetupDataInfo.Get.ModeLevel);
        Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        Assert.True(HangarUIManager.Get.TopMenu.HangerPanel.activeInHierarchy);
    }

    [Fact]
    public void TheFirstVisitPlaysTheIntroAndSkippingItMarksItSeen()
    {
        EnterLobby();
        Assert.False(Player.isCompDemonstrationTut_New);
        var intro = InScene<PianTouMgr>();
        Assert.True(intro.bg.activeSelf);
        intro.SendMessage("Btn_Jump");
        Assert.True(Player.isCompDemonstrationTut_New);
    }

    [Fact]
    public void TheHangarOpensOnALockedPlaneAndPressingBuyUnlocksIt()
    {
        EnterLobby();
        MainShipInfo first = Player.CurrentMainShip;
        ToHangar();
        MainShipInfo ship = Player.CurrentMainShip;
        Assert.NotSame(first, ship);
        Assert.True(ship.IsLocked);
        Assert.Equal(BUY_TYPE.Core, ship.Detail.BuyType);
        Player.Core = Player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, ship.Id) + 5;
        Click("UpgradeAndBuyButton");
        Assert.False(ship.IsLocked);
        Assert.Equal("5", GameObject.FindWithTag("UI_CommonBottomMenu").GetComponent<CommonBottomMenu>().CoreLabel.text);
        Assert.Equal(5, SavedCore());
        Assert.False(Player.Inventory.FindMainShip(ship.Idx).IsLocked);
    }

    [Fact]
    public void AnUnlockShortOfCoreLeavesThePlaneLockedAndSaysSo()
    {
        EnterLobby();
        MainShipInfo ship = Player.Inventory.FindMainShipByDataId(1101);
        Player.CurrentMainShip = ship;
        Player.Core = Player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, ship.Id) - 1;
        HangarUIManager.Get.SendMessage("ReveMainPlane", true);
        Assert.True(ship.IsLocked);
        Assert.Equal(QGameDataMgr.Get.FindMessage(12).Context, MessageText);
    }

    [Fact]
    public void TheWeaponUpgradeButtonRaisesTheWeaponForCore()
    {
        EnterLobby();
        MainShipInfo ship = Player.CurrentMainShip;
        int weapon = ship.Weapon.Id;
        Player.Core = 100000;
        ToHangar();
        Click("Button_Next");   // from the plane on sale back to the player's own
        RunUntil(() => false, 1f);
        Click("UpgradeAndBuyButton");
        Click("UpgradePartsItem0/UpgradeButton");
        Assert.Equal(weapon + 1, Player.CurrentMainShip.Weapon.Id);
        Assert.True(Player.Core < 100000);
        int left = Player.Core;
        Assert.Equal(left, SavedCore());
    }

    [Fact]
    public void AnUpgradeWithoutEnoughCoreChangesNothing()
    {
        EnterLobby();
        int weapon = Player.CurrentMainShip.Weapon.Id;
        Player.Core = 0;
        HangarUIManager.Get.MainUpgradePanelOnOff(true);
        Engine.Step();
        Click("UpgradePartsItem0/UpgradeButton");
        Assert.Equal(weapon, Player.CurrentMainShip.Weapon.Id);
        Assert.Equal(0, Player.Core);
    }

    [Fact]
    public void BuyingASubPlaneUnlocksItAndMakesItCurrent()
    {
        EnterLobby();
        SubShipInfo sub = Player.Inventory.SubShipList.First(s => s.IsLocked);
        Player.CurrentSub = sub;
        Player.Core = Player.Crystal = 100000;
        HangarUIManager.Get.SendMessage("ReveSubPlane", true);
        Assert.False(sub.IsLocked);
        Assert.Same(sub, Player.CurrentSub);
        Assert.True(Player.Core < 100000 || Player.Crystal < 100000);
    }

    [Fact]
    public void TheSubPlaneUpgradeButtonRaisesItsLevelForCore()
    {
        EnterLobby();
        Player.CurrentSub = Player.Inventory.SubShipList.First(s => !s.IsLocked);
        int level = Player.CurrentSub.LevelId;
        Player.Core = 100000;
        Click("HomePage/HomeSubView");   // the wingman card slides in; a second click opens the wingman box
        Click("HomePage/HomeSubView");
        Click("ChangeSubPlaneBoxMgr/AllChild/Button_GuanLiJiKu");
        RunUntil(() => false, 1f);
        Click("UpgradeAndBuyButton");
        Click("SubUpgradePanel/Grid_PartsUpgrade/UpgradePartsItem0/UpgradeButton");
        Assert.Equal(level + 1, Player.CurrentSub.LevelId);
        Assert.True(Player.Core < 100000);
    }

    [Fact]
    public void AClassUpgradeNeedsThePlaneAtMaxLevel()
    {
        EnterLobby();
        MainShipInfo ship = Player.CurrentMainShip;
        Assert.False(ship.IsMaxLevel);
        Player.Crystal = 100000;
        QUseNetworkHelper.Get.SendChangeMain(new REQ_CHANGE_MAIN { flight_idx = ship.Idx, change_id = ship.Detail.StepUpPlane[0] });
        Assert.Same(ship, Player.CurrentMainShip);
        Assert.Equal(100000, Player.Crystal);
    }

    [Fact]
    public void SettingsCheckboxesAndCloseSaveTheOptions()
    {
        EnterLobby();
        GameObject panel = GameObject.FindObjectOfType<SetupPanel>().gameObject;
        bool bgm = SetupDataInfo.Get.IsBgmEnable();
        Click("SetupPanel/Sound_Bgm_checkbox");
        Assert.Equal(!bgm, SetupDataInfo.Get.IsBgmEnable());
        panel.GetComponent<SetupPanel>().m_sliderSpeed.sliderValue = 1f;
        panel.SendMessage("OnSliderChange", 1f);
        Click("SetupPanel/Button_Close");
        Assert.False(panel.activeSelf);
        PlayerPrefs.Reload();
        var saved = new SetupDataInfo();
        saved.LoadInfo();
        Assert.Equal(!bgm, saved.IsBgmEnable());
        Assert.Equal(2f, saved.GetSpeed());
    }

    [Fact]
    public void StartingAStoryStageLoadsTheBattle()
    {
        EnterLobby();
        Player.isCompDemonstrationTut = Player.isCompDemonstrationTut_New = true;
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        var story = GameObject.FindObjectOfType<storyintroctrl>();
        story.OnStoryClick(GameObject.Find("story01/Cube_1"));
        story.OnStoryMsgBoxPressed();
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Store, Global.LobbyPanelType);
        UICamera.Notify(GameObject.FindObjectOfType<EventStoreStart>().gameObject, "OnClick", null);
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 30f));
        Assert.Equal(1, Player.nCurrentSelectStoryStageID);
    }

    [Fact]
    public void ALockedPlaneCannotStartABattle()
    {
        EnterLobby();
        MainShipInfo locked = Player.Inventory.FindMainShipByDataId(1101);
        Player.CurrentMainShip = locked;
        Global.FavorDataMng.SetFavor(0, locked.Idx);
        Assert.False(GameObject.FindObjectOfType<EventStartAndReady>().StartEvent());
        Assert.Equal(QGameDataMgr.Get.FindMessage(42).Context, MessageText);
    }

    [Fact]
    public void EquippingASubPlaneFromTheWingmanBox()
    {
        EnterLobby();
        var box = InScene<ChangeSubPlaneBoxMgr>();
        box.Open();
        SubShipInfo before = Player.CurrentSub;
        box.SendMessage("OnButton_confirmOrUnLoad");
        Assert.NotSame(before, Player.CurrentSub);
        Assert.Equal(Player.CurrentSub == null ? 0 : Player.SubShipIdx, Player.SubShipIdx_Equip);
    }

    [Fact]
    public void TheSortieQueueTakesAPlaneIntoAFreeSlotAndRefusesWhenFull()
    {
        EnterLobby();
        var panel = InScene<FavorPanel>();
        panel._IsVisible = true;
        FavorItemInfo item = panel.RootGrid.GetComponentsInChildren<FavorItemInfo>().First(i => i._Index == Player.CurrentMainShip.Idx);
        int[] queue = Global.FavorDataMng.GetDataArr();
        queue[0] = queue[1] = queue[2] = -1;
        UICamera.Notify(item.gameObject, "OnClick", null);
        Assert.Equal(item._Index, queue[0]);
        Assert.Equal(0, Player.CurrentMainShip.FavorCount);

        queue[0] = 9001; queue[1] = 9002; queue[2] = 9003;
        UICamera.Notify(item.gameObject, "OnClick", null);
        Assert.Equal(new[] { 9001, 9002, 9003 }, queue);
        Assert.Equal("出击队列已满", MessageText);
    }

    [Fact]
    public void MaxingOutAPlaneThenStepsItUpToTheNextClassForCrystal()
    {
        EnterLobby();
        Player.Core = Player.Crystal = 10000000;
        ToHangar();
        Click("Button_Next");
        RunUntil(() => false, 1f);
        Click("UpgradeAndBuyButton");
        var parts = InScene<PartsUpgradePanel>();
        parts.OnShengJiManJi();
        CommonMessageBox.Get.Receive(true);
        MainShipInfo ship = Player.CurrentMainShip;
        Assert.True(ship.IsMaxLevel);
        Assert.True(Player.Core < 10000000);

        int target = ship.Detail.StepUpPlane[0];
        parts.OnShengJiManJi();
        ListItem_PlaneClassUpgrade card = parts.GetComponentsInChildren<ListItem_PlaneClassUpgrade>().First(c => c._Id == target);
        Player.Crystal = 0;   // without the Crystal price nothing changes
        card.OnClassUpgrade_Core(null);
        CommonMessageBox.Get.Receive(true);
        Assert.Same(ship, Player.CurrentMainShip);
        Assert.Equal(0, Player.Crystal);
        Player.Crystal = 10000000;
        card.OnClassUpgrade_Core(null);
        CommonMessageBox.Get.Receive(true);
        Assert.Equal(target, Player.CurrentMainShip.Id);
        Assert.True(Player.Crystal < 10000000);
    }

    [Fact]
    public void TheHuntingMapRefusesAPlaneBelowTheBossPower()
    {
        EnterLobby();
        Click("CommonTopMenuPrefab/ControlGrid/HurntingModeButton");
        GameObject.FindObjectOfType<HurntingModeCtrl>().SendMessage("OnHurntingReadyPress");
        Assert.Equal("您的战斗力不足关卡最低战斗力，请提升战斗力至相应要求", MessageText);
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_HurntingMode, Global.LobbyPanelType);
    }

    [Fact]
    public void StartingFromTheStoreAfterTheHuntingMapStartsAHunt()
    {
        EnterLobby();
        Click("CommonTopMenuPrefab/ControlGrid/HurntingModeButton");
        Click("CommonTopMenuPrefab/ControlGrid/02_Store");
        UICamera.Notify(GameObject.FindObjectOfType<EventStoreStart>().gameObject, "OnClick", null);
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 30f));
        Assert.Equal(2, SetupDataInfo.Get.ModeLevel);
    }

    [Fact]
    public void LeavingTheGameFromSettingsGoesThroughTheServerBackToLogin()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
        EnterLobby();
        Click("SetupPanel/Drop_Button");
        Assert.Contains("Message [UILabel] @0,0,-1030 \"" + QGameDataMgr.Get.FindMessageString(eMessage.MSG_GameQuit) + "\"", Typed("tree CommonPanel"));
        Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
        Assert.True(RunUntilReal(() => GameObject.Find("MBMessageBox/Message")?.GetComponent<UILabel>().text == QGameDataMgr.Get.FindMessageString(eMessage.MSG_GameQuitSucess), 30));
        Click("CommonPanel/CommonMessageBox/MBMessageBox/OkButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "LoginScene", 5f));
    }

    [Fact]
    public void EquippingTwoPartsGoesThroughTheServerIntoTheFirstAndSecondSlot()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
        EnterLobby();
        var parts = QGameDataMgr.Get.CompatiablePartsList(Player.CurrentMainShip.Detail.BaseGroup);
        int first = ((QDataPartsAbility)parts[0]).PartsID, second = ((QDataPartsAbility)parts[1]).PartsID;
        Player.Inventory.AddParts(first);   // parts the player has looted
        Player.Inventory.AddParts(second);
        HangarUIManager.Get.SendMessage("EventPartsEquip");
        var manager = InScene<PanelPartsManage>();
        foreach (int id in new[] { first, second })
        {
            Click(id.ToString());
            manager.onTouchedBtnInstall();
            Assert.True(RunUntilReal(() => Player.CurrentMainShip.ContainParts(id), 30));
        }
        // The server's reply names the slot (the request's index echoed back as Index).
        Assert.Equal(new[] { first, second }, Player.CurrentMainShip.installedParts.Cast<PartsAbilityInfo>().Select(p => p.Id));
    }

    [Fact]
    public void TheFirstDaysLoginRewardGivesItsCoreAndRecordsTheDay()
    {
        EnterLobby(() => Player.isCompTiroTutorial = Player.isCompUpgradeTutorial = true);
        var reward = InScene<RewardPanel>();
        Assert.True(reward.gameObject.activeSelf);
        int core = Player.Core;
        Click("RewardPanel/ReceiveButton");
        Assert.Equal(core + 2000, Player.Core);
        Assert.True(reward.VerifyPanel.activeSelf);
        Assert.Equal(core + 2000, SavedCore());
        Assert.Equal(1, Player.SuccessiveLoginDays);
        Click("VerifyPanel/Button_Close");
        Assert.False(reward.VerifyPanel.activeSelf);
    }
}
