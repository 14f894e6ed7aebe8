using UnityEngine;

/// <summary>
/// Base node type; subclasses set m_eUpgradeNodeType in Awake so the controller can cast by it.
/// </summary>
public class UpgradeTutNodeBase : MonoBehaviour {
	public eUpgradeNodeType m_eUpgradeNodeType;
}

//****************************************************
public class UpgradeTutNodeMSG : UpgradeTutNodeBase {
	public string m_TutWord;
	// Use this for initialization
	void Awake () {
		m_eUpgradeNodeType = eUpgradeNodeType.eUpgradeNodeType_PIC_AND_MSG;
	}
}

//---注意这个对象需要 点击后 流下一步， 如果多个对象配置 应依在预制中做出判断。
public class UpgradeTutNodeWaitUI : UpgradeTutNodeBase {
	//---等待点击的界面要求采用Pic 图片， 都哪些是化～？
	public GameObject m_WaitUIClickObj;
	// Use this for initialization
	void Awake () {
		m_eUpgradeNodeType = eUpgradeNodeType.eUpgradeNodeType_WAIT_UI;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
