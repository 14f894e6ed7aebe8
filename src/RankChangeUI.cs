/*
 * Shows a rank-change result filled with fixed sample names, scores and ranks. Start then tweens
 * the DownUser and UpUser objects over three seconds to y -0.8 and 0.8. CameraShake jitters both
 * objects while shake is set, clears shake once more than ChangeTime plus one second has passed
 * since Start, and after that pins them to their final positions.
 */
using UnityEngine;

public class RankChangeUI : MonoBehaviour {

	GameObject Down;
	GameObject Up;

	public bool shake;
	float prevTime;
	float ChangeTime;

	public GUITexture texture;

	// Use this for initialization
	void Start () {
		InitData();
		ChangeTime = 3.0f;
		prevTime = Time.time;				
		shake = true;		
		iTween.MoveTo(Down,new Vector3(0.0f, -0.8f, 0.0f),ChangeTime);
		iTween.MoveTo(Up,new Vector3(0.0f, 0.8f, 0.0f),ChangeTime);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InitData()
	{
		// Each lookup below needs the named object to exist in the scene.
		Down = GameObject.Find("DownUser");
		Up = GameObject.Find("UpUser");
		SetText("myName","good");
		SetText("friendName","bad");
		SetText("myScore","2200");
		SetText("friendScore","1000");
		SetTk2dText("tk2dtextup","12");
		SetTk2dText("tk2dtextdown","456");
		SetText("UpRank","1");
		SetText("DownRank","2");

		GameObject DownComment = GameObject.Find("DownUserImage");
		DownComment.GetComponent<UISprite>().spriteName="RESULT_IMG_RANKDOWN";

		GameObject UpComment = GameObject.Find("UpUserImage");
		UpComment.GetComponent<UISprite>().spriteName="RESULT_IMG_RANKUP";
	}

	public void SetTk2dText(string HierarchyName,string textValue)
	{
		GameObject textObject = GameObject.Find(HierarchyName);
		string text = string.Format("{0}",textValue);
		textObject.GetComponent<tk2dTextMesh>().text = text;
		textObject.GetComponent<tk2dTextMesh>().Commit();
	}
	
	public void SetText(string HierarchyName,string textValue)
	{
		GameObject textObject = GameObject.Find(HierarchyName);
		textObject.GetComponent<UILabel>().text = textValue;
	}

	public void CameraShake()
	{
		if(shake)
		{
			shakeObject(Down);
			shakeObject(Up);
			// Example: with ChangeTime 3, shaking stops on the first call more than 4 seconds
			// after Start.
			if(Time.time - prevTime > ChangeTime + 1.0f)
			{
					shake = false;
			}
		}
		else
		{
			Down.transform.position = new Vector3(0.0f, -0.8f , 0.0f);
			Up.transform.position = new Vector3(0.0f, 0.8f , 0.0f);
		}
	}
	
	public void shakeObject(GameObject obj)
	{
		Vector3 CurPosition = obj.transform.position;
		// The integer overload of Random.Range(-1, 2) yields -1, 0 or 1, so each axis moves by
		// -0.01, 0 or 0.01 per call.
		float ShakeX = Random.Range(-1,2)/100f;
		float ShakeY = Random.Range(-1,2)/100f;

		CurPosition.x+= ShakeX;
		CurPosition.y+= ShakeY;
		obj.transform.position = CurPosition;
	}
}
