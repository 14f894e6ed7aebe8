/*
 * Shows a perfect-clear bonus popup. PerfectClearScorePop adds a leveled bonus to the score,
 * writes it to the text mesh, reveals the panel and tells its children to start animating.
 * DisappearPanel hides the panel again.
 */
using UnityEngine;

public class PerfectClearHandler : MonoBehaviour {

    public tk2dTextMesh BonusFont;
    public UISlicedSprite BonusImg;
    public UISlicedSprite BonusBg;

    int baseAddScore = 5000;

	// Use this for initialization
	void Start () {
        // Hiding everything and then reactivating only the root keeps this object able to receive
        // calls while its children stay hidden.
        this.gameObject.SetActiveRecursively(false);
        this.gameObject.active = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PerfectClearScorePop()
    {
        // The 5000 base passes through stage leveling. If that returns 6500, the score gains 6500
        // and LevelBonusScore gains the extra 1500.
        int plusscore = SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingScore(baseAddScore);

        Global.PlayerInfo.GameInfo.CurrentScore += plusscore;

        BonusFont.text = string.Format("{0}\n", plusscore.ToString());
        BonusFont.Commit();

        Global.PlayerInfo.GameInfo.LevelBonusScore += plusscore - baseAddScore;

        this.gameObject.SetActiveRecursively(true);

        this.BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
    }

    void DisappearPanel()
    {
        this.gameObject.SetActiveRecursively(false);
        this.gameObject.active = true;
    }
}
