/*
 * Marks a tab checkbox with the panel type that OnActivate reads when it is checked.
 */
using UnityEngine;
public class TopMenuTab : MonoBehaviour
{
	public TopMenuEvent.TopMenuPanelType panelType;
	private void Start()
	{
	}
}
