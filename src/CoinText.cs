/*
 * Wraps the UILabel on the same object and exposes its color and text. At Start it writes the coin
 * field into the label. A missing label is only logged, so the properties then throw on use.
 */
using UnityEngine;
 
public class CoinText : MonoBehaviour {
 
    private UILabel   _lbl;
	public int coin = 999999;
	
	
    void Awake()
    {
        _lbl = GetComponent<UILabel>();
 
        if(_lbl == null)
            Debug.LogError("Could not find the UILabel for the floating text.");
    }

	// Use this for initialization
	void Start () {
		Text = "" + coin;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    public Color TextColor
    {
        get { return _lbl.color; }
        set { _lbl.color = value; }
    }
	
    public string Text
    {
        get { return _lbl.text; }
        set { _lbl.text = value; }
    }
   	
}
