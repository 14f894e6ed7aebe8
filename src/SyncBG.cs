/*
 * Keeps a background texture and a star layer in step with a draggable panel. The panel's drag
 * callback sets a flag, and LateUpdate then resyncs every frame until the panel stops moving.
 */
using UnityEngine; 

public class SyncBG : MonoBehaviour {

	public UIDraggablePanel m_dragablePanelObj ;
	public GameObject m_dragablePanelObjHandler ;
	public UITexture m_uiBGTex ;	
	public GameObject m_pStarsObj ;
	/// <summary>
	/// Divisor for the texture scroll: each unit of panel travel shifts the uv rect by 1/14040.
	/// </summary>
	public float m_fBGHeight = 14040 ;
	public Vector3 m_v3BasePos ;
	public Vector3 m_v3StarBasePosSave ;
	private bool bDragState = false ;
	
	void Awake()
	{
		m_dragablePanelObj = m_dragablePanelObjHandler.GetComponent< UIDraggablePanel >() ;
		// Assigning this replaces any handler already set on onDragMoving.
		m_dragablePanelObj.onDragMoving = OnDragMove ;
		
		m_v3BasePos = gameObject.transform.localPosition ;
		m_v3StarBasePosSave = m_pStarsObj.transform.localPosition ;
	}	
	private Vector3 m_v3OldPos = new Vector3() ;
	void OnDragMove()
	{
		bDragState = true ;		
	}	
	
	public void OnPanelDraging()
	{	
		Vector3 v3Pos = gameObject.transform.localPosition ;
		Vector3 vdrag = v3Pos - m_v3OldPos ;
		// A zero move between frames means the panel has stopped, so syncing pauses until the next
		// drag callback.
		if( vdrag.magnitude == 0 )
		{
			//is to the bound 
			bDragState = false ;
		}
		
		m_v3OldPos = v3Pos ;
				
		float fDis = v3Pos.y - m_v3BasePos.y  ; 
		 
		Rect r = m_uiBGTex.uvRect ;
		// Example: with the panel 702 units above its base, uv y = -702 / 14040 = -0.05.
		r.y = ( - fDis ) / ( m_fBGHeight ) ;
		m_uiBGTex.uvRect = r ;
		
		Vector3 v3StarsCurrPos = m_v3StarBasePosSave ;
		// The stars move at 1/1.2 of the panel offset; for example, 600 units of drag moves them
		// 500.
		v3StarsCurrPos.y += ( fDis ) / 1.2f ;
		m_pStarsObj.transform.localPosition = v3StarsCurrPos ;
	}
	
	public void MoveStarsRelative( float fMovePath )
	{
		// Resyncs from the panel's current position.
		OnPanelDraging() ;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if( bDragState )
		{
			OnPanelDraging() ;
		}		
	}
}
