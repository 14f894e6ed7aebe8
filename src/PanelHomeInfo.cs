/*
 * Fills the home info area for the selected favor slot and its setting button. An open slot shows
 * either the ATK, name and background, or the placeholder icon, depending on isInfoActive. A slot
 * that is not open hides the info, shows the placeholder and disables the button. OnFavorRotate
 * hides the button until the next OnUpdateHomeInfo shows it again. OnSeting opens the change-plane
 * box for the slot the 3D hangar reports as selected.
 */
using UnityEngine;

public class PanelHomeInfo : MonoBehaviour {

    public UILabel Label_Name;
    public UILabel Label_ATK;
    public UILabel Label_Button;
    public UIButton SettingButton;
    public GameObject BG;

    public GameObject PlaneVirtualIcon;

    // Box 관련 
    public ChangePlaneBoxMgr MainBoxMgr;
   
	void Start () {	
	}
	
	void Update () {	
	}
    public enum Button_Type
    {
        Setting,
        NotAvtive,        
    }
    public Button_Type SettingTYpe;
   
    public void OnUpdateHomeInfo(string atk, string name, Button_Type type, bool isInfoActive)
    {
        
        // The button is re-shown on every update, which undoes a hide from OnFavorRotate.
        SettingButton.gameObject.SetActive(true);

        if (type == Button_Type.Setting)
        {
            if (isInfoActive)
            {
                Label_ATK.gameObject.SetActive(true);
                Label_Name.gameObject.SetActive(true);
                BG.SetActive(true);
                PlaneVirtualIcon.SetActive(false);
            }
            else
            {
                Label_ATK.gameObject.SetActive(false);
                Label_Name.gameObject.SetActive(false);
                BG.SetActive(false);
                PlaneVirtualIcon.SetActive(true);
            }

            // text 설정
            Label_ATK.text = atk;
            // Text is written even when the labels are hidden, so it is already current when
            // isInfoActive turns on.
            Label_Name.text = name;
            Label_Button.text = "设置";  
            SettingButton.isEnabled = true;
           
        }
        else
        {
            Label_ATK.gameObject.SetActive(false);
            Label_Name.gameObject.SetActive(false);
            BG.SetActive(false);
            // text 설정            
            Label_Button.text = "未开启";

            // button disable     
            SettingButton.isEnabled = false;
            PlaneVirtualIcon.SetActive(true);
        }    

    }
    public void OnFavorRotate()
    {
        SettingButton.gameObject.SetActive(false);
    }

    void OnSeting()
    {
        // The slot position comes from the 3D plane view at click time and is passed straight to
        // the box manager.
        int favorPos = HangarUIManager.Get.plane3D.OnGetSelectedFavorPos();
        MainBoxMgr.Open(favorPos);
    }
}
