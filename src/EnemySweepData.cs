/*
 * Value pair of a spawn ID and a count, copied when assigned.
 */
using UnityEngine;

public struct EnemySweepData
{
	public int SpawnID;

	public int Count;
}
