/*
 * Turns on one of three lanes (left, mid or right), chosen at random, and picks a new lane every
 * changeTime seconds while active. SetActive starts this and schedules DeActive after the given
 * time. Update adds up elapsed time and calls SlowStart again each time changeTime passes. Each
 * lane's first child is expected to hold a ParticleSystem, which plays when that lane turns on.
 */
using UnityEngine;
using System.Collections.Generic ;


public class SlowZone : MonoBehaviour {
	
	List<GameObject> listChild;
	List<ParticleSystem> listEffect;
	public float changeTime = 5.0f ;
	private float updateTime ;
	private int randIndex;
	private bool _active = false;
	public float SlowRate { get ; set; }
	
	PlayerBehavior playerBehavior;
	
	void Start () {
		
		listChild = new List<GameObject>();
		listChild.Add(this.transform.FindChild("left").gameObject);
		listChild.Add(this.transform.FindChild("mid").gameObject);
		listChild.Add(this.transform.FindChild("right").gameObject);
		
		listEffect = new List<ParticleSystem>();
		for(int i = 0; i < listChild.Count; i++)
		{
			if(listChild[i].transform.GetChildCount() > 0)
			{
				// A lane with no child adds no effect to the list.
				listEffect.Add(listChild[i].transform.GetChild(0).gameObject.GetComponent<ParticleSystem>() );
			}
		}
		
		GameObject playerObj = GameObject.FindWithTag("Player");
		if(playerObj)
		{
			playerBehavior = 	playerObj.GetComponent<PlayerBehavior>() ;
		}
		SetChildActive(false);
	}
	
	
	int GetRandom()
	{
		// The integer Range leaves out its upper bound, so the result is 0, 1 or 2, one for each
		// lane.
		return Random.Range(0,3);
	}
	
	
	
	
	void SlowStart()
	{
		if(playerBehavior)
		{
			playerBehavior.SetSlow(false) ;
		}
		
		SetChildActive(false);
		// Resets the lane timer; with changeTime 5 and SetActive(12), the lane switches at about 5
		// and 10 seconds, and DeActive fires at 12.
		updateTime = 0f ;
		randIndex = GetRandom() ;
		SetChildActive(randIndex, true);
	}
	
	void SlowEnd()	
	{
		SetChildActive(false);
		if(playerBehavior)
		{
			playerBehavior.SetSlow(false) ;
		}
	}
	
		
		
	void SetChildActive(int index, bool bActive)
	{
		// An index past the three lanes is ignored.
		if(index >= listChild.Count)return ;
			
		GameObject obj = listChild[index] ;
		
		if(null == obj) return ;
		
		obj.SetActiveRecursively(bActive) ;
		if(bActive)
		{
			ParticleSystem effect = listEffect[index];
			
			effect.Play() ;
		}
	}
	
	
	void SetChildActive(bool bActive){ 
		for(int i = 0; i < listChild.Count; i++)
		{
			GameObject obj = listChild[i] ;
			
			if(obj == null)continue ;
				
			obj.SetActiveRecursively(bActive) ;
		}
	}

	
	public void SetActive(float fEndTime) 
	{
		_active = true ;
		SlowStart();
		Invoke("DeActive", fEndTime);
	}
	
	public void DeActive()
	{
		_active  = false ;
		SlowEnd();
	}
	
	// Update is called once per frame
	void Update () {
		if(_active == false)	return ;
		
		updateTime += Time.deltaTime;
		if(updateTime > changeTime) 
		{
			//------------------
			//다시 상태 변경 
			//------------------
			SlowStart();
		}
	}	
}
