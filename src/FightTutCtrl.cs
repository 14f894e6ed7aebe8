using UnityEngine;

/// <summary>
/// One in-game guide. ShowStageStartHandler holds one per fight-tutorial step, one for the first
/// shield, one per show-stage talk and one for the show stage's bomb guide. Like the lobby's
/// UpgradeTutCtrl it shows its nodes in order: a message node shows the girl and her words, a wait
/// node shows the object to press with the pointer on it, and a click on either moves on. After the
/// last node everything is hidden again, and a game the caller paused for the guide (timeScale 0)
/// runs on.
/// </summary>
public class FightTutCtrl : MonoBehaviour {
	public TypewriterEffect m_TypewriterEffect;			//逐字显示对话
	public UpgradeTutNodeBase[] m_TutNodes = new UpgradeTutNodeBase[0];	//节点, 按顺序显示
	public GameObject m_pTutGirlAndMsgNodeRoot;			//对话根节点
	public GameObject m_pClickOnObj;					//点击提示
	public float m_fShowStageTalkTime = 2.5f;			//演示关卡的对话自动关闭时间

	private int m_nTutNodeID = -1;						//-1: 没有进行中的教程
	private bool m_bPausedGame = false;
	private bool m_bClickHooked = false;

	/// <summary>
	/// Starts this guide from its first node. The guide's content is its nodes; type only names the
	/// step the caller is at.
	/// </summary>
	public void StartUpgradeTut(eFightTutorialType type)
	{
		Begin();
	}

	void Begin()
	{
		CancelInvoke("FinishTut");
		// The caller pauses the game before the bomb guides and leaves it to the guide to resume.
		m_bPausedGame = (Time.timeScale == 0f);
		gameObject.SetActive(true);
		HookClicks();
		m_nTutNodeID = 0;
		ShowNode();
	}

	/// <summary>
	/// A talk of the show stage: the stage goes on by its own timers, so the talk closes by itself
	/// after m_fShowStageTalkTime unless it is clicked through first.
	/// </summary>
	public void ShowStageTalk()
	{
		Begin();
		if (m_nTutNodeID >= 0)
			Invoke("FinishTut", m_fShowStageTalkTime);
	}

	/// <summary>The show stage's bomb guide: points at the bomb button until it is pressed.</summary>
	public void ShowStageUseBombTut()
	{
		StartUpgradeTut(eFightTutorialType.eFightUseBombTutorial);
	}

	/// <summary>Sent by the wait nodes' click objects and the message panel's button.</summary>
	public void UIClick()
	{
		NextTut();
	}

	public void NextTut()
	{
		if (m_nTutNodeID < 0)
			return;
		m_nTutNodeID++;
		ShowNode();
	}

	/// <summary>
	/// Each wait node's click object (the guide's own marker over the button to press) calls UIClick
	/// here, so pressing it moves the guide on.
	/// </summary>
	void HookClicks()
	{
		if (m_bClickHooked)
			return;
		m_bClickHooked = true;
		foreach (UpgradeTutNodeBase node in m_TutNodes)
		{
			UpgradeTutNodeWaitUI waitNode = node as UpgradeTutNodeWaitUI;
			if (waitNode == null || waitNode.m_WaitUIClickObj == null)
				continue;
			UIButtonMessage msg = waitNode.m_WaitUIClickObj.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "UIClick";
		}
	}

	void ShowNode()
	{
		HideNodes();
		if (m_nTutNodeID >= m_TutNodes.Length)
		{
			FinishTut();
			return;
		}

		UpgradeTutNodeBase node = m_TutNodes[m_nTutNodeID];
		// Nodes are told apart by class: a node that has never been active has not run the Awake
		// that sets m_eUpgradeNodeType.
		if (node is UpgradeTutNodeMSG)
		{
			if (null != m_pTutGirlAndMsgNodeRoot)
				m_pTutGirlAndMsgNodeRoot.SetActive(true);
			SetWord(((UpgradeTutNodeMSG)node).m_TutWord);
		}
		else if (node is UpgradeTutNodeWaitUI)
		{
			GameObject clickObj = ((UpgradeTutNodeWaitUI)node).m_WaitUIClickObj;
			if (null == clickObj)
				return;
			clickObj.SetActive(true);
			if (null != m_pClickOnObj)
			{
				// The pointer sits on the click target, in front of it.
				m_pClickOnObj.transform.parent = clickObj.transform;
				m_pClickOnObj.transform.localPosition = new Vector3(0f, 0f, -1f);
				m_pClickOnObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The typewriter runs on game time, which stands still while the game is paused, so a paused
	/// guide shows its words whole.
	/// </summary>
	void SetWord(string word)
	{
		if (null == m_TypewriterEffect)
			return;
		if (Time.timeScale > 0f)
		{
			m_TypewriterEffect.enabled = true;
			m_TypewriterEffect.isPanelClick = true;
			m_TypewriterEffect.SetText(word);
		}
		else
		{
			m_TypewriterEffect.enabled = false;
			UILabel label = m_TypewriterEffect.GetComponent<UILabel>();
			if (null != label)
				label.text = word;
		}
	}

	/// <summary>Hides the message panel, the pointer and every wait node's click object.</summary>
	void HideNodes()
	{
		if (null != m_pTutGirlAndMsgNodeRoot)
			m_pTutGirlAndMsgNodeRoot.SetActive(false);
		if (null != m_pClickOnObj)
			m_pClickOnObj.SetActive(false);
		foreach (UpgradeTutNodeBase node in m_TutNodes)
		{
			UpgradeTutNodeWaitUI waitNode = node as UpgradeTutNodeWaitUI;
			if (waitNode != null && waitNode.m_WaitUIClickObj != null)
				waitNode.m_WaitUIClickObj.SetActive(false);
		}
	}

	void FinishTut()
	{
		CancelInvoke("FinishTut");
		HideNodes();
		m_nTutNodeID = -1;
		if (m_bPausedGame)
		{
			m_bPausedGame = false;
			Time.timeScale = 1f;
		}
	}
}
