using UnityEngine;
using LitJson;

/// <summary>
/// Close button whose click does nothing.
/// </summary>
public class DirectBillingBrowserCloseBtn : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnClick()
    {
    }
}
