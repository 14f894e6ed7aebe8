using UnityEngine;

/// <summary>
/// Values are fixed explicitly, so EASY, NORMAL and HELL keep 0, 1 and 2 even if members are added.
/// </summary>
public enum MODE_LEVEL_TYPE
{
	EASY = 0,
	NORMAL = 1,
	HELL = 2,
	/// <summary>
	/// MAX takes 3 and marks the count of difficulty levels, not a playable level.
	/// </summary>
	MAX,
	/// <summary>
	/// The classic (normal) mode under the name SpawnSystem uses; kept after MAX so MAX stays 3.
	/// </summary>
	CLASSIC = NORMAL,
} //난이도 type
