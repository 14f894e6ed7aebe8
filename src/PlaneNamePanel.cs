/*
 * Fills the plane name, description, skill text and attack labels, and can shift them into the
 * hangar layout.
 */
using UnityEngine;

public class PlaneNamePanel : MonoBehaviour{

	public UILabel Label_Name;									//設定主機的名稱
	public UILabel Label_Script;								//設定主機的內容

	public UILabel Label_skillScript;
	public UILabel Label_ATK;

	public void SetName(string atk, string name, string script, string planeClass, string skillScript = ""){
		Label_Name.text = name;
		Label_Script.text = script;
		Label_skillScript.text = skillScript;
		Label_ATK.text = atk;
	}

	void Start()
	{

	}

	public void OnHasVip(){

	}

	/// <summary>
	/// Shows both description labels and moves the name and attack labels to fixed local heights,
	/// keeping their x and z.
	/// </summary>
	public void OnHangarChange(){
		Label_Script.enabled = true;
		Label_skillScript.enabled = true;
		
		Vector3 pos = Label_Name.gameObject.transform.localPosition;
		pos.y = 331.5f;
		Label_Name.gameObject.transform.localPosition = pos;
		
		Vector3 posATK = Label_ATK.gameObject.transform.localPosition;
		posATK.y = 280.5f;
		Label_ATK.gameObject.transform.localPosition = posATK;
	}
}
