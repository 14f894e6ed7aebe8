/*
 * Base for time-driven tweens: Update adds smoothDeltaTime to curTime, clamps it to duration, and
 * passes curTime/duration to the subclass's Tweening until curTime reaches duration. Reset or
 * BeginTweening replays the tween, and stopWhenStart makes it start already finished.
 */
using UnityEngine;

public abstract class animTweener : MonoBehaviour {
    public float duration = 0.0f;
    public float curTime = 0.0f;
	
    public bool stopWhenStart = false;
	
    /// <summary>
    /// A duration of 0 counts as ended at once, so the factor never divides by zero.
    /// </summary>
    bool IsEnd {
		get { return duration<=curTime; }
	}
	
    // Use this for initialization
	void Start () {
		if(stopWhenStart) {
			curTime = duration;
		}
		Init();
	}
	
    // Update is called once per frame
	void Update () {		
		if(IsEnd) {
			return;
		}
		
		curTime += Time.smoothDeltaTime;
		curTime = Mathf.Min(curTime, duration);
		
		float factor = curTime/duration;
		Tweening(factor);
	}
	
	public virtual void Reset() {
		curTime = 0.0f;
	}
	
	public void BeginTweening() {
		Reset();
	}
	
	/// <summary>
	/// Linear interpolation: factor 0.25 from 0 to 1 gives 0.25.
	/// </summary>
	protected float Sample(float factor, float start, float end) {
		float diff = end - start;
		return start + diff * factor;
	}
	
	public abstract void Init();
	
	public abstract void Tweening(float factor);
}
