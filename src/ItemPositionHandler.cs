/*
 * Tracks where the active-item buttons sit. Start records the first button's local position as the
 * base, lists all buttons, and derives a right x and a left x as plus and minus the base x.
 * UpdateActiveItem events then choose between the two according to IsBombButtonPos.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPositionHandler : MonoBehaviour {
	public GameObject[] InGameActiveItem;
	List<GameObject> AvailableActiveItemList = new List<GameObject>();
	
	private Vector3 BasePosition;
	
	private float RightXPos = 0.0f;
	private float LeftXPos = 0.0f;
	private float ActiveItemHeight = 100.0f;

	// Use this for initialization
	void Start () {
		InitPositionActiveButton();

		Global.PlayerInfo.GameInfo.UpdateActiveItem +=UpdateAvailableActiveItemList;
		Global.PlayerInfo.GameInfo.UseActiveItem +=UseUptateActiveItemList;
	}

	void InitPositionActiveButton()
	{
		// With no buttons or a null first entry, the base stays zero, so both x values are 0.
		if(InGameActiveItem.Length > 0 && InGameActiveItem[0] != null)
		{
			BasePosition = InGameActiveItem[0].transform.localPosition;
		}

		for(int i = 0; i < InGameActiveItem.Length; i++)
		{
			AvailableActiveItemList.Add(InGameActiveItem[i]);
		}
		// A base x of -150 gives a RightXPos of 150 and a LeftXPos of -150.
		RightXPos = Mathf.Max(BasePosition.x, (BasePosition.x*-1));
		LeftXPos = Mathf.Min(BasePosition.x, (BasePosition.x*-1));
		UpdateAvailableActiveItemList();
	}

	public void UseUptateActiveItemList(bool useItem)
	{

	}

	public Vector3 GetActiveItemBasePosition()
	{
		return BasePosition;
	}

	public void SetPositionActiveButton(Vector3 ButtonPosition)
	{
		float PosX;
		// When IsBombButtonPos is true the right x is picked; when it is false the left x is
		// picked.
		if(SetupDataInfo.Get.IsBombButtonPos == true)
		{
			PosX = RightXPos;
		}
		else
		{
			PosX = LeftXPos;
		}
	}

	private void UpdateAvailableActiveItemList()
	{
		SetPositionActiveButton(BasePosition);
	}

	// Update is called once per frame
	void Update () {
	}
}
