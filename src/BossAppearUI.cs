/*
 * Shows a boss introduction banner. Init writes the stage text and the boss name with its level,
 * then slides the panel 500 units left over one second. Three seconds after Init, it slides the
 * panel 500 units right.
 */
using System.Collections;
using UnityEngine;

public class BossAppearUI : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Init(string Stage, string bossName, int bossLevel)
	{
		GameObject StageObj = Global.UtilFunction.GetChild(gameObject, "StageLabel");
		if (null != StageObj)
		{
			UILabel label = StageObj.GetComponent<UILabel>();
			if (null != label)
				label.text = Stage;
		}

		GameObject BossObj = Global.UtilFunction.GetChild(gameObject, "BossLabel");
		if (null != BossObj)
		{
			UILabel label = BossObj.GetComponent<UILabel>();
			if (null != label)
			{
                QDataUIText dataUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_LevelText);
                // Bosslevel is passed as a string into the {0} slot of the localized level text.
                // For example, level 7 fills "7" into that slot.
                string levelText = string.Format(dataUIText.Context, bossLevel.ToString());

                label.text = bossName + " " + levelText;
            }
		}
		Vector3 inPos = gameObject.transform.localPosition;
		inPos += new Vector3(-500.0f, 0.0f, 0);

		Hashtable moveArgs = new Hashtable();
		moveArgs["time"] = 1.0f;
		moveArgs["position"] = inPos;
		moveArgs["islocal"] = true;

		iTween.MoveTo(gameObject, moveArgs);

		// The timer starts when the slide-in starts, so the banner rests in place for about two
		// seconds before it leaves.
		Invoke("DisAppearBossInfo", 3.0f);
	}

	void DisAppearBossInfo()
	{
		// The offset is taken from wherever the panel is when this runs. If the slide-in has
		// finished, the two moves cancel and the panel returns to its start.
		Vector3 outPos = gameObject.transform.localPosition;
		outPos += new Vector3(500.0f, 0.0f, 0);

		Hashtable moveArgs = new Hashtable();
		moveArgs["time"] = 1.0f;
		moveArgs["position"] = outPos;
		moveArgs["islocal"] = true;

		iTween.MoveTo(gameObject, moveArgs);
	}
}
