/*
 * Routes every click it receives to the CommonTopMenuPrefab object through SendMessage, asking it
 * to switch to the Panel_Hanger tab; AllActive turns the whole object tree on or off.
 */
using UnityEngine;

public class StoreControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject titleObj = Global.UtilFunction.GetChild( this.gameObject, "Title" );
        if( null != titleObj ) {
            UILabel titleLabel = titleObj.GetComponent< UILabel >( );
            if( null != titleLabel ) {
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AllActive( bool bActive )
    {
        this.gameObject.SetActiveRecursively( bActive );
    }

    void OnEventClick( GameObject sendObj )
    {
        GameObject ctrlObj = GameObject.Find( "CommonTopMenuPrefab" );
        // Nothing happens when no object with that name exists.
        if( null != ctrlObj ) {
            ctrlObj.SendMessage( "OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_Hanger );
        }
    }
}
