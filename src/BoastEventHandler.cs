using UnityEngine;

/// <summary>
/// The boast button (the object named BoastButton): a click opens the boast panel, and
/// CloseBoastUI hides that panel again through GetBoastObject.
/// </summary>
public class BoastEventHandler : MonoBehaviour {
	public GameObject BoastObject;

	void OnClick()
	{
		if (null != BoastObject)
			BoastObject.active = true;
	}

	public GameObject GetBoastObject()
	{
		return BoastObject;
	}
}
