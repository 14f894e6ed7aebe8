/*
 * A lazily found singleton. Get returns the cached instance, and otherwise searches the scene for
 * a FavorManager. If none exists, it creates a new GameObject carrying one.
 */
using UnityEngine;

public class FavorManager : MonoBehaviour
{
    //关注界面
    public GameObject FavorPanel;

    //实例
    static public FavorManager instance = null;
    static public FavorManager Get
    {
        get
        {
            if (null == instance)
            {
                // Because instance is public and static it can also be set directly, and Get
                // searches only while it is null.
                instance = GameObject.FindObjectOfType(typeof(FavorManager)) as FavorManager;
                if (null == instance)
                {
                    GameObject obj = new GameObject("FavorManager");
                    instance = obj.AddComponent(typeof(FavorManager)) as FavorManager;
                }
            }
            return instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    //关注界面是否显示
    public void OnFavorPanelActive(bool bActive)
    {


    }
}
