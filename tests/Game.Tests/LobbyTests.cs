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

    // Hunting, open once story stage 11 is passed, through the story map's mode choice (after the map's 0.1 s hiding of
    // the hunting map).
    void ToHunting()
    {
        Player.nPassMaxStoryStageID = 11;
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Typed("frames 5");
        Click("PanelStoryRoot/ModeSelectPanel/HuntingModeButton");
    }

    const string OkButton = "CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton";

    string MessageText { get { return GameObject.Find("CommonPanel").GetComponentInChildren<CommonMessageBox>().transform.Find("EmptyMessageBox/Message").GetComponent<UILabel>().text; } }

    [Fact]
    public void TheTopMenuTabsSwitchBetweenHangarStoryAndHunting()
    {
        EnterLobby();
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));   // the plane view shows and arms the planes
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        ToHunting();
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_HurntingMode, Global.LobbyPanelType);
        Assert.Equal(2, SetupDataInfo.Get.ModeLevel);
        Click("HurntingModeCtrl/ChangeStoryModeButton");   // the hunting map's ways back: to the story map, or home
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, Global.LobbyPanelType);
        Assert.Equal(1, SetupDataInfo.Get.ModeLevel);
        Typed("frames 5");
        Click("PanelStoryRoot/ModeSelectPanel/HuntingModeButton");
        Click("HurntingModeCtrl/ReturnButton");
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        Assert.True(HangarUIManager.Get.TopMenu.HangerPanel.activeInHierarchy);
    }

    [Fact]
    public void OnANewProfileHuntingIsLockedAndTheModeChoiceSaysWhy()
    {
        EnterLobby();
        Typed("click CommonTopMenuPrefab/ControlGrid/HurntingModeButton");   // the tab takes no tap
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Hanger, Global.LobbyPanelType);
        Typed("click CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Assert.Contains("no active object", Typed("click PanelStoryRoot/ModeSelectPanel/HuntingModeButton"));
        Typed("click PanelStoryRoot/ModeSelectPanel/DisHuntingModeButton");
        Assert.Equal("需要故事模式第十关才能解锁", MessageText);
        Typed("click PanelStoryRoot/ModeSelectPanel/OtherModeButton");
        Assert.Equal(QGameDataMgr.Get.FindMessage(191).Context, MessageText);
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, Global.LobbyPanelType);
    }

    [Fact]
    public void TheBackKeyInTheLobbyAsksToQuitAndCancelGoesOn()
    {
        EnterLobby();
        Typed("key Escape");
        Assert.NotNull(GameObject.Find("LobbyPanel/ApplicationQuit/QuitButton"));
        Assert.Equal(0f, Time.timeScale);
        Typed("click LobbyPanel/ApplicationQuit/CancelButton");
        Assert.Null(GameObject.Find("LobbyPanel/ApplicationQuit/QuitButton"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheFirstVisitsIntroSlideshowMovesOnAndItsSkipButtonMarksItSeen()
    {
        EnterLobby();
        Assert.False(Player.isCompDemonstrationTut_New);
        var intro = InScene<PianTouMgr>();
        Assert.True(intro.bg.activeSelf);
        // The picture's fade-in starts the first step: its caption typed; the picture fades out, then the next one fades
        // in with the second caption.
        UILabel caption = intro.CS_TypewriterEffect.GetComponent<UILabel>();
        Assert.True(RunUntil(() => caption.text == intro.TypeNum00, 5f));
        Assert.True(RunUntil(() => intro.Spr_Step.alpha == 0f, 5f));
        Assert.True(RunUntil(() => intro.Spr_Step.alpha == 1f && caption.text == intro.TypeNum01, 8f));
        Click("m_PianTouMgr/OB_Btn_Jump");
        Assert.False(intro.bg.activeSelf);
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
        // A drag on the plane list slides the next card to the centre, and its plane is chosen.
        Assert.Same(first, Player.CurrentMainShip);
        Typed("drag DraggablePanel/MainGrid/RootGrid/ItemPref_MainPlane(Clone) -200 0");
        Assert.Equal(ship.Idx, Player.CurrentMainShip.Idx);
    }

    [Fact]
    public void AnUnlockShortOfCoreTopsUpCrystalThroughTheCrystalPageThenBuys()
    {
        EnterLobby();
        ToHangar();
        MainShipInfo ship = Player.CurrentMainShip;
        Player.Core = Player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.MainBuy, ship.Id) - 1;   // one Crystal short
        Click("UpgradeAndBuyButton");   // the SDK answers unpaid
        Engine.Step();
        Assert.True(ship.IsLocked);
        Assert.Equal(string.Format(QGameDataMgr.Get.FindMessage(19).Context, "   "), MessageText);
        SkyNet.SetPaidForTest(true);
        Click("UpgradeAndBuyButton");
        Engine.Step();
        Assert.True(HangarUIManager.Get.FastPayment_Checkbox[0].GetComponent<UICheckbox>().isChecked);
        Click(OkButton);   // spend it with the Core
        Assert.False(ship.IsLocked);
        Assert.Equal(QGameDataMgr.Get.FindBilling(1).Cash - 1, Player.Crystal);
    }

    public override void Dispose()
    {
        SkyNet.SetPaidForTest(false);
        base.Dispose();
    }

    [Fact]
    public void TheWeaponUpgradeButtonRaisesTheWeaponForCoreAndNothingWithoutIt()
    {
        EnterLobby();
        MainShipInfo ship = Player.CurrentMainShip;
        int weapon = ship.Weapon.Id;
        ToHangar();
        Click("Button_Next");   // from the plane on sale back to the player's own
        RunUntil(() => false, 1f);
        Click("UpgradeAndBuyButton");
        Player.Core = 0;   // without the Core nothing changes
        Click("UpgradePartsItem0/UpgradeButton");
        Assert.Equal(weapon, Player.CurrentMainShip.Weapon.Id);
        Assert.Equal(0, Player.Core);
        Assert.Equal(QGameDataMgr.Get.FindMessage(12).Context, GameObject.Find("MBMessageBox/Message").GetComponent<UILabel>().text);   // the Core page is offered
        Assert.DoesNotContain(Log, l => l.Contains("REQ_UPGRADE_MAIN"));
        Player.Core = 100000;
        Click("UpgradePartsItem0/UpgradeButton");
        Assert.Equal(weapon + 1, Player.CurrentMainShip.Weapon.Id);
        Assert.True(Player.Core < 100000);
        int left = Player.Core;
        Assert.Equal(left, SavedCore());
    }

    [Fact]
    public void AWingmanBoughtInTheHangarIsChosenInTheWingmanBoxByDragAndEquipped()
    {
        EnterLobby();
        SubShipInfo first = Player.CurrentSub, laser = Player.Inventory.FindSubShipByDataId(104);
        Click("HomePage/HomeSubView");   // the wingman card slides in; a second click opens the wingman box
        Click("HomePage/HomeSubView");
        Click("ChangeSubPlaneBoxMgr/AllChild/Button_GuanLiJiKu");
        RunUntil(() => false, 1f);
        Click("Button_Next");
        RunUntil(() => false, 1f);
        Click("UpgradeAndBuyButton");
        Assert.False(laser.IsLocked);
        Assert.True(Player.Core < 1500);
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");   // back to the home page, the equipped wingman again
        Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
        Assert.Same(first, Player.CurrentSub);
        Click("HomePage/HomeSubView");
        Click("HomePage/HomeSubView");
        Typed("drag ChangeSubPlaneBoxMgr/AllChild/DraggablePanel/OBJ_UIGrid/SubCard1 -228 0");
        Click("ChangeSubPlaneBoxMgr/AllChild/Button_confirmOrUnLoad");
        Assert.Same(laser, Player.CurrentSub);
        Assert.Equal(laser.Idx, Player.SubShipIdx_Equip);
        Click("ChangeSubPlaneBoxMgr/AllChild/Button_confirmOrUnLoad");   // the equipped one's button unloads it
        Assert.Null(Player.CurrentSub);
    }

    [Fact]
    public void WithTheFirstWingmanLockedTheWingmanBoxEquipsTheFirstOwnedOne()
    {
        SubShipInfo owned = null;
        EnterLobby(() =>
        {
            Player.Inventory.SubShipList[0].IsLocked = true;   // only the second wingman owned, none equipped
            owned = Player.Inventory.SubShipList[1];
            owned.IsLocked = false;
            Player.CurrentSub = null;
        });
        Click("HomePage/HomeSubView");   // the wingman card slides in; a second click opens the wingman box
        Click("HomePage/HomeSubView");
        Click("ChangeSubPlaneBoxMgr/AllChild/Button_confirmOrUnLoad");
        Assert.Same(owned, Player.CurrentSub);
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
        Click("SubUpgradePanel/Button_ShengJiManJi");   // max out
        Click(OkButton);
        Assert.True(Player.CurrentSub.IsMaxLevel);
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
        SetupDataInfo.Get.SetSpeed(1f);   // the slowest
        GameObject panel = InScene<SetupPanel>().gameObject;
        Assert.False(panel.activeSelf);
        Click("CommonBottomMenuPrefab/Event_Option");   // the bottom bar's option button opens the settings
        bool bgm = SetupDataInfo.Get.IsBgmEnable();
        Click("SetupPanel/Sound_Bgm_checkbox");
        Assert.Equal(!bgm, SetupDataInfo.Get.IsBgmEnable());
        Typed("drag SetupPanel/Speed_Slider 100 0");   // half the slider's length: from the slowest speed to the middle
        Click("SetupPanel/Button_Close");
        Assert.False(panel.activeSelf);
        Click("CommonBottomMenuPrefab/Event_Option");   // and again once closed
        Assert.True(panel.activeSelf);
        PlayerPrefs.Reload();
        var saved = new SetupDataInfo();
        saved.LoadInfo();
        Assert.Equal(!bgm, saved.IsBgmEnable());
        Assert.Equal(1.5f, saved.GetSpeed(), 3);
    }

    [Fact]
    public void StartingAStoryStageLoadsTheBattle()
    {
        EnterLobby();
        Player.isCompDemonstrationTut = Player.isCompDemonstrationTut_New = true;
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Click("PanelStoryRoot/story01/Checkbox");   // the stage's info box, with the first win's Crystal
        Assert.Contains("\" 20 \"", Typed("tree PanelStoryRoot/m_StoryInfoMsgBox/m_StoryFirstPassDescr"));
        Click("PanelStoryRoot/m_StoryInfoMsgBox/Button_Start");
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_Store, Global.LobbyPanelType);
        Click("CommonTopMenuPrefab/StoreStartButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 30f));
        Assert.Equal(1, Player.nCurrentSelectStoryStageID);
    }

    [Fact]
    public void ALockedPlaneCannotStartABattle()
    {
        EnterLobby();
        MainShipInfo locked = Player.Inventory.FindMainShipByDataId(1101);
        Global.FavorDataMng.SetFavor(0, locked.Idx);   // a queue led by a plane not bought
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");
        Click("PanelStoryRoot/story01/Checkbox");
        Click("PanelStoryRoot/m_StoryInfoMsgBox/Button_Start");
        Click("CommonTopMenuPrefab/StoreStartButton");   // the stage's pictures, then the start refused
        Assert.True(RunUntil(() => GameObject.Find("EmptyMessageBox/Message")?.GetComponent<UILabel>().text == QGameDataMgr.Get.FindMessage(42).Context, 30f));
        Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
    }

    [Fact]
    public void ASecondPlaneIsQueuedInTheSlotTheCarouselTurnsToByAPickInThePlaneBox()
    {
        // A player past story stage 3, which opens the queue's second slot.
        EnterLobby(() => { Player.nPassMaxStoryStageID = 3; Player.OnSetFavorStageData(); });
        MainShipInfo first = Player.CurrentMainShip;
        ToHangar();
        MainShipInfo second = Player.CurrentMainShip;   // the first plane for sale, bought
        Click("UpgradeAndBuyButton");
        Click("CommonTopMenuPrefab/ControlGrid/StoryModeButton");   // back to the home page
        Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
        Typed("drag HangarUIManager/HomeSliderPanel -320 0");   // a swipe turns the carousel to the second slot
        RunUntil(() => false, 3f);
        Click("HomePage/m_PanelHomeInfo/SettingButton");
        Typed("drag MainBoxMgr/AllChild/DraggablePanel/UIGrid_Self/ChangePlaneBoxInfo(Clone) -228 0");   // the second card
        Click("MainBoxMgr/AllChild/Button_confirmOrUnLoad");
        Click("MainBoxMgr/AllChild/Button_Close");
        Assert.Equal(new[] { first.Idx, second.Idx, -1 }, Global.FavorDataMng.GetDataArr());
        Assert.Equal(1, second.FavorCount);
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
        Click("UpgradePanel/Button_ShengJiManJi");   // max out, once the message box is answered
        Click(OkButton);
        MainShipInfo ship = Player.CurrentMainShip;
        Assert.True(ship.IsMaxLevel);
        Assert.True(Player.Core < 10000000);

        int target = ship.Detail.StepUpPlane[1];   // the second (right) class card, named #2 beside the same-named first
        Click("UpgradePanel/Button_ShengJiManJi");   // now the step up: the class cards
        string button = "click UpgradePanel/RootGrid/ClassUpgradeItemPrefab(Clone)#2/ClassUpgradeButton_Core";
        Player.Crystal = 0;   // without the Crystal price nothing changes
        Typed(button);
        Click(OkButton);
        Assert.Same(ship, Player.CurrentMainShip);
        Assert.Equal(0, Player.Crystal);
        Player.Crystal = 10000000;
        Typed(button);
        Click(OkButton);
        Assert.Equal(target, Player.CurrentMainShip.Id);
        Assert.True(Player.Crystal < 10000000);
    }

    [Fact]
    public void TheHuntingMapRefusesAPlaneBelowTheBossPower()
    {
        EnterLobby();
        ToHunting();
        Click("HurntingModeCtrl/ReadyButton");
        Assert.Equal("您的战斗力不足关卡最低战斗力，请提升战斗力至相应要求", MessageText);
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_HurntingMode, Global.LobbyPanelType);
        // The boss choice: the next boss (its hint shown, its power asked), and back round from the first to the last.
        Click("HurntingModeCtrl/NextBossButton");
        Assert.True(GameObject.Find("HurntingModeCtrl/Hint1") != null && GameObject.Find("HurntingModeCtrl/Hint0") == null);
        Assert.Equal(Player.GetDic_NewHunttingModeAbilityContent(1).OpponentLowATK.ToString(), GameObject.Find("HurntingModeCtrl/Label_ATK").GetComponent<UILabel>().text);
        Click("HurntingModeCtrl/PrevBossButton");
        Click("HurntingModeCtrl/PrevBossButton");
        Assert.NotNull(GameObject.Find("HurntingModeCtrl/Hint2"));
    }

    [Fact]
    public void StartingFromTheStoreAfterTheHuntingMapStartsAHunt()
    {
        EnterLobby();
        ToHunting();
        Click("CommonTopMenuPrefab/ControlGrid/02_Store");
        Click("CommonTopMenuPrefab/StoreStartButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 30f));
        Assert.Equal(2, SetupDataInfo.Get.ModeLevel);
    }

    [Fact]
    public void LeavingTheGameFromSettingsGoesThroughTheServerBackToLogin()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
        EnterLobby();
        Click("CommonBottomMenuPrefab/Event_Option");
        Click("SetupPanel/Drop_Button");
        Assert.Contains("Message [UILabel] @0,0,-1030 \"" + QGameDataMgr.Get.FindMessageString(eMessage.MSG_GameQuit) + "\"", Typed("tree CommonPanel"));
        Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
        Assert.True(RunUntilReal(() => GameObject.Find("MBMessageBox/Message")?.GetComponent<UILabel>().text == QGameDataMgr.Get.FindMessageString(eMessage.MSG_GameQuitSucess), 30));
        Click("CommonPanel/CommonMessageBox/MBMessageBox/OkButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "LoginScene", 5f));
    }

    [Fact]
    public void TwoPartsAreEquippedAndTwoCombinedThroughTheServer()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")), "run the tests with tests/run");
        EnterLobby();
        var parts = QGameDataMgr.Get.CompatiablePartsList(Player.CurrentMainShip.Detail.BaseGroup);
        int first = ((QDataPartsAbility)parts[0]).PartsID, second = ((QDataPartsAbility)parts[1]).PartsID;
        foreach (int id in new[] { first, second, 990101, 990102 }) Player.Inventory.AddParts(id);   // parts the player has looted
        Click("HangarUIManager/partsLeftButton");
        foreach (int id in new[] { first, second })
        {
            Click("gridPartsList/" + id);
            Click("panelPartsManager/btnInstall");
            Assert.True(RunUntilReal(() => Player.CurrentMainShip.ContainParts(id), 30));
        }
        // The server's reply names the slot (the request's index echoed back as Index).
        Assert.Equal(new[] { first, second }, Player.CurrentMainShip.installedParts.Cast<PartsAbilityInfo>().Select(p => p.Id));

        // Combining two grade-B parts: the first, the choice of the second among that grade, the combine.
        Click("panelPartsManager/btnCombination");
        Click("PanelPartsCombine/scrollView/grid/990101");
        Click("PanelPartsCombine/CombiButton");
        Click("PanelPartsCombine/scrollView/grid/990102");
        Assert.Equal(990102, GameObject.Find("selectedRightParts").GetComponent<SelectedCombiParts>().PartsID);
        Click("PanelPartsCombine/CombiButton");
        // The request goes; the server stand-in, which keeps no game rules, refuses it, and the client shows why.
        Assert.True(RunUntilReal(() => Typed("tree CommonPanel").Contains("COMBINEPARTS needs game rules"), 30));
        Click("PanelPartsCombine/Button_Close");
        Click("panelPartsManager/Button_Close");   // the hangar's slots show the parts equipped
        Assert.Equal(((QDataPartsAbility)parts[1]).IconResource, HangarUIManager.Get.partsRightButton.GetComponent<UISprite>().spriteName);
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
