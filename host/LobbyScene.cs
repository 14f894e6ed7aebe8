// The host's RenewalLobbyScene: the objects the lobby code finds by name or tag, with the scene's own components.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLobby()
    {
        BuildLobbyStore();
    }
}
