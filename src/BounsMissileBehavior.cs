/*
 * Enemy attack driven by animation timing: Idle on spawn, then Attack_Ready. After that clip's
 * full length, FireReady plays Attack_Gun, and halfway through that clip FireRocket launches a
 * missile and plays Attack_ReadyBack.
 */
using UnityEngine;

public class BounsMissileBehavior : EnemyBaseBehavior
{	
	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		base.Update ();
	}
	
	public override void AfterSpawned ()
	{
		PlayAnim(AnimationSet.Idle);
		
		base.AfterSpawned ();
	}
	
	public override void TransformAttackReady ()
	{
		PlayAnim(AnimationSet.Attack_Ready);
		Invoke("FireReady" , animComponent[AnimationSet.Attack_Ready.ToString ()].length);
	}
	
	public override void FireReady ()
	{
		PlayAnim(AnimationSet.Attack_Gun);
		// Fires at half the gun clip, e.g. a 1.2 second clip fires at 0.6 seconds.
		Invoke("FireRocket" , animComponent[AnimationSet.Attack_Gun.ToString ()].length * 0.5f);
	}
	
	public override void FireRocket ()
	{
		GameObject pObj = Global.PrefabMgr.EnemySpawn(missileObject.transform);
		// The missile starts at this enemy's own x and z with y at 0, facing 180 degrees about Y.
		pObj.transform.position = new Vector3(transform.position.x , 0 , transform.position.z);
		pObj.transform.rotation = Quaternion.AngleAxis(180 , Vector3.up);
		
		// Lets the spawned missile and its children run their own spawn setup.
		pObj.BroadcastMessage("AfterSpawned");
		
		PlayAnim(AnimationSet.Attack_ReadyBack);
	}
	
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos ();
	}
}
