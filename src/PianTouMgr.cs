/*
 * Runs a three-step intro sequence of pictures and typed text. PlayAnim shows the background, step
 * sprite, skip button and arrow, fades the sprite in, and turns the typewriter on 0.1 s later.
 * Each call to TextTypeFinished advances CurStep and uses Invoke to schedule two things: a sprite
 * fade-out after Pic_WaitingTime, and the next step's picture and text after StopSpeakTime. The
 * third call schedules the end instead. Btn_Jump is reached by skipping or by the end step; it
 * cancels pending Invokes, hides everything and sends OnDemonstrationTut to the lobby menu object.
 */
using UnityEngine;

public class PianTouMgr : MonoBehaviour {
	
	public TypewriterEffect CS_TypewriterEffect;
	public UISprite Spr_Step; 
	public GameObject bg;
	public GameObject OB_Btn_Jump;
	public GameObject arrow;

	public bool test;
	private bool test1 = true;
	
	/// <summary>
	/// Number of finished typing passes: 1 and 2 schedule the next step, 3 schedules the end, and
	/// ReSet returns it to 0.
	/// </summary>
	private int CurStep;
	
	public int SpeakSpeed = 4;
	public float StopSpeakTime = 5f;
	public float EaseInOrOutTime = 0.7f;
	public float Pic_WaitingTime = 2f;
	
	public UIAtlas[] Atl_Step;
	public string[] Str_UiSpriteName;
	
	public string TypeNum00;
	public string TypeNum01;
	public string TypeNum02;
	
	/// <summary>
	/// Alpha tween on Spr_Step. Pic_EaseOut and ChangeSprShow (for ids 1 and 2) destroy it and add
	/// a new one, so this field must be reassigned after each Destroy.
	/// </summary>
	private TweenAlpha CS_TweenAlpha;
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	
	
	void Awake()
	{
		Init();
	}
	
	private void Init()
	{
		CS_TypewriterEffect.charsPerSecond = SpeakSpeed;
		
		if(Spr_Step != null)
		{
			CS_TweenAlpha =Spr_Step.GetComponent<TweenAlpha>();
		}
	}
	
	public void PlayAnim()
	{
		bg.SetActive(true);
		Spr_Step.gameObject.SetActive(true);
		OB_Btn_Jump.gameObject.SetActive(true);
		arrow.SetActive(true);
		Invoke("ActiveCS_TypewriterEffect", 0.1f);
		// Plays whatever tween is cached, which after ReSet runs from alpha 0 to 1.
		CS_TweenAlpha.Play(true);
	}
	
	private void ActiveCS_TypewriterEffect()
	{
		CS_TypewriterEffect.gameObject.SetActive(true);
	}
	
	private void Btn_Jump()
	{
		ReSet();
		
		GameObject go = Global.UtilFunction.GetChild_AtLobby("CommonTopMenuPrefab");
		if(go)
			go.SendMessage("OnDemonstrationTut");
	}
	
	public void TextTypeFinished()
	{
		CurStep ++;
		
		if(CurStep == 1)
		{
			// With the defaults, the fade-out starts at 2 s and lasts 0.7 s, so the sprite is
			// hidden by 2.7 s, before the next picture fades in at 5 s.
			Invoke("Step1",StopSpeakTime);
			Invoke("Pic_EaseOut",Pic_WaitingTime);
		}
		else if(CurStep == 2)
		{
			Invoke("Step2",StopSpeakTime);
			Invoke("Pic_EaseOut",Pic_WaitingTime);
		}
		else if(CurStep == 3)
		{
			Invoke("EndStep",StopSpeakTime);
			Invoke("Pic_EaseOut",Pic_WaitingTime);
		}
	}
	
	private void Pic_EaseOut()
	{
		Destroy(CS_TweenAlpha);
		
		CS_TweenAlpha = Spr_Step.gameObject.AddComponent<TweenAlpha>();
		CS_TweenAlpha.method = UITweener.Method.EaseOut;
		CS_TweenAlpha.to = 0;
		CS_TweenAlpha.from = 1;
		CS_TweenAlpha.duration = EaseInOrOutTime;
		CS_TweenAlpha.Play(true);
	}
	
	private void Step0()
	{
		// Acts only while no typing pass has finished yet.
		if(CurStep != 0)
		{
			return;
		}
		
		ChangeSprShow(0);
		
		CS_TypewriterEffect.SetText(TypeNum00);
	}
	
	private void Step1()
	{
		ChangeSprShow(1);
		
		CS_TypewriterEffect.SetText(TypeNum01);
	}
	
	private void Step2()
	{
		ChangeSprShow(2);
		
		CS_TypewriterEffect.SetText(TypeNum02);
	}
	
	private void EndStep()
	{
		Btn_Jump();
	}
	
	private void ChangeSprShow(int _Id)
	{
		// Atl_Step and Str_UiSpriteName must each hold an entry at _Id, for ids 0 to 2.
		Spr_Step.atlas = Atl_Step[_Id];
		
		if(_Id == 0)
		{
			Spr_Step.spriteName = Str_UiSpriteName[0];
		}
		else if(_Id == 1)
		{
			Destroy(CS_TweenAlpha);
			CS_TweenAlpha = Spr_Step.gameObject.AddComponent<TweenAlpha>();
			CS_TweenAlpha.method = UITweener.Method.EaseIn;
			CS_TweenAlpha.to = 1;
			CS_TweenAlpha.from = 0;
			CS_TweenAlpha.duration = EaseInOrOutTime;
			CS_TweenAlpha.Play(true);
			
			Spr_Step.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			Spr_Step.spriteName = Str_UiSpriteName[1];
			Spr_Step.MakePixelPerfect();
		}
		else if(_Id == 2)
		{
			Destroy(CS_TweenAlpha);
			CS_TweenAlpha = Spr_Step.gameObject.AddComponent<TweenAlpha>();
			CS_TweenAlpha.method = UITweener.Method.EaseIn;
			CS_TweenAlpha.to = 1;
			CS_TweenAlpha.from = 0;
			CS_TweenAlpha.duration = EaseInOrOutTime;
			CS_TweenAlpha.Play(true);
			
			Spr_Step.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
			Spr_Step.spriteName = Str_UiSpriteName[2];
			Spr_Step.MakePixelPerfect();
		}
	}
	
	private void ReSet()
	{
		// Cancels every pending Step, Pic_EaseOut and EndStep call, so a skip in the middle of the
		// sequence doesn't fire a later step.
		CancelInvoke();
		CurStep = 0;
		test = false;
		test1 = true;
		// Alpha 0 plus a 0-to-1 tween leave the sprite ready for the fade-in that the next
		// PlayAnim plays.
		Spr_Step.alpha = 0;
		CS_TweenAlpha.to = 1;
		CS_TweenAlpha.from = 0;
		bg.SetActive(false);
		Spr_Step.gameObject.SetActive(false);
		CS_TypewriterEffect.gameObject.SetActive(false);
		OB_Btn_Jump.gameObject.SetActive(false);
		arrow.gameObject.SetActive(false);
	}
}
