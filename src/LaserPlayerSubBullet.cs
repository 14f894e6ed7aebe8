using UnityEngine;

/// <summary>
/// Add-shot laser beam: it does not fly but keeps its place beside the plane that fired it
/// (mParentPlaneObj), passes through enemies, and has the shot's collider width. Its SubLaserLife
/// child makes it strike and ends it.
/// </summary>
public class LaserPlayerSubBullet : PlayerSubBullet
{
	private Vector3 offset;

	protected override void Start()
	{
		base.Start();

		penetrate = true;

		BoxCollider box = GetComponent<BoxCollider>();
		if (null != box)
			box.size = new Vector3(ShotColliderSize, box.size.y, box.size.z);

		if (null != mParentPlaneObj)
			offset = transform.position - mParentPlaneObj.transform.position;
	}

	public override void Move()
	{
		if (null != mParentPlaneObj)
			transform.position = mParentPlaneObj.transform.position + offset;
	}
}
