/*
 * Spawn ID with a sweep count and a maximum enemy count, as a value type.
 */
using UnityEngine;

public struct EnemySweepItem
{
	public int SpawnID;

	public int SweepCount;

	public int EnemyMaxCount;
}
