/*
 * Drives one selectable hell-level entry. On Start it fills its reward captions from QGameDataMgr,
 * and callers can swap its icon sprite. When selected it deselects its siblings under the same
 * parent and scales itself up slightly.
 */
using UnityEngine;

public class HellStageLevelInfo : MonoBehaviour {

	public GameObject ObjIcon;

	public UILabel GetGold;
	public UILabel GetGoldPercent;
	public UILabel PartsDrop;
	public UILabel BombChage;
	public UILabel HellStageLevel;
	UISlicedSprite IconSprite;

	public int m_iHellStageLevel{ get; set; }
	public bool IsSelect{ get; set;}

	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Init()
	{
		GetGold.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_AllClear_Next_Text3).Context;
		PartsDrop.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_Reward_Text1).Context;
		BombChage.text = QGameDataMgr.Get.FindUIText(eUIText.MSG_Hell_Reward_Text2).Context;

		if( null != ObjIcon )
		{
			// IconSprite stays null when ObjIcon is unset or lacks the component, and
			// SetIconSprite then does nothing.
			IconSprite = ObjIcon.GetComponent<UISlicedSprite>();
		}
	}

	public void SetIconSprite( string SpriteName )
	{
		if( null != IconSprite )
		{
			IconSprite.spriteName = SpriteName;
		}
	}

	// 選択状態
	public void SetSelect(bool Set )
	{
		if( IsSelect != Set )
		{
			GameObject objParent = gameObject.transform.parent.gameObject;
			if( null != objParent && Set == true )
			{
				// The search includes inactive and deeper descendants, so the parent check below
				// keeps only direct siblings. Their SetSelect(false) goes no further, because
				// false skips this branch.
				HellStageLevelInfo[] Infos = objParent.GetComponentsInChildren<HellStageLevelInfo>(true);

				for( int ii = 0, max = Infos.Length; ii < max; ii++ )
				{
					HellStageLevelInfo Info = Infos[ii];
					if( null != Info )
					{
						if( Info != this && Info.transform.parent.gameObject == objParent )
						{
							Info.SetSelect(false);
						}
					}				
				}
			}

			// Tweens to 110 percent when selected and back to 100 over 0.1 seconds. This runs only
			// on a change, so repeated calls do not restart the tween.
			float size = (Set) ? 1.1f : 1.0f;
			Vector3 v = new Vector3(size ,size);
			
			TweenScale.Begin(gameObject ,0.1f ,v);
		}

		IsSelect = Set;
	}
}
