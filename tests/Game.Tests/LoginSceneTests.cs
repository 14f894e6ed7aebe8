/*
 * Drives the login scene through its own buttons: Click sends OnClick to an object under
 * UIRoot/Camera and steps the engine once, and the asserts then read scene names, player fields,
 * saved strings and the log. The guest-play count is a JSON string kept under "GuestGameData" by
 * DataSerializeMgr. SaveGuestPlays writes it before the scene loads, and GuestPlays reads it back
 * afterwards. Profile persistence is checked across Engine.Reset and PlayerPrefs.Reload, so a
 * value must be written out with UpdateLocalInfo before the reset.
 */
using UnityEngine;
using Xunit;

// The login scene as the host builds it: tables and profile, terms, login, guest play, Kakao dummy, quit dialog.
public class LoginSceneTests : GameTest
{
    /// <summary>
    /// Paths given to Find and Click are relative to the login camera; Typed commands take full
    /// paths from UIRoot instead.
    /// </summary>
    static GameObject Find(string path) { return GameObject.Find("UIRoot/Camera/" + path); }

    /// <summary>
    /// The single step after the notify lets the handler's effects show before the next assert.
    /// </summary>
    static void Click(string path) { UICamera.Notify(Find(path), "OnClick", null); Engine.Step(); }

    static void LoadLogin() { Engine.LoadScene("LoginScene"); Engine.Step(); }

    static void SaveGuestPlays(int count)
    {
        // lastPlayed is set to now, so the stored count reads as plays made today.
        DataSerializeMgr.SetString("GuestGameData", LitJson.JsonMapper.ToJson(new GuestGameData { lastPlayed = System.DateTime.Now, countPlayed = count }));
    }

    static int GuestPlays()
    {
        return LitJson.JsonMapper.ToObject<GuestGameData>(DataSerializeMgr.GetString("GuestGameData")).countPlayed;
    }

    [Fact]
    public void TheSceneLoadsTheTablesAndTheSavedProfile()
    {
        LoadLogin();
        Click("LoginButton");
        Global.PlayerInfo.Core = 4321;   // a change the lobby saves
        Global.PlayerInfo.UpdateLocalInfo();
        Engine.Reset();          // the next run: the tables' object is gone, the saved values stay
        PlayerPrefs.Reload();
        // Zeroing Core after the reload means the 4321 asserted below can only come from the
        // profile loaded with the scene.
        Global.PlayerInfo.Core = 0;

        LoadLogin();
        Assert.Equal("Play as Guest", Find("GuestButton/Label").GetComponent<UILabel>().text);
        Assert.Equal(4321, Global.PlayerInfo.Core);
        Assert.Contains(Log, l => l.Contains("game data tables loaded"));
    }

    [Fact]
    public void TheTermsPanelClosesOnlyWhenBothBoxesAreTicked()
    {
        LoadLogin();
        Click("TermsPanel/Checkbox0");
        Assert.True(Find("TermsPanel").activeSelf);
        // Ticking only the first box removes its FirstMark child while the panel stays open.
        Assert.Null(Find("TermsPanel/Checkbox0/FirstMark"));

        Click("TermsPanel/Checkbox1");
        // With both boxes ticked the panel is removed, not just hidden, so Find returns null.
        Assert.Null(Find("TermsPanel"));
    }

    [Fact]
    public void TheTermsExitAsksToQuit()
    {
        LoadLogin();
        Click("TermsPanel/ExitButton");
        Assert.Equal("Quit the game?", Find("ApplicationQuit/Message").GetComponent<UILabel>().text);
        Assert.Equal(0f, Time.timeScale);

        Click("ApplicationQuit/QuitButton");
        Assert.Contains("Log: Application.Quit", Log);
    }

    [Fact]
    public void TheLoginButtonRunsTheOfflineChainAndLoadsTheLobby()
    {
        LoadLogin();
        // With UserID cleared, the name asserted later can only come from the offline reply.
        Global.PlayerInfo.UserID = null;
        GameObject spinner = Find("LoginButton").GetComponent<LoginSendEventHandler>().m_spriteLoop;
        // Notify is called without a step, so the spinner is checked as the handler left it,
        // before any frame runs.
        UICamera.Notify(Find("LoginButton"), "OnClick", null);
        Assert.True(spinner.activeSelf);

        Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 2f));
        Assert.Equal("sample_user", Global.PlayerInfo.UserID);   // the offline init reply's name
        Assert.Equal(1000, Global.PlayerInfo.GameTicket.Quantity);
        Assert.Equal(1500, Global.PlayerInfo.Core);
        Assert.NotNull(Global.PlayerInfo.Inventory.FindMainShipByDataId(1002));
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheGuestButtonStartsAGameAndCountsThePlay()
    {
        LoadLogin();
        Click("GuestButton");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene", 1f));
        Assert.Equal(1, GuestPlays());
    }

    [Fact]
    public void TheSixthGuestPlayOfTheDayIsRefused()
    {
        SaveGuestPlays(5);
        LoadLogin();
        Typed("click UIRoot/Camera/GuestButton");
        // One second is the same window the guest game gets to reach MainGameScene in the test
        // above.
        Engine.RunFor(1f);
        Assert.Equal("LoginScene", Application.loadedLevelName);
        // The count staying at 5 shows that a refused play is not counted.
        Assert.Equal(5, GuestPlays());
        Assert.Contains("guest games are used up", Typed("tree UIRoot/Camera/CommonPanel/CommonMessageBox/MBMessageBox/Message"));
    }

    [Fact]
    public void TheKakaoDummyLogsInAndLogsOutToTheLoginScene()
    {
        // Resetting bInit and the token makes the scene load run the dummy's login again, so the
        // "1" seen comes from this load.
        QKakaoDummyMgr.bInit = false;
        Global.PlayerInfo.KakaoToken = null;
        LoadLogin();
        Assert.Equal("1", Global.PlayerInfo.KakaoToken);

        GameObject button = Find("LoginButton");
        QKakaoDummyMgr.Get.SendLogOut();
        Engine.Step();
        // This uses UnityEngine.Object equality, which is true once the old scene's button is
        // destroyed; the LoginButton found afterwards belongs to the reloaded scene.
        Assert.True(button == null);
        Assert.Equal("LoginScene", Application.loadedLevelName);
        Assert.NotNull(Find("LoginButton"));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogAndCancelClosesIt()
    {
        LoadLogin();
        Assert.Null(Find("ApplicationQuit/QuitButton"));
        // The key is held for one step and then released before a second step.
        Input.KeysDown.Add(KeyCode.Escape);
        Engine.Step();
        Input.KeysDown.Clear();
        Engine.Step();
        Assert.NotNull(Find("ApplicationQuit/QuitButton"));
        Assert.Equal(0f, Time.timeScale);

        Click("ApplicationQuit/CancelButton");
        Assert.Null(Find("ApplicationQuit/QuitButton"));
        Assert.Equal(1f, Time.timeScale);
    }
}
