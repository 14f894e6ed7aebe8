/*
 * Shakes the background and main cameras vertically by offsetting their viewport rects from the y
 * values saved in Start. Update is empty, so the shake advances one step only each time Shake is
 * invoked, and OnSpawned restarts the timer.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    public float delay = 10f;
    public float shakeTime = 2f;
    private Vector3 oPos;
	
	private float shakeUpdateTime = 0 ;
	
	private Camera[] targetCamera = new Camera[2];

    private float[] oldY = new float[2];

    void Start()
    {
		targetCamera[0] = GameObject.Find("BgCamera").GetComponent<Camera>();
		targetCamera[1] = Camera.mainCamera ;
		
		oldY[0] = targetCamera[0].rect.y;
		oldY[1] = targetCamera[1].rect.y;

        OnSpawned();
    }

    void OnSpawned()
    {
        shakeUpdateTime = 0;
    }

	// Update is called once per frame
	void Update () 
	{
	}
	
	void Shake()
	{
		if(shakeTime <= shakeUpdateTime)
			return;
		
		float percent = shakeUpdateTime / shakeTime;
		
        // The offset decays linearly and completes about 7.5 sine cycles over shakeTime; at
        // halfway its amplitude is 0.05 * 0.5 = 0.025.
        float offsetY = 0.05f * Mathf.Sin(percent * 3.14f * 15) * ((shakeTime - shakeUpdateTime) / shakeTime);

		for (int i = 0; i < 2;++i)
		{
			Camera _camera = targetCamera[i] ;
			
			_camera.rect = new Rect(_camera.rect.xMin, oldY[i] + offsetY, _camera.rect.width, _camera.rect.height);
		}
		
		shakeUpdateTime += Time.smoothDeltaTime;
	}
}
