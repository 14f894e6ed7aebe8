/*
 * Tracks the area the camera sees on the ground plane and waits for a stage's enemies to
 * disappear. Setting TargetCamera captures the camera position and rebuilds worldBound, and
 * CheckEnd, run as a coroutine, raises OnStageEnd five seconds after the enemy list empties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldBound {
	public Bounds worldBound {get;set;}
	public List<System.WeakReference> enemies=new List<System.WeakReference>();

	public System.Action OnStageEnd;
	public Vector3 position;

	Camera targetCamera;
	public Camera TargetCamera{
		get{
			return targetCamera;
		}
		set{
			targetCamera = value;
			position = targetCamera.transform.position;
			worldBound = GetBound();
		}
	}

	public WorldBound(){
		TargetCamera = Camera.mainCamera;
	}

	public WorldBound(Camera targetCamera){
		TargetCamera = targetCamera;
	}

	public Bounds GetBound(){
		if(targetCamera==null){
			Debug.LogError("camera is null");
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Vector3 newcamerapos = position;
		newcamerapos.y = 0;
		// The box is flat at y 0 and sized by the screen area on x and z, centred on the position
		// captured when the camera was set.
		return new Bounds(newcamerapos, new Vector3(Global.UtilFunction.ScreenArea.width, 0, Global.UtilFunction.ScreenArea.height));
	}

	public bool Overlapped(Bounds bound){
		return worldBound.Intersects(bound);
	}
	
	/// <summary>
	/// Maps -1..1 to the bound edges: with width 20 and position.x 0, x = 1 gives 10 and x = -1
	/// gives -10.
	/// </summary>
	public Vector2 RelativeToAbsolute(float x, float y){
		x = worldBound.size.x*x*.5f+position.x;
		y = worldBound.size.z*y*.5f+position.z;
		return new Vector2(x,y);
	}

	public IEnumerator CheckEnd(){
		while(true){
			// Entries whose target has been collected are dropped each frame, and the loop ends
			// once none remain.
			enemies = enemies.FindAll(e=>e.Target!=null);
			if(enemies.Count==0)
				break;
			yield return null;
		}

		yield return new WaitForSeconds(5f);

		Debug.Log ("Stage End");

		if(OnStageEnd!=null)
			OnStageEnd();
	}
}
