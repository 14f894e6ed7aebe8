using UnityEngine;

/// <summary>
/// Turns a horizontal swipe on a button into next or previous paging.
/// </summary>
public class SliderPanel : MonoBehaviour {

	public float pressPos_x;	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OnBtnPress(){
		
		pressPos_x = Input.mousePosition.x;
		
	}
	
	public void OnBtnRelease(){

		float releasePos_x = Input.mousePosition.x;
		// Swiping left pages forward, right pages back; a release at the same x does nothing.
		if (pressPos_x > releasePos_x) {

		  HangarUIManager.Get.OnChangeNext(true);

		} else if (pressPos_x < releasePos_x) {

		  HangarUIManager.Get.OnChangeNext(false);

		}
	}
}
