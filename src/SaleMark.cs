/*
 * Shows a discount badge: the percent is written to SaleText, and visibility toggles this whole
 * object.
 */
using UnityEngine;

public class SaleMark : MonoBehaviour {

    private int SalePersent = 0;
    private bool IsVisible= true;

    public UILabel SaleText;

    public int _SalePersent {
        get {
            return SalePersent;
        }
        set {
            if (SalePersent == value) { return; }
            SalePersent = value;
            if (null != SaleText) {
                SaleText.text = SalePersent.ToString();
            }
        }
    }

    public bool _IsVisible {
        get {
            return IsVisible;
        }
        set {
            // Returns early only when both the field and the real active state already match, so
            // an object toggled elsewhere is brought back in line.
            if (IsVisible == value && gameObject.active == IsVisible) { return; }
            IsVisible = value;
            if (gameObject.active != value) {
                NGUITools.SetActive(gameObject, value);
            }
        }
    }

	// Use this for initialization
	void Start () {
	
	}

}
