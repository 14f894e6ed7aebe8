/*
 * Runs a tutorial as a fixed sequence of nodes, each either a message with a picture or a UI
 * object the player must click. Callers start it with StartUpgradeTut, which sets the node index
 * and asks Update to show that node. Clicks and skip buttons call NextTut, which moves the index
 * on and asks again, or asks to finish once the index passes the last node. Update acts on each
 * request once: it hides what the previous node turned on, shows the current node, then goes idle.
 * On finishing it hides everything and records completion on Global.PlayerInfo according to the
 * tutorial type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpgradeTutCtrl : MonoBehaviour {
	public TypewriterEffect m_TypewriterEffect;				//用来显示 文字 逐字效果。
	/// <summary>
	/// Request read by Update: ShowTextOrUI shows node m_nTutNodeID, Finish closes the tutorial,
	/// and NONE means idle. Update sets it back to NONE after acting, so each request is handled on
	/// a single frame.
	/// </summary>
	public eUpgradeTutStage m_eUpgradeTutStage;				//内部状态切换。
	
	/// <summary>
	/// Index of the node being shown; NextTut adds one before each request, so the node to clean up
	/// is always this minus one.
	/// </summary>
	public int m_nTutNodeID = 0;							//节点索引。
	/// <summary>
	/// Start and Update read the type of every element, so each slot must hold a node; reaching the
	/// array length ends the tutorial.
	/// </summary>
	public UpgradeTutNodeBase[] m_UpgradeTutNodes = new UpgradeTutNodeBase[19];		//节点本身，与索引顺序须一致。
	
	public GameObject m_pTutGirlAndMsgNodeRoot;		//3d看雷电教程对话根节点
	public GameObject m_pTutGirlBGNode;				//3d看雷电教程对话用到的背景
	public GameObject m_pClickOnObj;
	/// <summary>
	/// Chooses the completion flags written on Finish and, for etrioTutorial, the text of node 0.
	/// </summary>
	private eTutorialType m_TutorialType;
	/// <summary>
	/// Set by the start methods and cleared once the skip button has been re-enabled or the
	/// tutorial finishes; while it is set, each message node shown schedules that re-enable.
	/// </summary>
	public bool isTutorialStart = false;					//教程开始状态标志
	public FavorItemInfo m_favorItemInfo;
	
	// Use this for initialization
	void Start () {
		//---初始化。
		m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_NONE;
		//---初始化节点类型。
		for(int i = 0; i < m_UpgradeTutNodes.Length; i++)
		{
			// Every wait-UI click object starts hidden and gets a UIButtonMessage that calls
			// UIClick on this object, which is how clicking it advances the tutorial.
			if(m_UpgradeTutNodes[i].m_eUpgradeNodeType == eUpgradeNodeType.eUpgradeNodeType_WAIT_UI)
			{
				UpgradeTutNodeWaitUI wuiNode = (UpgradeTutNodeWaitUI)m_UpgradeTutNodes[i];
				//---添加点击。
				wuiNode.m_WaitUIClickObj.SetActive(false);
				UIButtonMessage msg = (UIButtonMessage) wuiNode.m_WaitUIClickObj.AddComponent<UIButtonMessage> ();
				msg.target = gameObject;
				msg.functionName = "UIClick";
			}
		}
	}
	
	//----------------------------------------------------------
	public void StartUpgradeTut(eTutorialType type, int node)
	{
		// Only the queue tutorial fills m_favorItemInfo with plane data.
		if(type == eTutorialType.eCompQueueTut)
		{
			InitPlaneFavorItem();
		}
		// Update shows node 'node' on the next frame, first hiding node 'node' minus one if that
		// index is zero or more.
		m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_ShowTextOrUI;
		m_nTutNodeID = node;
		m_TutorialType = type;
		isTutorialStart = true;
	}
	/// <summary>
	/// Same as StartUpgradeTut(eCompQueueTut, 0).
	/// </summary>
	public void StartUpgradeTutTest()
	{
		InitPlaneFavorItem();
		m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_ShowTextOrUI;
		m_nTutNodeID = 0;
		m_TutorialType = eTutorialType.eCompQueueTut;
		isTutorialStart = true;
	}
	
	/// <summary>
	/// Copies the second unlocked plane in the inventory list into m_favorItemInfo, with its attack
	/// added to the current sub ship's. Null and locked entries are skipped without being counted;
	/// if there are fewer than two unlocked planes, or m_favorItemInfo is null, nothing is written.
	/// </summary>
	private void InitPlaneFavorItem()
	{
		PlayerInfo tInfo = Global.PlayerInfo;
		if( tInfo == null ) return;
		
		// ---设备列表
		List<MainShipInfo> tShipList = tInfo.Inventory.MainShipList;
		
		// ---第一项是现在装备的，不需要选中，设置灰色就好
		int nBuffATK = 0;
		int nMainBuffATK = 0;
		SubShipInfo pShip = tInfo.CurrentSub;
		if(pShip != null)
		{
			nMainBuffATK = (pShip.Detail.ATK+pShip.UpgradeData.ATK);
		}
		int nIndex = 0;
		for(int i=0; i<tShipList.Count; i++)
		{
			MainShipInfo pShipInfo = tShipList[i];
			if(pShipInfo == null)
				continue;
			
			if(pShipInfo.IsLocked)
				continue;

			// nIndex counts the unlocked planes seen: the first raises it to 1 and is skipped, the
			// second is copied and raises it to 2, and every later one is skipped because nIndex
			// is no longer 1.
			if(nIndex != 1)
			{
				nIndex ++;
				continue;
			}
			// ---s second plane
			nIndex++;
			
			if(null == m_favorItemInfo)
				return;
			
			m_favorItemInfo._Index = pShipInfo.Idx;
			m_favorItemInfo._ItemID = pShipInfo.Id;
			m_favorItemInfo._ItemTextureName  = pShipInfo.Detail.Icon_Resource;
			m_favorItemInfo._IsLock 		  = false;
			// ---no select
			m_favorItemInfo._IsSelect = false;
			m_favorItemInfo._IsSale		 	  = false;
			m_favorItemInfo._FavorCount		  = pShipInfo.FavorCount;
			m_favorItemInfo._PlaneType		  = HangarUIManager.UI_PLANETYPE.MAINPLANE;

			//提示用的飞机血量
			m_favorItemInfo._BaseGroup		  = pShipInfo.Detail.BaseGroup;

			// Example: sub ship ATK 10 plus upgrade 5, plane 20, ability 3, bomb 4 and weapon 6
			// gives 48; with no current sub the first part is 0.
			nBuffATK = nMainBuffATK + pShipInfo.Detail.ATK + pShipInfo.Ability.Detail.ATK + pShipInfo.Bomb.Detail.ATK + pShipInfo.Weapon.Detail.ATK;

			m_favorItemInfo._ATK               = nBuffATK;
		}
	}
	
	//----------------------------------------------------------
	public void UIClick()
	{
		// ---执行下一个。
		StartCoroutine(DelayNext(0.1f));
	}
	
	//----------------------------------------------------------
	public void TextTypeFinished()
	{
		// ---消息文字结束。
	}
	
	/// <summary>
	/// Advances after fTime seconds; UIClick uses it with 0.1 seconds.
	/// </summary>
	public IEnumerator DelayNext(float fTime)
	{
		yield return new WaitForSeconds(fTime);
		NextTut();
	}
	
	
	/// <summary>
	/// Skip and panel buttons advance at once, without the delay that UIClick adds.
	/// </summary>
	public void OnSkipCGClick()
	{
		NextTut();
	}
	
	public void OnPanelCGClick()
	{
		NextTut();
	}
	
	//----------------------------------------------------------
	public void NextTut()
	{
		// Past the last node this requests Finish instead of a show, so m_nTutNodeID ends equal to
		// the array length.
		m_nTutNodeID ++;
		if(m_nTutNodeID >= m_UpgradeTutNodes.Length )
			m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_Finish;
		else
			m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_ShowTextOrUI;
	}
	
	/// <summary>
	/// Started from Update for message nodes while isTutorialStart is set; after ftime seconds it
	/// enables the skip button, which also clears isTutorialStart.
	/// </summary>
	private IEnumerator OnDelayActive(float ftime)
	{
		yield return new WaitForSeconds(ftime);
		//---激活按钮～！
		SetbtnSkipPanelEnabled(true);
	}
	
	/** 当剧情之类按钮点击过去，去除掉一些按钮消息。
	 */
	public void SetbtnSkipPanelEnabled(bool btnActive)
	{
		//---3D软体看雷电的提示跳过对话按钮。
		Transform btnTransform = m_pTutGirlAndMsgNodeRoot.transform.FindChild("BtnSkipPanel");
		// If the root has no BtnSkipPanel child nothing is toggled, but isTutorialStart is still
		// cleared.
		if(null != btnTransform)
		{
			GameObject btnObject = btnTransform.gameObject;
			if(null != btnObject)
			{
				//---关闭按钮响应～！
				btnObject.GetComponent<UIButtonMessage>().enabled = btnActive;
			}
		}
		
		isTutorialStart = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		//---是否进行状态切换
		switch(m_eUpgradeTutStage)
		{
			case eUpgradeTutStage.eUpgradeTutStage_NONE:
				break;
			case eUpgradeTutStage.eUpgradeTutStage_ShowTextOrUI:
				//---优先关闭上个已激活的东西
				if(m_nTutNodeID - 1 >= 0)
				{
					// Cleanup of the previous node: a message node hides the message root, and a
					// wait node hides every wait-UI click object and the click indicator, not just
					// its own.
					switch(m_UpgradeTutNodes[m_nTutNodeID - 1].m_eUpgradeNodeType)
					{
						case eUpgradeNodeType.eUpgradeNodeType_PIC_AND_MSG:
							m_pTutGirlAndMsgNodeRoot.SetActive(false);
							break;
						case eUpgradeNodeType.eUpgradeNodeType_WAIT_UI:
							for(int i = 0; i < m_UpgradeTutNodes.Length; i++)
							{
								if(m_UpgradeTutNodes[i].m_eUpgradeNodeType == eUpgradeNodeType.eUpgradeNodeType_WAIT_UI)
								{
									UpgradeTutNodeWaitUI wuiNode = (UpgradeTutNodeWaitUI)m_UpgradeTutNodes[i];
							
									//点击指示都要关～！
									m_pClickOnObj.SetActive(false);
									wuiNode.m_WaitUIClickObj.SetActive(false);
								}
							}
							break;
					}
				}
			
				//---显示当前
				switch(m_UpgradeTutNodes[m_nTutNodeID].m_eUpgradeNodeType)
				{
					case eUpgradeNodeType.eUpgradeNodeType_PIC_AND_MSG:
						m_pTutGirlBGNode.SetActive(true);
						m_pTutGirlAndMsgNodeRoot.SetActive(true);
					
						UpgradeTutNodeMSG msgNode = (UpgradeTutNodeMSG)m_UpgradeTutNodes[m_nTutNodeID];
						m_TypewriterEffect.isPanelClick = true;
					
						// For etrioTutorial node 0 the label text is set directly, chosen by
						// isBuyBronzeForQueueTut, instead of passing the node's m_TutWord to
						// SetText.
						if(m_TutorialType == eTutorialType.etrioTutorial && m_nTutNodeID == 0)
						{
							if (Global.PlayerInfo.isBuyBronzeForQueueTut)
							{
								m_TypewriterEffect.GetComponent<UILabel>().text = "让我们用[F7E708]\"镭光\"[-]继续开始战斗吧！";
							}
							else
							{
								m_TypewriterEffect.GetComponent<UILabel>().text = "现在只有[F7E708]原型机\"雷电\"[-]可以出击了，祝你好运！";
							}
						}
						else
						{
							m_TypewriterEffect.SetText(msgNode.m_TutWord);
						}
						
						if(isTutorialStart)
						{
							StartCoroutine(OnDelayActive(1f));
						}
					break;
					case eUpgradeNodeType.eUpgradeNodeType_WAIT_UI:
					{
						//---预留。
						m_pTutGirlAndMsgNodeRoot.SetActive(false);

						UpgradeTutNodeWaitUI wuiNode = (UpgradeTutNodeWaitUI)m_UpgradeTutNodes[m_nTutNodeID];
										
						wuiNode.m_WaitUIClickObj.SetActive(true);
						// The click indicator is moved under the current click object and placed
						// at local (0, 0, -1) on it; for the object named nStep_3_StoryStage1 it
						// is shifted to (10, 15, -1).
						m_pClickOnObj.transform.parent = wuiNode.m_WaitUIClickObj.transform;
						Vector3 pos = m_pClickOnObj.transform.localPosition;
						pos.x = 0f;
						pos.y = 0f;
						pos.z = -1f;
						//---特效的特定偏移
						if(string.Compare("nStep_3_StoryStage1",wuiNode.m_WaitUIClickObj.name) == 0)
						{
							pos.x = 10;
							pos.y = 15;
						}
						
						m_pClickOnObj.transform.localPosition = pos;
						m_pClickOnObj.SetActive(true);
					}
					break;
				}
				//---一帧切换完成。
				m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_NONE;
				break;
			// Hides all wait objects, the message root and the background, then records
			// completion.
			case eUpgradeTutStage.eUpgradeTutStage_Finish:
					//---关闭所有节点
					for(int i = 0; i < m_UpgradeTutNodes.Length; i++)
					{
						if(m_UpgradeTutNodes[i].m_eUpgradeNodeType == eUpgradeNodeType.eUpgradeNodeType_WAIT_UI)
						{
							UpgradeTutNodeWaitUI waitObjNode = (UpgradeTutNodeWaitUI)m_UpgradeTutNodes[i];
							waitObjNode.m_WaitUIClickObj.SetActive(false);
						}
					}
					
					m_pTutGirlAndMsgNodeRoot.SetActive(false);
					m_pTutGirlBGNode.SetActive(false);
				
				m_eUpgradeTutStage = eUpgradeTutStage.eUpgradeTutStage_NONE;
				isTutorialStart = false;
					//---发送强化结束消息
				switch (m_TutorialType)
				{
				// The etrio tutorial marks both itself and the queue tutorial as done.
				case eTutorialType.etrioTutorial:
					Global.PlayerInfo.isCompTiroTutorial=true;
					Global.PlayerInfo.isCompQueueTut = true;
					Global.PlayerInfo.UpdateLocalInfo();
					break;
				case eTutorialType.eUpgradeTutorial:
					Global.PlayerInfo.isCompUpgradeTutorial = true;
					Global.PlayerInfo.UpdateLocalInfo();
					// After the upgrade tutorial, the top menu is asked to switch to the story
					// mode panel if it is found under the lobby.
					GameObject topMenuObj = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
                    if (topMenuObj) topMenuObj.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.Panel_StoryMode);
					break;
				case eTutorialType.eCompQueueTut:
						Global.PlayerInfo.isCompQueueTut = true;
						Global.PlayerInfo.UpdateLocalInfo();
						// Completing the queue tutorial starts the tiro tutorial through the top
						// menu, unless that one is already done.
						if(! Global.PlayerInfo.isCompTiroTutorial)
						{
							GameObject obj = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
                            if (obj) obj.SendMessage("StartTiroTutorial");
						}
					break;
				}
				break;
		}
	}
}
