/*
 * Sets up the cube selection screen and times a restart flag. Start fills the labels from the UI
 * text table and the prices from capsule chance data, and Update clears the restart flag of a
 * GachaResultBefor once it has been set for more than a second. Children are found by name, so the
 * hierarchy must contain every panel, button and label looked up here.
 */
using UnityEngine;

public class CubeSelect : MonoBehaviour {
	
	public GameObject ObjCubeResultBefor;
	
	GachaResultBefor ResultBefor;
	float StartTime;
	// Use this for initialization
	void Start () {
		Transform GoldCubePanel = transform.FindChild("GoldCubePanel");
		Transform CrystalCubePanel = transform.FindChild("CrystalCubePanel1");
		//text에 넣는 부분
		SetLabel(eUIText.MSG_Cube_Title, transform.FindChild("CubeSelect_Title_Label").gameObject);
		SetLabel(eUIText.MSG_Cube_Text1, transform.FindChild("Cube_Choice_Label").gameObject);
		
		SetLabel(eUIText.MSG_Cube_Gold_Text1, GoldCubePanel.FindChild("CubeInfoLabel").gameObject);
		SetLabel(eUIText.MSG_Cube_Button_1, GoldCubePanel.FindChild("1RunButton").FindChild("CountLabel").gameObject);
		SetLabel(eUIText.MSG_Cube_Button_10, GoldCubePanel.FindChild("10RunButton").FindChild("CountLabel").gameObject);
		
		SetLabel(eUIText.MSG_Cube_Crystal_Text1, CrystalCubePanel.FindChild("CubeInfoLabel").gameObject);
		SetLabel(eUIText.MSG_Cube_Button_1, CrystalCubePanel.FindChild("1RunButton").FindChild("CountLabel").gameObject);
		SetLabel(eUIText.MSG_Cube_Button_10, CrystalCubePanel.FindChild("10RunButton").FindChild("CountLabel").gameObject);
		
		
		//금큐브 부분
		QDataCapsuleChance Chance = QGameDataMgr.Get.FindCapsuleChance(1);
		// Each panel has a single-run and a ten-run button; capsule chance 1 supplies the gold
		// prices and 2 the crystal prices, as Price and Price10.
		GameObject obj = GoldCubePanel.FindChild("1RunButton").FindChild("PriceLabel").gameObject;
		SetLabel(obj, Chance.Price.ToString());
		obj = GoldCubePanel.FindChild("10RunButton").FindChild("PriceLabel").gameObject;
		SetLabel(obj, Chance.Price10.ToString());
		//크리스탈 부분
		Chance = QGameDataMgr.Get.FindCapsuleChance(2);
		obj = CrystalCubePanel.FindChild("1RunButton").FindChild("PriceLabel").gameObject;
		SetLabel(obj, Chance.Price.ToString());
		obj = CrystalCubePanel.FindChild("10RunButton").FindChild("PriceLabel").gameObject;
		SetLabel(obj, Chance.Price10.ToString());
		
		//포스 부분 
		Chance = QGameDataMgr.Get.FindCapsuleChance(8);
		
		ResultBefor = ObjCubeResultBefor.GetComponent<GachaResultBefor>();
	}
	
	// Update is called once per frame
	void Update () {
		if(ResultBefor.m_bReStart)
		{
			// StartTime only grows while the flag is set and is zeroed when it is cleared.
			// Example: with 0.25 s frames the flag clears on the fifth frame, at 1.25 s, since 1.0
			// is not above the limit.
			StartTime += Time.deltaTime;
			
			if(StartTime > 1.0f)
			{
				StartTime = 0.0f;
				ResultBefor.m_bReStart = false;
			}
		}
	}
	
	void SetLabel(eUIText euitext, GameObject Object)
	{
		// Looks the text up by key, then writes its Context through the string overload.
		QDataUIText str =QGameDataMgr.Get.FindUIText(euitext);
		SetLabel(Object, str.Context);
	}
	
	void SetLabel(GameObject Object, string Text)
	{
		UILabel label = Object.GetComponent<UILabel> ();
		label.text = Text;		
	}
	
	
	void ExitCubeSelect()
	{
		// Hides the whole selection screen together with its children.
		gameObject.SetActiveRecursively(false);
	}
}
