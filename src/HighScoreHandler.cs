/*
 * Holds the labels of a high-score window along with a stored score and a renewHighScore flag;
 * CheckHighScore returns true in every case.
 */
using UnityEngine;

public class HighScoreHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public UILabel HighScoreTitleMsg;
    public UILabel HighScoreLabel;
	public UILabel HighScore;
	public UILabel GetStarLabel;
	public UILabel OKButtonLabel;
	
	private long myHighScore = 0;
	public bool renewHighScore = false;
	
	public bool CheckHighScore()
	{
        return true;
    }

	public void HighScoreWindowPop()
	{
		
	}

    void SetUITextMsg(eUIText msg, UILabel label) {
    }

    void SetLabelData() {
    }

	void OnOK()
	{
		
	}
}
