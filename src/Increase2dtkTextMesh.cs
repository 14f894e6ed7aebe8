/*
 * Animates a tk2dTextMesh counting up from zero to the value given to SetAccountResult. In state 1
 * it shows nAddValue scaled by elapsed time over mNumDurTime, formatted with AddComaString. State
 * 2 holds the final number for mEndPreTime, then state 3 stops updating.
 */
using UnityEngine;

public class Increase2dtkTextMesh : MonoBehaviour {

	public float mNumDurTime = 2f;
	public float mEndPreTime = 1f;
	
	private int		nAddValue = 0;
	private tk2dTextMesh mAddLab;
	
	private float	fDurTime = 0f;
	private bool	bStartRefresh = false;
	private int		nState = 0;
	
	// Use this for initialization
	void Start () {
		Init();
	}
	
	void Init()
	{
		if(mAddLab == null)
		{
			mAddLab = gameObject.GetComponent<tk2dTextMesh>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (bStartRefresh == true)
		{
			fDurTime += Time.deltaTime;
			
			if (nState == 1)
			{
				if (fDurTime >= mNumDurTime)
				{
					// Clamping makes the last frame of state 1 show exactly nAddValue.
					fDurTime = mNumDurTime;
					nState = 2;
				}
				
				// Example: with nAddValue 1000 and mNumDurTime 2, 0.5 s elapsed gives 1000 * 0.25
				// = 250.
				float nPer = fDurTime / mNumDurTime;
				int nResult = (int) (nAddValue * nPer);
				
				mAddLab.text = string.Format("{0}", Global.UtilFunction.AddComaString(nResult));
				mAddLab.Commit();
				
				if (nState != 1)
					fDurTime = 0f;
			}
			else if (nState == 2)
			{
				if (fDurTime >= mEndPreTime)
				{
					nState = 3;
					fDurTime = 0f;
					bStartRefresh = false;
				}
			}
		}
	}
	
	void StartAddAnimation()
	{
		fDurTime = 0f;
		bStartRefresh = true;
		nState = 1;
		
		if (mAddLab == null)
		{
			mAddLab = gameObject.GetComponent<tk2dTextMesh>();
		}
		
		mAddLab.text = string.Empty;
	}
	
	
	//서버에서 받아온 정산 보상 값으로 셋을 맞춘다.
	public void SetAccountResult(int nShowValue)
	{
		Init();
		
		if (nShowValue == 0)
		{
			mAddLab.text = "" + 0;
		}
		
		nAddValue = nShowValue;
		StartAddAnimation();
	}
}
