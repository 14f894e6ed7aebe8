using UnityEngine;

[AddComponentMenu("animTween/Fade Out - tk2dTextmesh")]
public class animTweenFadeOutTk2dTextmesh : animTweener {
	
    public float startAlpha = 0.0f;
    public float endAlpha;
    	
	tk2dTextMesh sprite = null;
	
	public override void Init() {
		sprite = GetComponent<tk2dTextMesh>();
	}


	/// <summary>
	/// Same alpha tween as the tk2dSprite version, on a tk2dTextMesh; Commit is called after each
	/// colour change so the text mesh picks up the new colour.
	/// </summary>
	public override void Tweening(float factor) {
		Color temp = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Sample(factor, startAlpha, endAlpha));
        sprite.color = temp;
		sprite.Commit();
	}
}
