/*
 * Despawns its object through Global.PrefabMgr once just over one second of smoothed frame time
 * has passed.
 */
using UnityEngine;

public class InGameTextBehavior : MonoBehaviour {

    private float time;

    void Start()
    {
        time = 0f;
    }

    void Update()
    {
        time += Time.smoothDeltaTime;
        if (1.0f < time)
        { 
            // Reset first, since Start runs once per component and would not clear it for a reused
            // object.
            time = 0f;
            Global.PrefabMgr.Despawn(gameObject);
        }
    }

    
}
