/*
 * On start and on every UICamera resize, enlarges the particle start size to the original divided
 * by changeRatio when height divided by width is below minRatio; for example, at 1080x1440 the
 * ratio is 1.33, so a size of 1.0 becomes about 1.18.
 */
using UnityEngine;

public class ParticleAdjustFullBackFor1080 : MonoBehaviour
{
	private ParticleSystem particle = null;
	private float baseStartSize = 0f;
	public float minRatio = 1.7f;
	public float changeRatio = 0.844f;
	
	void Start()
	{
		UICamera.onScreenResize += ScreenSizeChanged;
		
		particle = gameObject.GetComponent<ParticleSystem>();
		if (null != particle)
		{
			baseStartSize = particle.startSize;
		}
		
		ScreenSizeChanged();
	}
	
	void OnDestroy()
	{
		UICamera.onScreenResize -= ScreenSizeChanged;
	}
	
	private void ScreenSizeChanged()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		
		if ((null != particle) && (ratio < minRatio))
		{
			particle.startSize = baseStartSize / changeRatio;
		}
	}
}
