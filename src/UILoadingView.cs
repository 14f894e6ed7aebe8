/*
 * Shows a loading overlay with a randomly chosen background sprite and help tip, then loads a
 * scene. LoadingPop shows the overlay and loads the named scene after 0.2 s through Invoke;
 * ChangeLoadScene instead waits a few frames counted in Update.
 */
using UnityEngine;
using System.Collections;

public class UILoadingView : MonoBehaviour
{
	readonly int MAIN_LOADING = 0;
	readonly int SPEN_TIP_LOADING = 1;
	readonly int AD_LOADING = 2;
	
	public UISprite[] LoadingSprite;
	int LoadingSpriteIndex;
	public UILabel TipMessageLabel;
	public UISprite TipMessageBackSprite;
	
	bool isLoading = false;
	int frameCount = 0;
	string LoadSceneName;
	
	/// <summary>
	/// Hides every child and disables the collider but keeps the root active so Update keeps
	/// running.
	/// </summary>
	void Start(){
		gameObject.SetActiveRecursively(false);
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.active = true;
	}

	void Update () {
		SceneLoadCount();
	}
	
	void SetLabelData()
	{
		SetLoadingSprite();
		SetToolTip();
	}

	void SetLoadingSprite() {
		LoadingSprite[MAIN_LOADING].gameObject.active = true;
		LoadingSprite[AD_LOADING].gameObject.active = true;
		// The int overload gives 0 to 9, so values 0 to 2 (3 in 10) show the ad sprite and the
		// rest show the main sprite.
		LoadingSpriteIndex = (int)Random.Range(0,10);
        if (LoadingSpriteIndex < 3)
        {
			LoadingSprite[MAIN_LOADING].gameObject.active = false;
			LoadingSprite[SPEN_TIP_LOADING].gameObject.active = false;
			LoadingSprite[AD_LOADING].gameObject.active = true;
		}
		else
		{
			LoadingSprite[MAIN_LOADING].gameObject.active = true;
			LoadingSprite[SPEN_TIP_LOADING].gameObject.active = false;
			LoadingSprite[AD_LOADING].gameObject.active = false;
		}
	}

	void SetToolTip() {
		int HelpIndex = (int)Random.Range(0f, 17f);
		
		// Tip 14 appears, together with its tip sprite, only over the main sprite; over the ad
		// sprite tip 15 is shown instead.
		if(HelpIndex == 14)
		{
			if(LoadingSpriteIndex < 3){
				SetHelpTipMessage(HelpIndex + 1);
			}
			else
			{
				LoadingSprite[SPEN_TIP_LOADING].gameObject.active = true;
				SetHelpTipMessage(14);
			}
		}
		else
		{
			SetHelpTipMessage(HelpIndex);
		}
	}

	void SetHelpTipMessage(int index) {
		// Tip data ids are one higher than the index passed in.
		QDataHelpTip data = QGameDataMgr.Get.FindHelpTip(index + 1);
		if(data == null) {
			Debug.Log("UILoadingView HelpTip Data null");
			TipMessageLabel.text = string.Format("[8ccdf5]焊炼 扁眉甫 备涝窍搁 傈捧啊 任纠 蔫利秦笼聪促.[-]");
		}
		else
		{
			TipMessageLabel.text = string.Format(data.Context);
		}
		TipMessageLabel.gameObject.active = true;
	}
	
	public void LoadingPop(string SceneName){
		gameObject.GetComponent<BoxCollider>().enabled = true;
		gameObject.SetActiveRecursively(true);
		SetLabelData();		
		if(SceneName != string.Empty){
			LoadSceneName = SceneName;
			Invoke ("ChangeScene", 0.2f);
		}
	}

	void ChangeScene(){
		Application.LoadLevel(LoadSceneName);
	}

	public void ChangeLoadScene(string SceneName) {
		isLoading = true;
		LoadSceneName = SceneName;			
		frameCount = 0;
	}
	void SceneLoadCount() {
		if(isLoading) {
			frameCount++;
			// Loads the scene on the third Update after ChangeLoadScene.
			if(frameCount > 2){
				isLoading = false;
				frameCount = 0;
				ChangeScene();
			}
		}
	}
	
	IEnumerator LoadScene(string SceneName){
		AsyncOperation async = Application.LoadLevelAsync(SceneName);
		
	    while (!async.isDone) 
		{
			yield return new WaitForSeconds(0.5f);
		}
		isLoading = false;
	}
	
}
