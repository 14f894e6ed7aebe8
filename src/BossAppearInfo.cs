/*
 * Value pair of a boss ID and a stage level, copied on assignment.
 */
using UnityEngine;

public struct BossAppearInfo
{
	public int BossID;

	public int StageLevel;
}
