/*
 * Shows the current score with thousands separators on a tk2dTextMesh, rebuilding the text only
 * when the score changes.
 */
using UnityEngine;

public class UIScoreView : MonoBehaviour
{
	private long oldScore;
	
	private tk2dTextMesh scoreText;
	
	// Use this for initialization
	void Start ()
	{
		// -1 forces the first Update to write the score unless the score itself is -1.
		oldScore = -1;
		
		scoreText = GetComponent<tk2dTextMesh>();
	}

	// Update is called once per frame
	void Update ()
	{
		if(oldScore == Global.PlayerInfo.GameInfo.CurrentScore)
		{
			return;
		}
		
		if(scoreText)
		{
			scoreText.text = string.Format("{0}", Global.UtilFunction.AddComaString(Global.PlayerInfo.GameInfo.CurrentScore));
			scoreText.Commit();
			
			// Only updated when the text mesh exists, so a missing mesh keeps the check retrying
			// each frame.
			oldScore = Global.PlayerInfo.GameInfo.CurrentScore;
		}
	}
}
