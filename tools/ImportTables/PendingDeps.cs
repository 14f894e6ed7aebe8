// Compile-only placeholders for the three outside names that src/QGameDataMgr.cs mentions (Global, SetupDataInfo,
// SpawnEnemyMgr), used only while Game.csproj still leaves QGameDataMgr.cs out (see ImportTables.csproj). The import tool
// never calls the members below: it uses CheckCryptDataCount, SetGameData, SignDataUpdateDate and QGameDataTable only.
public class Global
{
    public static PendingPlayerInfo PlayerInfo;
    public static int BossSpawnEditMode_StageLevel;
    public static PendingUtilFunc UtilFunction;
}

public class PendingPlayerInfo
{
    public int HellModeCurrentLevel;
    public void SyncLocalData() { throw new System.NotSupportedException("not part of the import step"); }
}

public class PendingUtilFunc
{
    public MAIN_PLANE_GROUP GetPartsBaseGroup(int planeBaseGroup) { throw new System.NotSupportedException("not part of the import step"); }
}

public class SetupDataInfo
{
    public static SetupDataInfo Get;
    public int ModeLevel;
}

public class SpawnEnemyMgr
{
    public static SpawnEnemyMgr Get;
    public PendingStageLeveling SpawnstageLeveling;
}

public class PendingStageLeveling
{
    public int GetAllClearStageIndex() { throw new System.NotSupportedException("not part of the import step"); }
}
