using UnityEngine;

public class BrokenPlaneBehavior : EnemyBaseBehavior 
{
	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update () 
	{
		// base.Update is not called, so this plane only moves.
		if(null != MoveHandler)
		{
			MoveHandler.MoveTo (0);
		}
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos ();
	}
}
