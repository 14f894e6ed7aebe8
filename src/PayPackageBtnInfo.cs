using UnityEngine;

/// <summary>
/// Put on a shop button; OnPackageBtnReq reads package_type to choose the panel to open.
/// </summary>
public class PayPackageBtnInfo : MonoBehaviour
{
    public PACKAGE_TYPE package_type;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
