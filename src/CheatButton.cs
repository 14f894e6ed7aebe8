/*
 * Toggles the player's Imotal flag on its DamageInfo when clicked, then sends CloseDialog to this
 * object and its parents.
 */
using UnityEngine;

public class CheatButton : MonoBehaviour {
	
	public CheatType cheateType ;
	
	public enum CheatType
	{
		Imotal,
	}
	

	void OnClick () {
		switch(cheateType)
		{
			case CheatType.Imotal:
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				player.GetComponent<DamageInfo>().Imotal = !player.GetComponent<DamageInfo>().Imotal;
				break;
		}
				
		SendMessageUpwards("CloseDialog");
	}
}
