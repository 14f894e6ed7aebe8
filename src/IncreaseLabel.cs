/*
 * Counts a UILabel up from zero to a given value over mNumDurTime seconds, then holds for
 * mEndPreTime seconds before stopping. SetAccountResult stores the target and starts the run, and
 * Update steps through state 1 (counting) and state 2 (holding).
 */
using UnityEngine;

public class IncreaseLabel : MonoBehaviour {
	public	float		mNumDurTime = 2.0f;
	public	float		mEndPreTime = 1.0f;
	
	private	int			nAddValue;
	private UILabel		mAddLab;
	
	private float		fDurTime;
	
	private	bool		bStartRefresh;

	private	int			nState;
	
	void Start() {
		Init();
	}

	void Init() {
		if( mAddLab == null ) {
			mAddLab	=	gameObject.GetComponent<UILabel>();
		}
	}

	void Update() {
		if( bStartRefresh ) {
			fDurTime	+=	Time.deltaTime;
			
			if( nState == 1 ) {
				if( fDurTime >= mNumDurTime ) {
					fDurTime	=	mNumDurTime;
					nState = 2;
				}
				
				// The shown value is the target times elapsed over duration, truncated: with a
				// target of 500 and 2 s, 0.5 s in shows 125, and the last frame clamps to 500.
				float	k = fDurTime / mNumDurTime;
				int ntmp = (int)(nAddValue * k);
				mAddLab.text = ntmp.ToString();
				
				if( nState != 1 ) {
					fDurTime = 0.0f;
				}
			}
			else if( nState == 2 ) {
				if( fDurTime >= mEndPreTime ) {
					nState = 3;
					fDurTime = 0.0f;
					bStartRefresh = false;
				}
			}
		}
	}

	void StartAddAnimation() {
		fDurTime = 0.0f;
		bStartRefresh = true;
		nState = 1;

		if( mAddLab == null ) {
			mAddLab	=	gameObject.GetComponent<UILabel>();
		}
		mAddLab.text = string.Empty;
	}
	
	public void	SetAccountResult( int nShowValue ) {
		Init();
		
		if( nShowValue == 0 ) {
			mAddLab.text = string.Empty + 0;
		}
		nAddValue = nShowValue;
		
		StartAddAnimation();
	}
}
