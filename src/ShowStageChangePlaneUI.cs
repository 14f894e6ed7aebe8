/*
 * Slides this panel in from the left marker to the center, holds it there, then slides it out to
 * the right and hides it. OnShow starts the chain, and each step names the next one as a string
 * through iTween's oncomplete or Invoke, so renaming one of these methods breaks the sequence.
 */
using UnityEngine;

public class ShowStageChangePlaneUI : MonoBehaviour {
	

	bool bInitData = false;
	
	public Transform vLeftPos;
	public Transform vRightPos;
	public Transform vCenterPos;

	
	//---
	// Unity Function -----------------
	//---
	void Start () {
		
		if(!bInitData)	InitShowStageChangePlaneUI();
		
	}
	
	void ShowMoveComplete()
	{
		// Holds the panel at the center for 4 seconds before it leaves.
		Invoke("OnShowEnd", 4.0f) ;		
	}
	
	void OnShowEnd()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position",vRightPos.position, "easetype", iTween.EaseType.linear, "time", 0.2f, "oncomplete","HidMoveComplete"));
	}
	
	void HidMoveComplete()
	{
		gameObject.SetActive(false);
	}
	
	
	
	//---
	// Custom Function --------------
	//---
	
	
	/// <summary>
	/// Inits the show all UI.
	/// </summary>
	public void InitShowStageChangePlaneUI()
	{
		bInitData = true;
	}
	
	
	public void OnShow()
	{
		gameObject.transform.position = vLeftPos.position ;
		iTween.MoveTo(gameObject, iTween.Hash("position",vCenterPos.position, "easetype", iTween.EaseType.linear, "time", 0.2f, "oncomplete","ShowMoveComplete"));
	
	}
	

}
