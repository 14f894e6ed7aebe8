/*
 * Fills RootGrid with ItemCount copies of ItemPref at start and lets callers add items, remove the
 * last one, or remove all.
 */
using UnityEngine;

public class StarSlot : MonoBehaviour {
	public GameObject	RootGrid;
	public GameObject	ItemPref;
	public int			ItemCount = 3;
	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < ItemCount; ++i)
		{
			AddItem();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AddItem()
	{
		// Each addition repositions the grid and refreshes the nearest parent panel; the removal
		// methods do neither.
		NGUITools.AddChild(RootGrid, ItemPref);
		RootGrid.GetComponent<UIGrid>().Reposition();
		NGUITools.FindInParents<UIPanel>(gameObject).Refresh();
	}
	
	public void DelItem()
	{
		// Removal works on RootGrid's children.
		int	ichild_count = RootGrid.transform.GetChildCount();
		if( ichild_count <= 0 ) return;
		
		Transform	tr	=	RootGrid.transform.GetChild( ichild_count - 1 );	// last
		if(tr == null) { }
		
		GameObject	go	=	tr.gameObject;
		if( go == null ) {}
		
		// DestroyImmediate removes the last child at once, so the child count drops within the
		// same call.
		NGUITools.DestroyImmediate( go );
	}

	public void DelAllItem()
	{
		int	ichild_count = RootGrid.transform.GetChildCount();
		if( ichild_count <= 0 ) return;
		
		// Walks from the last index down, so destroying a child never shifts an index still to be
		// visited.
		for( int i = ichild_count - 1; i >= 0; i-- ) {
			Transform	tr	=	RootGrid.transform.GetChild( i );
			if(tr == null) { continue; }
			
			GameObject	go	=	tr.gameObject;
			if( go == null ) { continue; }
		
			NGUITools.DestroyImmediate( go );
		}
	}
}
