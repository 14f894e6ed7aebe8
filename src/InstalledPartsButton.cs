/*
 * Each time the button is enabled, it picks the slot sprite for zero-based partsIndex on the
 * current main ship. The slot shows as disabled past MaxParts, empty past the installed list, a
 * low-version marker for an unsupported part, or otherwise the part's icon. Nothing is changed
 * when there is no main ship.
 */
using UnityEngine;
using System.Collections;

public class InstalledPartsButton : MonoBehaviour {

    public int partsIndex;

	void Start () {	
	}
	
	void Update () {	
	}

    void BackgroundChange()
    {
        if (Global.PlayerInfo.CurrentMainShip == null)
            return;

        UIButton button = gameObject.GetComponent<UIButton>();

        button.isEnabled = true;

        GameObject obj = button.tweenTarget as GameObject;
        int maxSlot = Global.PlayerInfo.CurrentMainShip.Detail.MaxParts;
	    ArrayList installedParts = Global.PlayerInfo.CurrentMainShip.installedParts;

        // Example: MaxParts 3 and partsIndex 3 gives 3 < 4, so the fourth slot is disabled. With
        // partsIndex 2 and two installed parts, the slot falls through to empty.
        if (maxSlot < partsIndex + 1)
        {
            obj.GetComponent<UISprite>().spriteName = "PARTS_SLOT_DISABLE";
        }
        else if (installedParts.Count < partsIndex + 1)
        {
            obj.GetComponent<UISprite>().spriteName = "PARTS_SLOT_EMPTY";
        }
        else
        {
            PartsAbilityInfo partsAbility = installedParts[partsIndex] as PartsAbilityInfo;
            if (partsAbility.Unsupported == true)
            {
                obj.GetComponent<UISprite>().spriteName = "PARTS_SLOT_LOWVERSION";
            }
            else
            {
                obj.GetComponent<UISprite>().spriteName = partsAbility.Detail.IconResource;
            }
        }

        // The scale is reset to 69×69 after every sprite swap, whichever of the four sprites was
        // chosen.
        obj.transform.localScale = new Vector3(69, 69, 1);
    }

    void OnEnable()
    {
        BackgroundChange();
    }
}
