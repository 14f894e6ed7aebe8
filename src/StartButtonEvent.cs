/*
 * On click, gathers the NGUI widget bounds of target and its child transforms relative to target,
 * then adds a TweenPosition. The tween slides target left over half a second, by the camera's
 * screen width plus the measured width.
 */
using UnityEngine;

public class StartButtonEvent : MonoBehaviour {
	public GameObject target;
			
	void Start () {
	}
	
	void Update () {
	}
	
	
	void OnClick() {	
		var transforms = target.GetComponentsInChildren<Transform>();
		Transform root = target.transform;
	
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (Transform go in transforms) {
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(root, go);
			b.Encapsulate(bounds);
		}		
		
		TweenPosition tp = target.AddComponent<TweenPosition>();
		tp.to = new Vector3(-camera.GetScreenWidth() - b.size.x, 0.0f, 0.0f);
		tp.duration = 0.5f;
	}
}
