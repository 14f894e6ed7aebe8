/*
 * Slides this panel between three fixed horizontal offsets and tweens over 0.3 seconds whenever
 * _PositionState changes to a new value.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenHangarPanel : MonoBehaviour{

	public enum TweenState{
		eMain,
		eUpgradeParts,
		eUpgradeClass,
	}

	public TweenState PositionState = TweenState.eUpgradeParts;
	private Dictionary<TweenState, Vector3> DicState = new Dictionary<TweenState, Vector3>();

	public TweenState _PositionState{
		get{ return PositionState; }
		set
		{
			if(PositionState == value){return;}
			PositionState = value;
			SetState();
		}
	}

	// Use this for initialization
	void Start () {
		// The table must exist before the first tween. With the default eUpgradeParts, assigning
		// eMain starts a tween to the origin. init uses Add, so running it twice would throw on
		// duplicate keys.
		init();
		_PositionState = TweenState.eMain;
	}

	void init(){
		DicState.Add(TweenState.eMain, new Vector3(0f, 0f, 0f));
		DicState.Add(TweenState.eUpgradeParts, new Vector3(743f, 0f, 0f));
		DicState.Add(TweenState.eUpgradeClass, new Vector3(-724f, 0f, 0f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetState(){
		TweenPosition.Begin( this.gameObject, 0.3f, GetPosition(PositionState) );
	}

	/// <summary>
	/// Offsets are scaled by the local scale: at scale 0.5, eUpgradeParts gives x 371.5. A missing
	/// state logs an error and gives zero.
	/// </summary>
	public Vector3 GetPosition(TweenState state){
		Vector3 ret = Vector3.zero;
		Vector3 scale = this.gameObject.transform.localScale;
		if(DicState.ContainsKey(state)){
			ret = DicState[state];
			ret.x *= scale.x;
			ret.y *= scale.y;
			ret.z *= scale.z;
		}
		else{
			Debug.LogError("Not find position");
		}
		return ret;
	}
}
