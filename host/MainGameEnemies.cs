// The host's MainGameScene, its enemy side: enemy and boss prefabs, background, stream mode, sound.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainGameEnemies()
    {
    }
}
