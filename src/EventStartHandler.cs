using UnityEngine;

public class EventStartHandler : MonoBehaviour
{
    public CommonMessageBox msgBox;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnClick()
    {
        if (msgBox != null)
        {
            // Res receives the OK result and only logs it.
            msgBox.SendMsg("dd?", CommonMessageBox.MessageType.Message_OK, Res);
        }
    }

    void Res(bool isOk)
    {
        Debug.Log("idOk" + isOk);
    }
}
