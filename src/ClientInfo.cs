/// <summary>
/// What the client keeps about itself: the version shown in the settings panel and the game option
/// string the init reply carries.
/// </summary>
public class ClientInfo
{
    public string Version { get; set; }
    public string GameOption { get; set; }
}
