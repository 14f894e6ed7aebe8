using UnityEngine;

/// <summary>
/// 보스 폭격 스킬. 보스
/// </summary>
public class BossBombbardShotSkill : MonoBehaviour 
{
	/// <summary>
	/// Start and Update are empty; this skill does nothing yet.
	/// </summary>
	void Start() 
	{

	}
	
	void Update() 
	{

	}
}
