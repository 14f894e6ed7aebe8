/*
 * At Start, copies the assigned TextAsset's text into this object's UILabel; with none assigned,
 * nothing changes.
 */
using UnityEngine;

public class TermsAndConditionsLabel : MonoBehaviour
{
    public TextAsset textAsset = null;

	// Use this for initialization
	void Start( )
	{
        if( null != textAsset ) {
            this.gameObject.GetComponent<UILabel>( ).text = textAsset.text;
        }
	}
}
