using UnityEngine;


public class StreamModeAddBossKill : MonoBehaviour 
{
    private bool BossDestroy = false;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void OnHitDestroy()
    {

        // Ensures BossKill rises at most once per component, even if several destroy messages
        // arrive.
        if (BossDestroy)
        {
            return;
        }

		if (null == gameObject)
		{
			return;
		}

		// Outside stream mode nothing is counted and the flag stays false, so a later stream-mode
		// hit can still count.
		if (Global.PlayerInfo.GameInfo.IsStreamMode)
		{
            BossDestroy = true;
			Global.PlayerInfo.GameInfo.BossKill++;
		}
    }
}
