/*
 * Chooses the hit-test shape and whether splash damage lands once or per tick.
 */
using UnityEngine;

public enum SplashDamageCheckPatern
{
    Circle = 0,
    Capsule,
    Box,
}

public enum SplashDamageType
{
    Once = 0,
    Tick,
}
