/*
 * Shows the name and parts-level summary of whichever ship the continue grid centres, refreshing
 * when a drag ends and once on the first frame a centred item exists.
 */
using UnityEngine;

public class ContinuePlaneSelector : MonoBehaviour {

	public UILabel PlaneName;
	public UILabel PlaneInfoText;

	public UICenterOnChild centerOnChild;
	
	private GameObject focusedObject;
	
	// Use this for initialization
	void Start () {
		GetComponentInChildren<UIDraggablePanel>().onDragFinished += OnSelectPlane;
	}
	
	// Update is called once per frame
	void Update () {
		GameObject centeredObject = centerOnChild.centeredObject;
		if(centeredObject==null)
			return ;
		
		// focusedObject is null only until an item is first centred, so the labels are filled once
		// without waiting for a drag.
		if(focusedObject==null)
			OnSelectPlane();

		focusedObject = centeredObject;
	}
	
	void OnSelectPlane()
	{
		GameObject centeredObject = centerOnChild.centeredObject;
		if(centeredObject==null)
			return ;
		
		

		// The ship is found by plane type through its ability data's PlaneID, and the upgrade
		// message gets the weapon, bomb and ability parts levels as its three format arguments.
		MAIN_PLANE_TYPE planeType = centeredObject.GetComponent<ContinueGridPlaneItem>().planeType;

		QDataPlaneAbility planeData = QGameDataMgr.Get.FindPlaneAbilityData(planeType);
		MainShipInfo infoMainShip = Global.PlayerInfo.Inventory.FindMainShipByDataId(planeData.PlaneID);
		PlaneName.text = infoMainShip.Detail.PlaneName;

		QDataUIText uiText = Global.GameDataMgr.FindUIText(eUIText.MSG_FitMainUpgradeScore);
		string str =  string.Format(uiText.Context,infoMainShip.Weapon.Detail.PartsLevel,infoMainShip.Bomb.Detail.PartsLevel,infoMainShip.Ability.Detail.PartsLevel);

		PlaneInfoText.text = str;
	}
}
