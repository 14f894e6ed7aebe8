/*
 * Reads the profile through Global.PlayerInfo and the setup and favourite managers, and checks
 * what survives a save. A new player has 1500 Core and an unlocked first flight 1002. A Core
 * change is written to PlayerPrefs under LocalGameData_0129 without the field name in plain text,
 * and SyncLocalData reads it back. Setup speed and a favourite come back in new instances after
 * PlayerPrefs.Reload.
 */
using UnityEngine;
using Xunit;

// The player's profile: loaded once through the tables' start, saved encrypted after each change.
public class ProfileTests : GameTest
{
    [Fact]
    public void ANewPlayerStartsFromTheDefaults()
    {
        Assert.NotNull(QGameDataMgr.Get);
        PlayerInfo player = Global.PlayerInfo;
        Assert.Equal(1500, player.Core);
        MainFlightInfo first = player.GetLocalData().m_MainFlightInfo[0];
        Assert.Equal(1002, first.FlightID);
        Assert.False(first.IsLocked);
    }

    [Fact]
    public void AChangeIsSavedEncryptedAndReadBackByTheNextLoad()
    {
        Assert.NotNull(QGameDataMgr.Get);
        // An offline login as "test" runs first, and the change and reload below act on the
        // profile it leaves.
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        Global.PlayerInfo.Core = 4321;
        Global.PlayerInfo.UpdateLocalInfo();

        string saved = PlayerPrefs.GetString("LocalGameData_0129");
        Assert.True(saved.Length > 100);
        Assert.DoesNotContain("Core", saved);

        // Core is zeroed before the reload, so 4321 afterwards can only come from the saved
        // string.
        Global.PlayerInfo.Core = 0;
        Global.PlayerInfo.SyncLocalData();
        Assert.Equal(4321, Global.PlayerInfo.Core);
    }

    [Fact]
    public void SettingsAndFavouritesKeepTheirValuesFromOneRunToTheNext()
    {
        SetupDataInfo.Get.SetSpeed(1.5f);
        SetupDataInfo.Get.SaveInfo();
        // Reload between the save and the new instance's load stands for the next run.
        PlayerPrefs.Reload();
        var next = new SetupDataInfo();
        next.LoadInfo();
        Assert.Equal(1.5f, next.GetSpeed());

        var favourites = new FavorDataMng();
        Assert.Equal(0, favourites.SetFavor(4));
        favourites.SaveData();
        PlayerPrefs.Reload();
        Assert.Equal(4, new FavorDataMng().GetDataArr()[0]);
    }
}
