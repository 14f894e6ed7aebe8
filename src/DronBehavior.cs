/*
 * Drone enemy that resets its rotation and plays Idle on spawn.
 */
using UnityEngine;

public class DronBehavior : EnemyBaseBehavior 
{		

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		base.Update ();
	}
	
	public override void AfterSpawned ()
	{
		transform.rotation = Quaternion.identity;
		
		PlayAnim(AnimationSet.Idle);
		
		base.AfterSpawned ();
	}
	public override void TransformAttackReady()
	{
		// Its attack step only broadcasts OnAppearPos to itself and its children, and it fires
		// nothing.
		gameObject.BroadcastMessage("OnAppearPos", SendMessageOptions.DontRequireReceiver);
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos ();
	}
}
