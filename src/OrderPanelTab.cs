/*
 * Tags a tab with the order slot FavorPanel.OnBtnClick clears.
 */
using UnityEngine;

public class OrderPanelTab : MonoBehaviour
{
    public FavorPanel.OrderPanelType orderType;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
