/*
 * Starts hidden. After a StartAnimation message it jumps out by addMovePos and eases back to its
 * rest position over returnTime seconds, then hides itself once offTime seconds have passed.
 */
using UnityEngine;

public class UICombackBehavior : MonoBehaviour {
	public Vector3 addMovePos;
	public float	returnTime;

	public float	offTime;	//Tip도 이 시간동안만 보임
	
	
	bool setStart = false;
	private Vector3 _startPos;
	Vector3 startPos {
		
		get{return _startPos;}
		// Only the first assignment is kept, so the rest position is recorded once and later
		// offsets never move it.
		set{ 
			if (setStart == false){
				_startPos = value;
				setStart = true;
			}
		}
	}

	float updateTime;
	float updateOffTime;
	

	bool bOn = false;
	
	void Awake()
	{
		NGUITools.SetActive(gameObject, false);
	}
	void StartAnimation()
	{
		updateTime = returnTime;
		updateOffTime = offTime;
		bOn = true;
	}

	// Update is called once per frame
	void Update () {
		
		// Does nothing while the game is paused by a zero time scale.
		if(Time.timeScale <= 0f)
			return;
		
		// True right after StartAnimation, before any time has been subtracted: the first time
		// this holds it records the rest position, and each time it places the object at the full
		// offset.
		if(returnTime == updateTime){
			startPos = transform.localPosition;
			transform.localPosition = startPos + addMovePos;			
		}
		
		
		if(false == setStart || false == bOn)return;
		

		updateTime -= Time.deltaTime;
		if(updateTime < 0) { 
			updateTime = 0; 
			transform.localPosition = startPos;
		}
		else { 
			// This equals startPos plus addMovePos times updateTime/returnTime; with returnTime
			// 0.5 and 0.25 seconds left, the object is halfway back.
			transform.localPosition = startPos + addMovePos - (addMovePos * (1.0f - (updateTime / returnTime)));
		}
		
		updateOffTime -= Time.deltaTime;
		if(updateOffTime < 0) {
			NGUITools.SetActive(gameObject, false);
			bOn = false;
		}
	}

}
