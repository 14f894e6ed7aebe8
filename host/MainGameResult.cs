// The host's MainGameScene, its end of game: continue and revive, game over and result, pause.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGameResult()
    {
    }
}
