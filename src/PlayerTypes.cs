/*
 * Lists the sub-weapon kinds and the sub-plane kinds, both starting at None = 0. It also declares
 * a struct that ties a target object to a via position and a list index.
 */
using UnityEngine;

public enum PLAYER_SUBWEAPON_TYPE
{
    None = 0,
    SideShot,
    HomingShot,
    Grenade,
    LineGrenade,
    Missile,
    HomingMissile,
    BeamTrail,
    Reflection,
    Frisbee,
    Laser,
    BomeShot,
    SideShot_R,
    HomingShot_R,
    Janus,
    WiperLaser,
    ShieldLauncher,
}

public enum SUB_TYPE
{
    None = 0,
    Rocket1,
    Rocket2,
    Rocket3,
    Laser1,
    Laser2,
    Laser3,
    Gun1,
    Gun2,
    Gun3,
    Drill1,
    Drill2,
    Drill3,
    Flame1,
    Flame2,
    Flame3,
    Trooper,
    Buster,
    Buster2,
    Phantom,
    Phantom2,
    Crescendo1,
    Crescendo2,
    Crescendo3,
}

/// <summary>
/// Copying this struct copies the GameObject reference, not the object, so both copies point at the
/// same scene object.
/// </summary>
public struct PlasmaEntity
{
    public GameObject targetObject;
    public Vector2 viaPosition;
    public int ListIndex;
}
