/// <summary>
/// Whether the local save (LocalData) has been converted to the DES key padded to 8 characters.
/// Loaded before the save and kept under PlayerInfo.saveDESConvert ("DESConvert_01"); Save stores
/// PlayerInfo's flag, which LocalData.Save sets when it writes the save with the padded key.
/// </summary>
public class DESConvert
{
    public bool IsCompDESConvert = false;

    public static DESConvert LoadDESConvertInfo()
    {
        DESConvert info = new DESConvert();
        info.IsCompDESConvert = DataSerializeMgr.GetBool(PlayerInfo.saveDESConvert, false);
        return info;
    }

    public void Save()
    {
        IsCompDESConvert = Global.PlayerInfo.IsCompDESConvert;
        DataSerializeMgr.SetBool(PlayerInfo.saveDESConvert, IsCompDESConvert);
    }
}
