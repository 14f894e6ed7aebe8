/*
 * Draws a line from this stage marker to m_DstObj and shows the marker's passed state,
 * current-stage halo and star count on sibling objects under its parent. Start finds those
 * siblings by name and wires the Checkbox to call OnStoryClick on PanelStoryRoot; other code then
 * sets m_passed, m_StarNum and m_bIsCurrentStory through the setters. Update redraws the line each
 * frame and applies the passed visuals on the first frame and whenever m_passed changes. It
 * applies the halo and stars on every frame.
 */
using UnityEngine;

public class follow : MonoBehaviour {
	
	public GameObject			m_DstObj;
	LineRenderer				m_lineRender;
	public bool					m_passed;
	/// <summary>
	/// Value of m_passed that Update last applied; when it differs from m_passed, the passed or
	/// not-passed visuals are applied again.
	/// </summary>
	bool						m_passedLast;
	public Material				matPassed;
	public Material				matNoPassed;
	
	public GameObject			m_HaloObj;//外部光环
    public GameObject			m_Star1;
	public GameObject			m_Star2;
	public GameObject			m_Star3;
	public 	int m_StarNum = 1;
	public Transform			m_ParentT;
	public UICheckbox			m_CB;
	public GameObject			storyRoot;
	
	public bool					m_bIsCurrentStory;
	public bool					m_bInitOK;
	public bool					m_bIsEndStage;
	public bool					m_bIsMaxStage;

	public GameObject 			m_StageNum1;
	public GameObject 			m_StageNum2;

	public GameObject 			m_LineOpne;
	public GameObject 			m_LineClose;
	
	/// <summary>
	/// Forces Update to apply the passed visuals once, even if m_passed never changes.
	/// </summary>
	private  bool				m_bFirstInit = true;
	
	//-------------------------------
	void Awake()
	{
		storyRoot = GameObject.Find("PanelStoryRoot");
		m_bFirstInit = true;
	}
	
	//-------------------------------
	void Start () {
		
		m_lineRender = GetComponent<LineRenderer>();		
		
		m_lineRender.SetPosition(0, gameObject.transform.position);
		if( null != m_DstObj )
		{
			m_lineRender.SetPosition(1, m_DstObj.transform.position);
		}

		m_ParentT = transform.parent;
		
		Transform trans;
		// Each sibling found replaces the inspector value; a missing one leaves the field as it
		// was set in the inspector.
		trans = m_ParentT.FindChild("stars_1");
		if( trans != null )
		{
			m_Star1 = trans.gameObject;
		}

		trans = m_ParentT.FindChild("num1");
		if( trans != null )
		{
			m_StageNum1 = trans.gameObject;
		}
		
		trans = m_ParentT.FindChild("num2");
		if( trans != null )
		{
			m_StageNum2 = trans.gameObject;
		}
		
		trans = m_ParentT.FindChild("stars_2");
		if( trans != null )
		{
			m_Star2 = trans.gameObject;
		}
		
        trans = m_ParentT.FindChild("stars_3");
		if( trans != null )
		{
			m_Star3 = trans.gameObject;
		}
		
		trans = m_ParentT.FindChild("Checkbox");
		if( trans != null )
		{
			m_CB = trans.gameObject.GetComponent<UICheckbox>();
			if( null != m_CB )
			{
				// Clicking the checkbox sends OnStoryClick to the PanelStoryRoot object found in
				// Awake.
				UIButtonMessage msgCB = m_CB.gameObject.AddComponent<UIButtonMessage>();
				if( null != msgCB )
				{
					msgCB.target = storyRoot;
					msgCB.functionName = "OnStoryClick";
				}

				m_CB.isChecked = false;
				m_CB.transform.FindChild("Background").gameObject.SetActive(true);
			}
		}

		trans = m_ParentT.FindChild("Line_Open");
		if( trans != null )
		{
			m_LineOpne = trans.gameObject;
		}
		trans = m_ParentT.FindChild("LineClose");
		if( trans != null )
		{
			m_LineClose = trans.gameObject;
		}
		
		m_Star1.SetActive(false);
		m_Star2.SetActive(false);
		m_Star3.SetActive(false);
		m_lineRender.material = matNoPassed;
		// The line is 0.04 wide at this marker and 0.03 wide at the destination.
		m_lineRender.SetWidth(0.04f, 0.03f);
	}
	//-------------------------------
	public void SetStoryStagePassed(bool bPassed)
	{
		m_passed = bPassed;
	}
	//-------------------------------
	public void SetStoryStagePassGotStarNum(int nStartNum)
	{
		m_StarNum = nStartNum;
	}
	
	//-------------------------------
	public void UpdatePathConnect()
	{
		m_lineRender.SetPosition(0, gameObject.transform.position);
		m_lineRender.SetPosition(1, m_DstObj.transform.position);
		
	}
	//-------------------------------
	public  void SetIsCurrentStage(bool bTrue)
	{
		m_bIsCurrentStory = bTrue;

	}
	//-------------------------------
	void Update () {

		// Without a destination, a marker that is not the end stage does nothing at all, including
		// its halo and stars, and m_bInitOK stays false.
		if( !m_bIsEndStage && null == m_DstObj)
		{
			return;
		}
		m_bInitOK = true;
		if( !m_bIsEndStage )
		{
			UpdatePathConnect();
		}

		if( m_bFirstInit || m_passedLast != m_passed)
		{
			m_bFirstInit = false;
			if( m_passed )
			{				
				// A passed max stage keeps the not-passed line material while still showing its
				// numbers and open line.
				if(m_bIsMaxStage)
				{
					m_lineRender.material = matNoPassed;
				}
				else
				{
					m_lineRender.material = matPassed;
				}
				if( null != m_StageNum1 )
				{
					m_StageNum1.gameObject.SetActive(true);
				}
				
				if(m_LineOpne != null && m_LineClose != null)
				{
					m_LineOpne.SetActive(true);
					m_LineClose.SetActive(false);
				}
				
				if( null != m_StageNum2 )
				{
					m_StageNum2.gameObject.SetActive(true);
				}
				if( null != m_CB )
				{
					// A passed stage shows its checkbox as checked and disables the UICheckbox
					// component.
					m_CB.isChecked = true;
					m_CB.transform.FindChild("Background").gameObject.SetActive(false);
					m_CB.enabled = false;
				}
			}
			else
			{
				m_lineRender.material = matNoPassed;
				
				if(m_LineOpne != null && m_LineClose != null)
				{
					m_LineOpne.SetActive(false);
					m_LineClose.SetActive(true);
				}
				
				if( null != m_StageNum1 )
				{
					m_StageNum1.gameObject.SetActive(false);
				}
				
				if( null != m_StageNum2 )
				{
					m_StageNum2.gameObject.SetActive(false);
				}
			}
			m_passedLast = m_passed;
		}
		
		if( m_bIsCurrentStory )
		{
			m_HaloObj.SetActive(true);
		}
		else
		{
			m_HaloObj.SetActive(false);
		}
		// Each star object stands for a whole rating, so 2 shows only stars_2. Both -1 and 0 hide
		// all three, and any other value leaves them as they were.
		switch( m_StarNum )
		{
		case -1:
		m_Star1.SetActive(false);
		m_Star2.SetActive(false);
		m_Star3.SetActive(false);
		break;
		case 0:
		m_Star1.SetActive(false);
		m_Star2.SetActive(false);
		m_Star3.SetActive(false);
		break;
		
		case 1:
		m_Star1.SetActive(true);
		m_Star2.SetActive(false);
		m_Star3.SetActive(false);
		break;
		
		case 2:
		m_Star1.SetActive(false);
		m_Star2.SetActive(true);
		m_Star3.SetActive(false);
		break;
		
		case 3:
		m_Star1.SetActive(false);
		m_Star2.SetActive(false);
		m_Star3.SetActive(true);
		break;
		}
	}
}
