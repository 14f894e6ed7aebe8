using UnityEngine;

/// <summary>
/// Sample of rotating an object continuously using iTween's RotateBy method.  Relative movement is based
/// on the rotate amount sent in (0.25 in this case) which is multiplied by 360 degrees. 
/// </summary>
public class RotateSample : MonoBehaviour
{

    void Start()
    {
        // RotateBy amounts are fractions of a full turn, so 0.25 rotates 90 degrees on X before
        // ping-ponging back.
        iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
    }

}
