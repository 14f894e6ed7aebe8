using UnityEngine;

public class Event_OpenFavorPanel : MonoBehaviour
{
    public GameObject FavorPanel = null;
    UICheckbox checkBox = null;
	// Use this for initialization
	void Start ()
    {
        // Needs a UICheckbox on this object. A missing one is only logged.
        checkBox = this.gameObject.GetComponent<UICheckbox>();
        if (null == checkBox)
        {
            Debug.LogError("check box null");
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnClick()
    {
    }
}
