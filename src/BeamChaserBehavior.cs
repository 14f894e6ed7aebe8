/*
 * Drives an enemy that, after base updates, keeps moving toward its disappear position on a delay
 * each frame. It turns 180 degrees about Y when spawned, and its attack chains
 * TransformAttackReady, FireReady and FireRocket through zero-delay Invokes.
 */
using UnityEngine;

public class BeamChaserBehavior : EnemyBaseBehavior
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
				
		MoveHandler.MoveToDisAppearPosByDelay();
			
	}
	
	public override void AfterSpawned ()
	{
		// EventFire is scheduled first, so it runs one second after spawn whatever the base setup
		// does next.
		Invoke ("EventFire" , 1.0f);
		
		Quaternion angle = Quaternion.AngleAxis(180, Vector3.up);
		transform.rotation = angle;
		
		base.AfterSpawned ();
	}
	public override void TransformAttackReady()
	{
		Invoke("FireReady" , 0);
	}
	
	public override void FireReady ()
	{
		Invoke("FireRocket" , 0);
	}
	
	public override void FireRocket ()
	{
		//폭발 파티클 표시되도록 사용하지 않는 bomb을 꺼내서 사용한다
		GameObject pObj = Global.PrefabMgr.EnemySpawn( missileObject.transform );
		
		// The missile takes the gun's x and z, but y is forced to 0 to keep it on the play plane.
		pObj.transform.position = new Vector3(gunTransform.transform.position.x , 
											0 , 
											gunTransform.transform.position.z);
		
		pObj.transform.rotation = Quaternion.AngleAxis(180 , Vector3.up);
		
		// The missile is destroyed 0.2 seconds after spawning.
		Destroy(pObj , 0.2f);
	}
	
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos ();
	}
}
