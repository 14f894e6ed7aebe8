/*
 * Sets the attached UILabel's text at start from the UI text entry with ID uiTextID, if both
 * exist.
 */
using UnityEngine;

public class UITextBehavior : MonoBehaviour
{
	public int uiTextID;

	void Start()
	{
		QDataUIText uiText = Global.GameDataMgr.FindUIText((eUIText)uiTextID);
		if (uiText != null)
		{
			UILabel label = GetComponent<UILabel>();
			if (label != null)
			{
				label.text = uiText.Context;
			}
		}
	}
}
