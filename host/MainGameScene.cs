// The host's MainGameScene: the objects the in-game code finds by name or tag, with the scene's own components.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGame()
    {
    }
}
