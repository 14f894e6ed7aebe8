// In game, part 3: a plane's death, the next plane or the revive choice, the finish and result, the pause.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameEndTests : InGameTest
{
    PlayerInfo Player { get { return Global.PlayerInfo; } }

    const string Hud = "UIRoot/MainUICamera/Stretch/HUD/";

    // A continue leaves the next plane's entry flags on the shared player, and the sortie queue stays in the
    // shared queue; later tests start without them.
    public override void Dispose()
    {
        Global.PlayerInfo.isContinueRebirth = Global.PlayerInfo.isContinueAppear = false;
        for (int i = 0; i < 3; i++) Global.FavorDataMng.SetFavor(i, -1);
        base.Dispose();
    }

    static void Click(string path) { UICamera.Notify(GameObject.Find(path), "OnClick", null); Engine.Step(); }

    // Story stage 1, settled past its first frames.
    GameObject StartGame(System.Action setUp = null)
    {
        GameObject plane = StartStage(1, setUp);
        Engine.RunFor(2f);
        return plane;
    }

    // Enemy shots strong enough to destroy the plane, until it is down (a carried save shield takes the first).
    static void ShootDown(GameObject plane)
    {
        DamageInfo hp = plane.GetComponent<DamageInfo>();
        for (int i = 0; i < 5 && hp.CurrentHp > 0; i++)
        {
            EnemyShotAt(plane, 100000);
            Engine.RunFor(3f);
        }
        Assert.True(hp.CurrentHp <= 0);
    }

    static GameObject ReviveChoice { get { return Object.FindObjectOfType<NewContinueGameDialog>().AllNewChild; } }

    [Fact]
    public void TheLastDeathGivenUpShowsTheResultWithTheFinishSavedThenReturnsToTheLobby()
    {
        StartStoryFromLobby(true);
        // The table's waves are kept out, so the loot is only what the test gives.
        SpawnEnemyMgr.Get.enabled = false;
        Engine.RunFor(2f);

        int core = Player.Core;
        PartsAbilityInfo part = Player.Inventory.FindParts(990101);
        int parts = part == null ? 0 : part.Quantity;
        Player.GameInfo.TakeCore = 50;
        Player.GameInfo.takePartsAbility(990101);   // a looted part
        ShootDown(GameObject.FindWithTag("Player"));
        Assert.True(RunUntil(() => ReviveChoice.activeSelf, 5f));
        Assert.Null(GameObject.FindWithTag("Player"));

        Click(Hud + "NewContinuePanel/AllNewChild/Button_GiveUp");
        var result = Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler;
        Assert.True(RunUntil(() => result.gameObject.activeSelf, 10f));
        Assert.True(result.m_loseEffect.activeSelf);
        Assert.Equal("50", result.m_GotGoldLbl.text);
        Assert.Equal(core + 50, Player.Core);
        Player.Core = -1;
        Player.SyncLocalData();
        Assert.Equal(core + 50, Player.Core);
        // The looted part goes into the inventory and its row into the list.
        Assert.True(RunUntil(() => Player.Inventory.FindParts(990101) != null && Player.Inventory.FindParts(990101).Quantity == parts + 1, 2f));
        Assert.NotNull(GameObject.Find(Hud + "IngameResultPanel/GetPartsPanel/m_objPanel/m_objGrid/990101"));

        Click(Hud + "InGameOverResult/Button_OK");
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f));
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, Global.LobbyPanelType);
    }

    // The stage's boss falls: the win, its stars, the first win's Crystal and the next stage opened on the map; the
    // battle's sounds all play (each has its placeholder).
    [Fact]
    public void AWonStageShowsTheWinStoresItsStarsAndCrystalAndOpensTheNextStage()
    {
        StartGame(() => Player._IsCanGetTheReward = false);   // the story rewards are the lobby's (not built here)
        int crystal = Player.Crystal;
        FinishingShot(StageBoss().gameObject);
        var result = Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler;
        Assert.True(RunUntil(() => result.gameObject.activeSelf, 20f));
        Assert.True(result.m_winEffect.activeSelf);
        Assert.Equal("20", result.m_GotCrytalLbl.text);
        Assert.Equal(crystal + 20, Player.Crystal);
        Assert.Equal(2, Player.nPassMaxStoryStageID);
        Engine.RunFor(1f);
        Assert.True(result.m_Start1Obj.activeSelf);
        Player.m_StoryStage_AwardStarNum[0].StoryAwardStarNum_stage = 0;
        Player.SyncLocalData();
        Assert.Equal(3, Player.m_StoryStage_AwardStarNum[0].StoryAwardStarNum_stage);
        Assert.DoesNotContain(Log, l => l.Contains("sound resource load fail") || l.Contains("AudioSource"));

        Click(Hud + "InGameOverResult/Button_OK");
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f));
        Engine.RunFor(1f);
        Assert.Equal(2, Object.FindObjectOfType<storyintroctrl>().m_CurrentStoryStageMax);
    }

    // The lobby loads, and nothing on the way there threw, but for the game's own BuffInfo.OnDestroy, which throws when the
    // battle is left with a shield up (a random pickup): the scene's object pool is gone by then.
    void LobbyLoadsWithoutAnException()
    {
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f));
        Engine.RunFor(1f);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception") && !l.Contains("BuffInfo.OnDestroy"));
    }

    // A guest never passes the login's init: its won stage shows the result, and OK leads to the lobby.
    [Fact]
    public void AGuestsWonStageShowsTheWinThenTheLobby()
    {
        StartGuestGame();
        FinishingShot(StageBoss().gameObject);
        var result = Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler;
        Assert.True(RunUntil(() => result.gameObject.activeSelf, 20f));
        Assert.True(result.m_winEffect.activeSelf);
        Typed("click " + Hud + "InGameOverResult/Button_OK");
        LobbyLoadsWithoutAnException();
    }

    // A guest's lost plane given up shows the loss (the finish's wait closed); the pause's give-up leads to the lobby.
    [Fact]
    public void AGuestsGiveUpsShowTheLossAndReturnToTheLobby()
    {
        GameObject plane = StartGuestGame();
        Engine.RunFor(2f);   // past its entry
        ShootDown(plane);
        Assert.True(RunUntil(() => ReviveChoice.activeSelf, 5f));
        Typed("click " + Hud + "NewContinuePanel/AllNewChild/Button_GiveUp");
        var result = Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler;
        Assert.True(RunUntil(() => result.gameObject.activeSelf, 10f));
        Assert.True(result.m_loseEffect.activeSelf);
        Assert.Contains("Log: WaitNetwork Hide REQ_FINISH (0 pending)", Log);
        Assert.Equal(1, Player.nPassMaxStoryStageID);   // the profile's furthest stage stays

        StartGuestGame();
        Typed("key Escape");
        Typed("click " + Hud + "PauseDialog/Button_GiveUp");
        LobbyLoadsWithoutAnException();
    }

    // A first win from the map's stage box pays the stage's story reward (placeholder data: 100 Gold, added to Core),
    // which the lobby's reward pop-up then shows.
    [Fact]
    public void AFirstStoryWinGrantsTheStagesRewardAndTheLobbyShowsIt()
    {
        StartStoryFromLobby(true);
        int core = Player.Core;
        FinishingShot(StageBoss().gameObject);
        var result = Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler;
        Assert.True(RunUntil(() => result.gameObject.activeSelf, 20f));
        Assert.Equal(core + Player.GameInfo.TakeCore + 100, Player.Core);   // the loot and the reward
        Typed("click " + Hud + "InGameOverResult/Button_OK");
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f));
        Engine.Run(2);
        Assert.Contains("Num [UILabel] @0,0,0 \"X 100\"", Typed("tree RewardPopMgr/AllChild/Panel_Prop/ItemPosition/Item0"));
    }

    [Fact]
    public void ADeathWithPlanesLeftInTheSortieQueueContinuesWithTheNext()
    {
        MainShipInfo next = null;
        GameObject plane = StartGame(() =>
        {
            next = Player.Inventory.MainShipList.First(s => s.Idx != Player.CurrentMainShip.Idx);
            Global.FavorDataMng.SetFavor(0, Player.CurrentMainShip.Idx);
            Global.FavorDataMng.SetFavor(1, next.Idx);
        });

        ShootDown(plane);
        Assert.True(RunUntil(() => Player.GameInfo.CurrentMainShipIdx == next.Idx, 8f));
        Engine.Run(2);
        Assert.Equal(next.Detail.PlaneType, GameObject.FindWithTag("Player").GetComponent<PlayerBehavior>().planeType);
        Assert.False(ReviveChoice.activeSelf);
    }

    [Fact]
    public void AnUnpaidReviveKeepsTheGameOver()
    {
        ShootDown(StartGame());
        Assert.True(RunUntil(() => ReviveChoice.activeSelf, 5f));

        Click(Hud + "NewContinuePanel/AllNewChild/ChoicePlane_L/Button_ReliveL");
        Engine.Run(3);
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.True(ReviveChoice.activeSelf);
        Assert.False(Object.FindObjectOfType<ResultPanelHandler>().m_InGameOverResultHandler.gameObject.activeSelf);
    }

    [Fact]
    public void ThePauseSavesItsSettingsOnContinueAndGivingUpReturnsToTheLobby()
    {
        StartGame();
        Player.isCompDemonstrationTut = Player.isCompUpgradeTutorial = true;
        Typed("key Escape");   // the back key opens the pause like its button
        Assert.Equal(0f, Time.timeScale);
        float shown = Time.realtimeSinceStartup;
        Typed("wait 1");   // a player's wait goes on while paused
        Assert.True(Time.realtimeSinceStartup >= shown + 1f);
        GameObject pause = GameObject.FindWithTag("PausePanel");
        Typed("drag " + Hud + "PauseDialog/MoveSliderBar -200 0");   // to the slowest, then a quarter of its 200 up
        Typed("drag " + Hud + "PauseDialog/MoveSliderBar 50 0");
        Click(Hud + "PauseDialog/CheckboxL");   // the bomb button's side: left, no longer right
        Assert.False(pause.GetComponent<PauseDialog>().RightCheckBox.isChecked);
        Click(Hud + "PauseDialog/Button_Continue");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.activeSelf);
        var saved = new SetupDataInfo();
        saved.LoadInfo();
        Assert.Equal(0.25f, saved.GetSpeedByPercent(), 3);
        Assert.False(saved.IsBombButtonPos);

        Click(Hud + "PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.activeSelf);
        Click(Hud + "PauseDialog/Button_GiveUp");
        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(TopMenuEvent.TopMenuPanelType.Panel_StoryMode, Global.LobbyPanelType);
    }
}
