/*
 * OnEffect sets a gray tint on the mesh, which then fades over fadeOutTime. The object deactivates
 * itself once the timer drops below zero, or at once if no MeshRenderer was found.
 */
using UnityEngine;

public class ScreenEffect : MonoBehaviour {
	public float fadeOutTime = 0.5f;
	private float updateFadeOutTime;
	
	private MeshRenderer meshRenderer;
	
	void Start () {
		meshRenderer = GetComponent<MeshRenderer>();		
	}
	
	public void OnEffect()
	{
		updateFadeOutTime = fadeOutTime;
		meshRenderer.material.SetColor("_TintColor", Color.gray);
		color = Color.gray;
	}
	
	private Color color;
	
	void Update () {
		if(null == meshRenderer || updateFadeOutTime < 0.0f)
		{
			gameObject.SetActiveRecursively(false);
			return;
		}

		updateFadeOutTime -= Time.deltaTime;
		// Every channel falls by one per fadeOutTime: the gray RGB values of 0.5 reach zero
		// halfway through, and alpha, starting at 1, reaches zero at the end.
		color -= Color.white * Time.deltaTime/fadeOutTime;
		
		meshRenderer.material.SetColor("_TintColor", color);				
	}
}
