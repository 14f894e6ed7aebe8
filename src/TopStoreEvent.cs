/*
 * Subscribes in Start to the store tab checkbox's state changes and calls the child AlphaTween's
 * SetPlay with the inverse of the checked state.
 */
using UnityEngine;
public class TopStoreEvent : MonoBehaviour
{
	private void Start()
	{
		UICheckbox component = base.gameObject.GetComponent<UICheckbox>();
		component.onStateChange += new UICheckbox.OnStateChange(this.OnStateChange);
	}
	private void Update()
	{
	}
	private void OnStateChange(bool isActive)
	{
		AlphaTween componentInChildren = base.gameObject.GetComponentInChildren<AlphaTween>();
		if (componentInChildren)
		{
			componentInChildren.SetPlay(!isActive);
		}
	}
}
