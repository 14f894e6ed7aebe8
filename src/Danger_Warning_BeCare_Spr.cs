/*
 * When enabled while a BossSpawner-tagged object exists, shows this warning sprite, and optionally
 * spins it 5 degrees per frame.
 */
using UnityEngine;

public class Danger_Warning_BeCare_Spr : MonoBehaviour
{
    public bool Rotate;
    private void OnEnable()
    {
        GameObject OtherActivedBoss = GameObject.FindGameObjectWithTag( "BossSpawner" );
        if(null == OtherActivedBoss)
        {
           
            return;
        }

        if ( null == OtherActivedBoss.GetComponentInChildren<Transform>() )
        {
           
            return;
        }
        
        UnityEngine.PlayerPrefs.SetInt( "Is_DangerWarning_FirstCreat", 1 );

        // The key was just set to 1, so this branch runs whenever the checks above pass, and the
        // key is left at 0.
        if ( PlayerPrefs.GetInt( "Is_DangerWarning_FirstCreat" ) == 1 )
        {
            GetComponent<UISprite>().enabled = true;

            PlayerPrefs.SetInt( "Is_DangerWarning_FirstCreat", 0 );
        }
    }

    void Update()
    {
        if ( Rotate )
        {
            transform.Rotate( new Vector3( 0, 0, 5 ) );
        }
    
    }


}
