/*
 * Tween that sets a uniform local scale between startScale and endScale; factor 0.5 with 1 and 3
 * gives a scale of 2 on all axes.
 */
using UnityEngine;

[AddComponentMenu("animTween/Scale")]
public class animTweenScale : animTweener {
	
    public float startScale;
    public float endScale;

	public override void Init() {
	}


	public override void Tweening(float factor) {
    	float scale = Sample(factor, startScale, endScale);
		gameObject.transform.localScale = new Vector3(scale, scale, scale);
	}
}
