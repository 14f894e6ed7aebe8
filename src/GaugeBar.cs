/*
 * Each frame, finds and caches the Player's DamageInfo until one is found, then copies its
 * CurrentHpRate into this object's UISlider.
 */
using UnityEngine;

public class GaugeBar : MonoBehaviour {
  
	void Start () {
	}
	
    public DamageInfo damageInfo = null;

	void Update() {
        //게이지 업데이트
        if (null == damageInfo)
        {
           GameObject player = GameObject.FindWithTag("Player");
            if (null != player)
            {
                damageInfo = player.GetComponent<DamageInfo>();
            }
        }
		UISlider slider = GetComponent<UISlider> ();
		if (damageInfo) {
			slider.sliderValue = (float)damageInfo.CurrentHpRate; 
		}
	}
}
