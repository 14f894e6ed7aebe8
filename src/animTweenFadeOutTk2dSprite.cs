/*
 * Tween that linearly moves a tk2dSprite's alpha from startAlpha to endAlpha while keeping its
 * RGB. Init caches the sprite from the same GameObject.
 */
using UnityEngine;

[AddComponentMenu("animTween/Fade Out - tk2dSprite")]
public class animTweenFadeOutTk2dSprite : animTweener {
	
    public float startAlpha = 0.0f;
    public float endAlpha;
    	
	tk2dSprite sprite = null;
	
	public override void Init() {
		sprite = GetComponent<tk2dSprite>();
	}


	public override void Tweening(float factor) {
		Color temp = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Sample(factor, startAlpha, endAlpha));
        sprite.color = temp;
	}
}
