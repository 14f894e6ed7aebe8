/*
 * Swings the object back and forth around the up axis, stepped from Update, or from FixedUpdate
 * when a Rigidbody is attached. A drag turns it by hand within the same limits, and the swing
 * resumes when the press is released.
 */
using UnityEngine;
 
 
public class QSpinUI : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);
	public float maxAngle = 60.0f;
	public float speed = 30.0f;
    private Rigidbody mRb;
	float nowAngle = 0f;
	bool isDrag = false;

	#region Unity's functions
	// Use this for initialization
	void Start()
	{
        mRb = rigidbody;
	}
 
	void Update()
	{
		if ( mRb == null)
        {
			ApplyDelta( Time.deltaTime );
        }
	}
 
	void FixedUpdate()
	{
		if (mRb != null)
		{
			ApplyDelta( Time.deltaTime );
		}
	}
	#endregion
	/// <summary>
	/// The sign of maxAngle holds the swing direction. At speed 30 and 60 fps each step adds about
	/// 0.5 degrees until the angle passes 60; then maxAngle flips to -60 and the angle falls to
	/// -60.
	/// </summary>
	public void ApplyDelta(float delta)
	{
		if(isDrag)
			return;

		delta *= speed;
		if(maxAngle > 0){
			nowAngle += delta;
			if(nowAngle > maxAngle){
				maxAngle = -maxAngle;
			}
		}
		else{
			nowAngle -= delta;
			if(nowAngle <= maxAngle){
				maxAngle = -maxAngle;
			}
		}

		transform.rotation = Quaternion.identity;
		transform.Rotate( new Vector3(0,1,0)*nowAngle);
	}

	void OnDrag( Vector2 delta )
	{
		// Clearing the click notification keeps a drag from also counting as a click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		isDrag = true;
		
		nowAngle -= delta.x;

		// Clamping against both maxAngle and its negation keeps the angle within ±|maxAngle|
		// whichever way the swing is heading.
		float nowMaxAngle = -maxAngle;
		if(maxAngle > 0){
			if(nowAngle > maxAngle){
				nowAngle = maxAngle;
			}
		}
		else{
			if(nowAngle <= maxAngle){
				nowAngle = maxAngle;
			}
		}

		if(nowMaxAngle > 0){
			if(nowAngle > nowMaxAngle){
				nowAngle = nowMaxAngle;
			}
		}
		else{
			if(nowAngle <= nowMaxAngle){
				nowAngle = nowMaxAngle;
			}
		}

		transform.rotation = Quaternion.identity;
		transform.Rotate( new Vector3(0,1,0)*nowAngle);
	}

	void OnPress(bool isPress){		
		if(false == isPress){
			isDrag = false;
		}
	}
}
