/*
 * A hangar class-upgrade button whose _Type picks the main or sub sprite and whose _Enable pushes
 * the enabled flag to its UIButton. A click closes both the main and sub upgrade panels.
 */
using UnityEngine;

public class Event_ClassUpgrade : MonoBehaviour
{

	public enum ButtonType
	{
		eMainUp,
		eSubUp,
	}

	private ButtonType Type;
    private bool isBling = false;
	private bool Enable = true;
	
	public ButtonType _Type
	{
		get { return Type; }
		// Setting the type swaps the button's sprite at once; the getter only returns the stored
		// value.
		set { Type = value;
			
		UISprite tar = (UISprite)gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>();
        switch (Type)
        {
            case ButtonType.eMainUp:
                tar.spriteName = "FIT_BTN_CHANGE";
                break;
            case ButtonType.eSubUp:
                tar.spriteName = "FIT_BTN_REMODEL";
                break;
        }
		}
	}
	
	public bool _Enable
	{
		get{return Enable;}
		set{ Enable = value;
            UIButton uibtn = gameObject.GetComponent<UIButton>();
			uibtn.isEnabled = value;
		}
	}

    public bool _isBling
    {
        get{return isBling;}
        set{ isBling = value;
         }
    }
	// Use this for initialization
	void Start ()
    {
        // Re-applies the stored flag at Start so the default true reaches the UIButton.
        _Enable = Enable;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
	
	void OnClick()
	{
        HangarUIManager.Get.MainUpgradePanelOnOff(false);
        HangarUIManager.Get.SubUpgradePanelOnOff(false);
    }
    
    }
