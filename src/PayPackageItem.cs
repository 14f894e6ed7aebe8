using UnityEngine;


public class PayPackageItem : MonoBehaviour
{
    public PACKAGE_TYPE PackageType;
    public int[] ItemIndexList;
    /// <summary>
    /// GetItem reads these by position, alongside ItemIndexList.
    /// </summary>
    public int[] ItemIndexCount;
    public int PlaneId;
    public int Crystal;
    public int Core;


	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {

	}
}
