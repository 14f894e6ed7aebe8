/*
 * Records the object's world rotation at Start. On each frame that
 * Global.PlayerInfo.isPlaneFavorKeepPosition is true, it writes that rotation back and cancels any
 * turning applied since.
 */
using UnityEngine;

public class PlaneFavorKeepRotation : MonoBehaviour
{
    private bool bEnable         = false;
	
    private Quaternion rotation = new Quaternion();

	// Use this for initialization
    void Start()
    {
        rotation = gameObject.transform.rotation;
    }

	// Update is called once per frame
	void Update ()
    {
        if (Global.PlayerInfo.isPlaneFavorKeepPosition)
        {
            gameObject.transform.rotation = rotation;
        }
	}

    public void OnFavorRotationActive(bool active)
    {
        bEnable = active;
    }
}
