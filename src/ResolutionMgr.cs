/*
 * Fits the enabled cameras, except those tagged WaitNetworkUI, into a 2:3 (width:height) area
 * centred on the screen by shrinking their viewport rects. Two back-scissor prefabs are then
 * instantiated, and their cameras fill the bars on either side. It runs once from Awake. At
 * exactly 2:3 nothing is changed and no scissors are created.
 */
using UnityEngine;

public class ResolutionMgr : MonoBehaviour {
	public GameObject m_objBackScissor1;
	public GameObject m_objBackScissor2;
	
	// Use this for initialization
	void Awake () {
		UpdateResolution();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// UpdateIPhoneResolution
	void UpdateIPhoneResolution()
	{
		// On a 640x1136 screen this enlarges the orthographic size by 1.18 instead of adding bars;
		// any other size falls back to UpdateResolution.
		if (Screen.width == 640 && Screen.height == 1136)
		{
			Camera[] allCamera = Camera.allCameras;
			foreach (Camera cameraObj in allCamera)
			{
				if ("WaitNetworkUI" == cameraObj.tag)
				{
					continue;
				}
				cameraObj.orthographicSize *= 1.18f;
			}
		}
		else
		{
			UpdateResolution();	
		}
	}
	
	// UpdateResolution
	void UpdateResolution()
	{
		Camera[] allCamera = Camera.allCameras;
				
		// Comparing width/2 with height/3 tells whether the screen is wider or taller than 2:3.
		float minX = Screen.width / 2f;
		float minY = Screen.height / 3f;
		if (minX > minY)
		{
			// For 1024x768, minX = 512 and minY = 256; the offset is 128/512 = 0.25, so each side
			// bar takes a quarter of the width and the cameras keep the middle half, which is 512
			// px wide, or 2:3 of 768.
			float RectOffset = (minX - minY) * 0.5f;
			RectOffset = RectOffset / minX;
			foreach (Camera cameraObj in allCamera)
			{
				if ("WaitNetworkUI" == cameraObj.tag)
				{
					continue;
				}				
				Rect curRect = cameraObj.rect;
				// (Screen.width * RectOffset) / Screen.width reduces to RectOffset; the camera's
				// existing x is then remapped into the remaining middle band.
				curRect.x = (Screen.width * RectOffset) / Screen.width + cameraObj.rect.x * (1 - 2 * RectOffset);
				curRect.width = (cameraObj.rect.width) * (1 - 2 * RectOffset);
				cameraObj.rect = curRect;
			}			
			
			// The scissor cameras cover the left and right bars, RectOffset wide each.
			GameObject backScissor1 = (GameObject)Instantiate(m_objBackScissor1);
			backScissor1.camera.rect = new Rect(0, 0, (Screen.width * RectOffset) / Screen.width, 1.0f);
			GameObject backScissor2 = (GameObject)Instantiate(m_objBackScissor2);
			backScissor2.camera.rect = new Rect((Screen.width - (Screen.width * RectOffset)) / Screen.width, 0.0f, (Screen.width * RectOffset) / Screen.width, 1.0f);
		}
		else if (minX < minY)
		{
			// For 640x1136, minX = 320 and minY = 378.67; the offset is 29.33 / 378.67, about
			// 0.0775, so the height shrinks to about 0.845 of the screen, which is 960 px, or 640
			// * 1.5.
			float RectOffset = (minY - minX) * 0.5f;
			RectOffset = RectOffset / minY;
			foreach (Camera cameraObj in allCamera)
			{
				if ("WaitNetworkUI" == cameraObj.tag)
				{
					continue;
				}
				Rect curRect = cameraObj.rect;
				curRect.y = (Screen.height * RectOffset) / Screen.height + cameraObj.rect.y * (1 - 2 * RectOffset);
				curRect.height = (cameraObj.rect.height) * (1 - 2 * RectOffset);	
				cameraObj.rect = curRect;
			}
			
			// The scissor cameras cover the bottom and top bars, RectOffset high each.
			GameObject backScissor1 = (GameObject)Instantiate(m_objBackScissor1);
			backScissor1.camera.rect = new Rect(0, 0, 1.0f, (Screen.height * RectOffset) / Screen.height);
			GameObject backScissor2 = (GameObject)Instantiate(m_objBackScissor2);
			backScissor2.camera.rect = new Rect(0, (Screen.height - (Screen.height * RectOffset)) / Screen.height, 1.0f, (Screen.height * RectOffset) / Screen.height);
		}
	}
}
