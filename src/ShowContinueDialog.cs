/*
 * Continue button that hides itself once every unlocked main ship has been used this game. On
 * click it opens the continue dialog and hides its parent.
 */
using UnityEngine;

public class ShowContinueDialog : MonoBehaviour {
	public ContinueGameDialog targetDialog;

	void Update () {
		foreach ( MainShipInfo mainship in Global.PlayerInfo.Inventory.MainShipList)
		{
			// Any unlocked ship that hasn't been used yet keeps the button visible for this frame.
			if ( !mainship.IsLocked && !Global.PlayerInfo.GameInfo.UsedMainShip.Contains(mainship.Detail.PlaneType))
			{
				return;
			}
		}
	
		gameObject.SetActiveRecursively(false);
	}
	
	void OnClick()
	{
		targetDialog.ShowDialog();
		transform.parent.gameObject.SetActiveRecursively(false);
	}
}
