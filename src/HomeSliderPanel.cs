/*
 * Turns a horizontal drag on the hangar slider into a rotation request. Pressing records the
 * pointer x and raises both favor flags on the shared player info. Releasing clears the active
 * flag and sends the hangar manager a direction picked by comparing release x with press x.
 */
using UnityEngine;

public class HomeSliderPanel : MonoBehaviour
{
    public float pressPos_x;

    PlaneFavorControl.Rotate_Type favorType;
    bool isRotate;

	void Start () {	
	}
	
	void Update () {	
	}
   
    public void OnBtnPress()
    {        
        pressPos_x = Input.mousePosition.x;

        Global.PlayerInfo.isPlaneFavorKeepPosition = true;
        Global.PlayerInfo.isPlaneFavorActive = true;
    }
    public void OnBtnRelease()
    {
        Global.PlayerInfo.isPlaneFavorActive = false;

        float releasePos_x = Input.mousePosition.x;

        // pressPos_x > releasePos 이면, 기승자 기준으로 왼쪽으로 순환
        // pressPos_x < releasePos 이면, 기승자 기준으로 오른쪽으로 순환

        if (releasePos_x < pressPos_x)
        {
            favorType = PlaneFavorControl.Rotate_Type.Clockwise;
        }
        else if (releasePos_x > pressPos_x)
        {
            favorType = PlaneFavorControl.Rotate_Type.Anti_clockwise;
        }

        // When press and release x are equal, neither branch runs, so the direction from the
        // previous release is sent again.
        HangarUIManager.Get.OnDynamicRotate(favorType);
    }
    
}
