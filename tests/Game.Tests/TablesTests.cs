/*
 * Checks that the shipped balance tables load through QGameDataMgr.Get and answer lookups by key,
 * and that the loader copes with a comma-decimal culture, a mode-dependent boss table and
 * malformed CSV. The mode test logs in offline first, then sets SetupDataInfo.Get.ModeLevel back
 * to 1 so later tests see story values.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// The balance tables, loaded as the game loads them: QGameDataMgr.Get from the shipped resources.
public class TablesTests : GameTest
{
    [Fact]
    public void TheTablesLoadFromTheShippedResourcesAndAnswerLookups()
    {
        QGameDataMgr data = QGameDataMgr.Get;
        Assert.NotNull(data);
        Assert.Equal(1002, data.FindPlaneAbilityData(1002).PlaneID);
        Assert.Equal(101, data.FindSubAbilityData(101).SubID);
        Assert.Equal("Buy {0} x{1}?", data.FindMessage((int)eMessage.MSG_086_StoreBuyConfirm).Context);
        Assert.NotNull(data.FindUpgradeWeaponData(1002, 1));
    }

    [Fact]
    public void DecimalCellsReadTheSameOnADeviceWithACommaDecimalSeparator()
    {
        var culture = CultureInfo.CurrentCulture;
        // In de-DE, 1.5 is written "1,5". The finally block restores the previous culture so other
        // tests keep theirs.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(1.5f, QGameDataMgr.Get.FindPlaneAbilityData(1002).RiskColliderSize); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void HuntingModeReadsTheHellTables()
    {
        QGameDataMgr data = QGameDataMgr.Get;
        QUseNetworkHelper.Get.SendAuth_LD(new REQ_AUTH_LD { userid = Global.PlayerInfo.UserID = "test" });
        SetupDataInfo.Get.ModeLevel = 1;
        int storyHP = data.FindBossAbilityData(100001).HP;
        SetupDataInfo.Get.ModeLevel = 2;
        int huntingHP = data.FindBossAbilityData(100001).HP;
        // Reset happens before the assertion so that a failing assert still leaves story mode
        // behind.
        SetupDataInfo.Get.ModeLevel = 1;
        Assert.NotEqual(storyHP, huntingHP);
    }

    [Fact]
    public void ARowWithABadKeyStopsTheLoadAndAMissingIntColumnAbortsTheTable()
    {
        Assert.NotNull(QGameDataMgr.Get);
        const string header = "MID,IDName,UIType,Context,Select01,Select02,Select03\n";
        // Rows keyed 1, X, 3: the load stops at X, so row 3 is never stored and only key 1
        // remains.
        var table = new QGameDataTable(GAME_DATA_TYPE.eMessage, header + "1,A,1,a,OK,,\nX,B,1,b,OK,,\n3,C,1,c,OK,,\n");
        Assert.Single(table.m_containerData);
        Assert.True(table.m_containerData.ContainsKey(1));
        // The stop is reported with its cause, and a load that stops so fails.
        Assert.Contains(Log, l => l.StartsWith("Error") && l.Contains("FormatException"));
        Assert.False(table.Load(GAME_DATA_TYPE.eMessage, header + "X,B,1,b,OK,,\n"));

        // The header lacks UIType and the Select columns, and even the well-formed row 1 is not
        // kept.
        var noType = new QGameDataTable(GAME_DATA_TYPE.eMessage, "MID,IDName,Context\n1,A,a\n");
        Assert.Empty(noType.m_containerData);
    }
}
