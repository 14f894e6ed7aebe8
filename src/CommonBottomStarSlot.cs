/*
 * Shows a star count as up to five slot objects found under RootGrid as StarSlot1 to StarSlot5.
 * Every change hides all slots and then reactivates the first min(count, ItemMaxCount).
 */
using UnityEngine;

public class CommonBottomStarSlot : MonoBehaviour {
	
	public GameObject RootGrid;
	
	/// <summary>
	/// Holds the unclamped count, so it can exceed the number of visible slots.
	/// </summary>
	private int ItemCount;
	public int ItemMaxCount = 5;
	
	GameObject[] starObj = new GameObject[5];
	
	// Use this for initialization
	void Awake () 
	{
		for(int i = 0; i < 5; i++)
		{
			Transform StarObj = RootGrid.transform.FindChild("StarSlot"+(i + 1));
			starObj[i] = StarObj.gameObject;
			NGUITools.SetActive(starObj[i], false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetStarItem(int value)
	{
		UpdateDelAllItem();
		
		// With value 7 and ItemMaxCount 5, five slots show and ItemCount keeps 7. One DelItem then
		// still shows five.
		int maxCount = Mathf.Min(value, ItemMaxCount);
		for(int i = 0; i < maxCount ; i++)
		{
			NGUITools.SetActive(starObj[i], true);
		}
		
		ItemCount = value;
	}
	
	public void AddItem()
	{
		++ItemCount;
		SetStarItem(ItemCount);
	}
	
	public void DelItem()
	{
		--ItemCount;
		if(ItemCount < 0)
		{
			ItemCount = 0;
		}
		SetStarItem(ItemCount);
	}
	
	void UpdateAddStar()
	{
		
	}
	
	void UpdateDelItem()
	{
		
	}
	
	//모든 아이템 삭제
	void UpdateDelAllItem()
	{
		for(int i = 0; i < 5; i++)
		{
			if(starObj[i].active == true)
			{
				NGUITools.SetActive(starObj[i], false);
			}
		}
	}
}
