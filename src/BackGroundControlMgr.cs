using UnityEngine;

/// <summary>
/// The in-game background: the scrolling stage background and the stream-mode ground (the beam
/// the ship rides between stages). Found in the scene through Get.
/// </summary>
public class BackGroundControlMgr : MonoBehaviour
{
    static BackGroundControlMgr mInstance;

    public static BackGroundControlMgr Get
    {
        get
        {
            if (null == mInstance)
            {
                mInstance = (BackGroundControlMgr)FindObjectOfType(typeof(BackGroundControlMgr));
            }
            return mInstance;
        }
    }

    public BackgroundControllerExtend background;
    public StreamModePlane streamGround;

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// Brings the stage background back to its own colour.
    /// </summary>
    public void FadeIn()
    {
        if (null != background)
        {
            background.FadeIn();
        }
    }

    /// <summary>
    /// The stage background dims and the stream-mode ground fades in; with auto it fades out by
    /// itself after its time, otherwise it is the player's stream mode (StreamModePlane.FadeIn).
    /// </summary>
    public void StartStreamMode(bool auto)
    {
        if (null != background)
        {
            background.FadeOut();
        }
        streamGround.gameObject.SetActiveRecursively(true);
        streamGround.FadeIn(true, auto);
    }

    /// <summary>
    /// Stream mode is ending: the stage background comes back.
    /// </summary>
    public void ActiveBackground()
    {
        FadeIn();
    }
}
