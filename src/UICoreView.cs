using UnityEngine;

public class UICoreView : MonoBehaviour {
	
	private int oldCore ;
	
	private tk2dTextMesh coreText ;
	// Use this for initialization
	void Start () {
		// With -1, the first Update always writes the text, even when the count is 0.
		oldCore = -1 ;
		
		coreText = transform.FindChild("CoreLabel").GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		//---
		// 코어갯수가 바뀌었는지 체크하여 텍스트 수정
		//---
		
		if( oldCore != Global.PlayerInfo.GameInfo.TakeCore )
		{
			// oldCore is never updated here, so the text is rewritten on every frame.
			coreText.text = string.Format("{0}", Global.UtilFunction.AddComaString(Global.PlayerInfo.GameInfo.TakeCore) ) ;
			coreText.Commit() ;
		}
	}
}
