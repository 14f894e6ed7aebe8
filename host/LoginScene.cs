// The host's LoginScene: the objects the login code finds by name or tag, with the scene's own components.
using UnityEngine;

public static partial class Scenes
{
    static void BuildLogin()
    {
    }
}
