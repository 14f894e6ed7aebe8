/*
 * Defines codes for enemy spawns: how an enemy moves, which enemy kind, which squadron formation,
 * and a struct bundling them. The struct holds these as plain ints rather than the enum types, so
 * a stored number only matches a member while each enum keeps its order.
 */
using UnityEngine;

public enum MOVE_TYPE
{
    MOVE_TYPE_NONE = 0,
    MOVE_TYPE_BEELINE,
    MOVE_TYPE_BEZIER,
    /// <summary>
    /// MAX is 3, one past BEZIER, so it counts NONE and both real move types.
    /// </summary>
    MOVE_TYPE_MAX,
}

public enum SPAWN_ENEMY_TYPE
{
    ENEMY_TYPE_NONE = 0,
    ENEMY_TYPE_BROKENPLANE,
    ENEMY_TYPE_RIDER,
    ENEMY_TYPE_ROCKET_RIDER,
    ENEMY_TYPE_GUARDMACHINE,
    ENEMY_TYPE_BEAMCHASER,
    ENEMY_TYPE_SHORKMISSILE,
    ENEMY_TYPE_BONUSMISSILE,
    ENEMY_TYPE_POWER_RIDER,
    ENEMY_TYPE_DRON,
    ENEMY_TYPE_TURTLE,
    ENEMY_TYPE_SUPPLYSHIP,
    ENEMY_TYPE_ESCORT_A,
    ENEMY_TYPE_ESCORT_B,
    ENEMY_TYPE_ESCORT_H,
    ENEMY_TYPE_KILLER_B,
    ENEMY_TYPE_HUNTING_C,
    ENEMY_TYPE_SINGLE_A,
    ENEMY_TYPE_FYING_C,
    /// <summary>
    /// Equals 19; new kinds added above it keep MAX one past the last kind.
    /// </summary>
    SPAWN_ENEMY_TYPE_MAX,
}

public enum SQUADRON_TYPE
{
    SQUADRON_TYPE_NONE = 0,
    SQUADRON_TYPE_HORIZONTAL,
    SQUADRON_TYPE_DIAMOND,
    SQUADRON_TYPE_RDIAGONAL,
    SQUADRON_TYPE_LDIAGONAL,
    SQUADRON_TYPE_SHAPEU,
    SQUADRON_TYPE_SHAPEDOME,
    SQUADRON_TYPE_SHAPEW,
    SQUADRON_TYPE_SHAPEM,
    SQUADRON_TYPE_SHAPEV,
    SQUADRON_TYPE_SHAPEA,
    SQUADRON_TYPE_GROUPM,
    SQUADRON_TYPE_GROUPW,
    SQUADRON_TYPE_MISSILE,
    SQUADRON_TYPE_GUARDMACHINE,
    SQUADRON_TYPE_BEAMCHASER,
    SQUADRON_TYPE_BROKENPLANE,
    SQUADRON_TYPE_DRON,
    SQUADRON_TYPE_TURTLE,
    SQUADRON_TYPE_SUPPLYSHIP,
    SQUADRON_TYPE_ESCORT_A,
    SQUADRON_TYPE_ESCORT_B,
    SQUADRON_TYPE_ESCORT_H,
    SQUADRON_TYPE_KILLER_B,
    SQUADRON_TYPE_HUNTING_C,
    /// <summary>
    /// Equals 25, one past HUNTING_C at 24.
    /// </summary>
    SQUADRON_TYPE_MAX,
}

public struct SpawnEnemyData
{
    public int SpawnPattern;
    public int SquadronType;
    public int DisappearType;
    /// <summary>
    /// Arrays are references, so a struct copy shares these arrays, and a default struct leaves
    /// them null.
    /// </summary>
    public int[] EnemyType;
    public int[] MoveType;
    public int EnemyNumber;
    public int SummonLevel;
    public int Index;
}
