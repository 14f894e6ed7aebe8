using UnityEngine;

/// <summary>
/// Every Unity message handler here is empty, so this component reacts to nothing by itself.
/// </summary>
public class GachaOpenEventHandler : MonoBehaviour
{
    public GameObject ObjCubeSelect;
    float CheckTime = 0;
    UIButton Button = null;


    // Use this for initialization
    void Start()
    {
        

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   

    void Awake()
    {
        
    }

    void OnClick()
    {


    }
}
