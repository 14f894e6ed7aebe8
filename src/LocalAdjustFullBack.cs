/*
 * Moves this object between two local positions depending on screen shape and rechecks on every UI
 * screen resize. When height divided by width exceeds minRatio, the Max position is used,
 * otherwise the Min one. For example, 2400 high by 1080 wide gives 2.22, above 1.7, so Max
 * applies; 1080 by 1920 gives 0.56, so Min applies.
 */
using UnityEngine;

public class LocalAdjustFullBack : MonoBehaviour 
{
    public Camera m_Camera;

    /// <summary>
    /// 16:10以上的位置
    /// </summary>
    public float fMinLocalX;
    public float fMaxLocalX;

    public float minRatio = 1.7f;

    public float fMinLocalY = 700f;
    public float fMinLocalZ = 116.8f;

    public float fMaxLocalY = 700f;
    public float fMaxLocalZ = 136f;

    // Use this for initialization
    void Start()
    {
        // The handler is subscribed before the first check, and OnDestroy removes it so the static
        // event keeps no reference to a destroyed object.
        UICamera.onScreenResize += OnScreenSizeChanged;

        OnScreenSizeChanged();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= OnScreenSizeChanged;
    }

    void OnScreenSizeChanged()
    {
        float fRatio = (float)Screen.height / Screen.width;
        Rect rect = new Rect();

        if (fRatio > minRatio)
        {
            gameObject.transform.localPosition = new Vector3(fMaxLocalX, fMaxLocalY, fMaxLocalZ);
        }
        else
        {
            gameObject.transform.localPosition = new Vector3(fMinLocalX, fMinLocalY, fMinLocalZ);
        }


    }
}
