using UnityEngine;

/// <summary>
/// 코어갯수를 표시해준다 
/// </summary>
public class StoreCoreView : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateCore() ;
	}
	
	/// <summary>
	/// Refreshes the count each time the object is enabled again, so it never shows an old value.
	/// </summary>
	void OnEnable()
	{
		UpdateCore() ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Updates the core.
	/// </summary>
	public void UpdateCore()
	{
		GameObject labelObj = Global.UtilFunction.GetChild(gameObject, "label") ;
		if(null != labelObj)
		{
			UILabel label = labelObj.GetComponent<UILabel>() ;
			if(null != label && Global.PlayerInfo != null)
			{
				label.text = Global.UtilFunction.AddComaString(Global.PlayerInfo.Core) ;
			}
		}
	}
}
