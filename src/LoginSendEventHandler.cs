// 로그인 핸들러
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginSendEventHandler : MonoBehaviour {
	public GameObject systemMassagePanel						= null;
	/// <summary>
	/// SystemInfoInit expects a child with a UILabel under this object for each name it looks up.
	/// </summary>
	public GameObject SysInfo									= null;
    /// <summary>
    /// The child named "UILabel" is filled in Start with the user ID stored in LocalUserID.
    /// </summary>
    public GameObject InputObj                                  = null;
	public UILabel infoMsg;
	/// <summary>
	/// Advanced by Time.fixedDeltaTime on each Update call while loading.
	/// </summary>
	public float m_fTime                                        = 0.0f;
	public bool m_bIsLoading                                    = false;
	public bool m_bCanLoad                                      = false;
	/// <summary>
	/// Blocks repeat logins: OnClick sets it, and only OnUpdateSnsBind with a type other than "1"
	/// clears it.
	/// </summary>
	public bool m_bClicked                                      = false;
	public UIButton m_UILoginButton								= null;
	public AlphaTween BtnTweener								= null;
	public GameObject m_spriteLoop								= null;
	public GameObject m_SpriteLoading							= null;
	public UnityEngine.AudioClip audioclip						= null;
	/// <summary>
	/// Holds the async scene load so LoadScene can yield on it.
	/// </summary>
	AsyncOperation async                                        = null;	// 비동기 로드용 변수
	
	/// <summary>
	/// Degrees per second, so the spinner makes one full turn per second.
	/// </summary>
	float m_rotateSpeed											= 360f;
		
	/// <summary>
	/// Resets login state and shows the idle button tween with both loading sprites hidden;
	/// LoadScene switches these the other way.
	/// </summary>
	void Awake()
	{
		m_bClicked		= false;
		m_bIsLoading	= false;
		m_bCanLoad		= false;
		m_fTime			= 0.0f;
		
		BtnTweener.SetPlay( true );
		
		m_spriteLoop.SetActive( false );
		m_SpriteLoading.SetActive( false );
	}
	void Start()
    {
        if (null == InputObj)
            return;

        Transform trLable = InputObj.transform.FindChild("UILabel");
        if( trLable != null )
        {
            UILabel Lable = trLable.GetComponent<UILabel>();
            if ( Lable != null )
            {
                System.String strUserID = LocalUserID.Get.m_szUserID;
                Lable.text = strUserID;
            }
        }

	}
	
	/// <summary>
	/// "1" continues to login, and any other value clears m_bClicked so the button can be pressed
	/// again.
	/// </summary>
	void OnUpdateSnsBind(string Type)
	{
	    if (Type.Equals("1"))
	    {
	    	LoginPC();
	    }
	    else
	    {
	    	m_bClicked = false;
	    }
	}
	
	/// <summary>
	/// Sets m_bClicked and m_bCanLoad only when no click is recorded yet; it doesn't start loading
	/// itself.
	/// </summary>
	public void LoginPC_AfterPrironor(string prironorUser, string prironorOpenID, string prironorGameID, string prironorSessionID) 
	{
	    if (!m_bClicked)
	    {
	        m_bClicked = true;
	        m_bCanLoad = true;
	    }
	}
    #region login innitialize
    /// <summary>
    /// Sends the auth request and starts the lobby load at once, without waiting for a reply.
    /// </summary>
    public void OnInitAndLoadingLobby()
    {

        REQ_AUTH_LD req = new REQ_AUTH_LD();
        // The chained assignment stores the same ID in Global.PlayerInfo and in the request.
        req.userid = Global.PlayerInfo.UserID = "test";
        req.devicename = SystemInfo.deviceModel;
        req.osinfo = SystemInfo.operatingSystem;
        req.macaddr = string.Empty;
        req.playerKey = string.Empty;
        QUseNetworkHelper.Get.SendAuth_LD( req );
		StartCoroutine( LoadScene("RenewalLobbyScene") );
	}
	public void LoadLobby()
	{
		StartCoroutine( LoadScene("RenewalLobbyScene") );
	}
    #endregion

    

    /// <summary>
    /// Marks loading as allowed and then runs the auth-and-lobby sequence.
    /// </summary>
    public void LoginPC()
    {
        Debug.Log(" login click!" + Time.time);
		
		m_bCanLoad = true;

		OnInitAndLoadingLobby();
    }
	
	/// <summary>
	/// Does nothing while a click is pending, and plays the click sound only when music is enabled.
	/// </summary>
	void OnClick()
	{
        if (m_bClicked)
            return;
		
		if ( SkyNet.IsMusicEnable() )
			NGUITools.PlaySound(audioclip, 1f, 1f);
		
	    m_bClicked = true;
        Debug.Log(" 22 login click!" + Time.time);
		
		if ( SkyNet.IsConnectingToInternet() )
		{
			LoginPC();
		}
		else
		{
			LoginPC();
		}
	}
	
	/// <summary>
	/// Switches the UI to loading state, starts the async scene load, and after it finishes hides
	/// the "LOGIN_PROCESS" wait display.
	/// </summary>
	IEnumerator LoadScene( string scenename )
	{
		m_bIsLoading	= true;
		
		BtnTweener.SetPlay( false );
		
		m_spriteLoop.SetActive( true );
		m_SpriteLoading.SetActive( true );
		
		async = Application.LoadLevelAsync(scenename);
		yield return async;
		Debug.Log("Loading complete");
		WaitNetworkMgr.Get.Hide("LOGIN_PROCESS");
	}
	
	/// <summary>
	/// Spins the loop sprite while loading; at 60 fps each frame turns it 6 degrees.
	/// </summary>
	void Update()
	{
		if ( m_bIsLoading )
		{
			m_spriteLoop.transform.Rotate(0,0,-m_rotateSpeed*Time.deltaTime);
			m_fTime += Time.fixedDeltaTime;
			return;
		}
	}

	/// <summary>
	/// Writes each SystemInfo property into a label named after it under SysInfo, as "name :
	/// value"; every named child must exist and hold a UILabel.
	/// </summary>
	void SystemInfoInit()
	{	
		UnityEngine.Transform operatingSystem = SysInfo.transform.FindChild ("operatingSystem");
		operatingSystem.gameObject.GetComponent<UILabel> ().text = "operatingSystem : " + SystemInfo.operatingSystem;

		UnityEngine.Transform processorType = SysInfo.transform.FindChild ("processorType");
		processorType.gameObject.GetComponent<UILabel> ().text = "processorType : " + SystemInfo.processorType;

		UnityEngine.Transform processorCount = SysInfo.transform.FindChild ("processorCount");
		processorCount.gameObject.GetComponent<UILabel> ().text = "processorCount : " + SystemInfo.processorCount.ToString ();

		UnityEngine.Transform systemMemorySize = SysInfo.transform.FindChild ("systemMemorySize");
		systemMemorySize.gameObject.GetComponent<UILabel> ().text = "systemMemorySize : " + SystemInfo.systemMemorySize.ToString ();

		UnityEngine.Transform graphicsMemorySize = SysInfo.transform.FindChild ("graphicsMemorySize");
		graphicsMemorySize.gameObject.GetComponent<UILabel> ().text = "graphicsMemorySize : " + SystemInfo.graphicsMemorySize.ToString ();

		UnityEngine.Transform graphicsDeviceName = SysInfo.transform.FindChild ("graphicsDeviceName");
		graphicsDeviceName.gameObject.GetComponent<UILabel> ().text = "graphicsDeviceName : " + SystemInfo.graphicsDeviceName;

		UnityEngine.Transform graphicsDeviceVendor = SysInfo.transform.FindChild ("graphicsDeviceVendor");
		graphicsDeviceVendor.gameObject.GetComponent<UILabel> ().text = "graphicsDeviceVendor : " + SystemInfo.graphicsDeviceVendor;

		UnityEngine.Transform graphicsDeviceID = SysInfo.transform.FindChild ("graphicsDeviceID");
		graphicsDeviceID.gameObject.GetComponent<UILabel> ().text = "graphicsDeviceID : " + SystemInfo.graphicsDeviceID.ToString ();
	
		UnityEngine.Transform graphicsDeviceVendorID = SysInfo.transform.FindChild ("graphicsDeviceVendorID");
		graphicsDeviceVendorID.gameObject.GetComponent<UILabel> ().text = "graphicsDeviceVendorID : " + SystemInfo.graphicsDeviceVendorID.ToString ();

		UnityEngine.Transform graphicsDeviceVersion = SysInfo.transform.FindChild ("graphicsDeviceVersion");
		graphicsDeviceVersion.gameObject.GetComponent<UILabel> ().text = "graphicsDeviceVersion : " + SystemInfo.graphicsDeviceVersion;

		UnityEngine.Transform graphicsShaderLevel = SysInfo.transform.FindChild ("graphicsShaderLevel");
		graphicsShaderLevel.gameObject.GetComponent<UILabel> ().text = "graphicsShaderLevel : " + SystemInfo.graphicsShaderLevel.ToString ();

		UnityEngine.Transform graphicsPixelFillrate = SysInfo.transform.FindChild ("graphicsPixelFillrate");
		graphicsPixelFillrate.gameObject.GetComponent<UILabel> ().text = "graphicsPixelFillrate : " + SystemInfo.graphicsPixelFillrate.ToString ();

		UnityEngine.Transform supportsShadows = SysInfo.transform.FindChild ("supportsShadows");
		supportsShadows.gameObject.GetComponent<UILabel> ().text = "supportsShadows : " + SystemInfo.supportsShadows.ToString ();

		UnityEngine.Transform supportsRenderTextures = SysInfo.transform.FindChild ("supportsRenderTextures");
		supportsRenderTextures.gameObject.GetComponent<UILabel> ().text = "supportsRenderTextures : " + SystemInfo.supportsRenderTextures.ToString ();

		UnityEngine.Transform supportsImageEffects = SysInfo.transform.FindChild ("supportsImageEffects");
		supportsImageEffects.gameObject.GetComponent<UILabel> ().text = "supportsImageEffects : " + SystemInfo.supportsImageEffects.ToString ();
		
		UnityEngine.Transform supportedRenderTargetCount = SysInfo.transform.FindChild ("supportedRenderTargetCount");
		supportedRenderTargetCount.gameObject.GetComponent<UILabel> ().text = "supportedRenderTargetCount : " + SystemInfo.supportedRenderTargetCount.ToString ();
		
		UnityEngine.Transform deviceUniqueIdentifier = SysInfo.transform.FindChild ("deviceUniqueIdentifier");
		deviceUniqueIdentifier.gameObject.GetComponent<UILabel> ().text = "deviceUniqueIdentifier : " + SystemInfo.deviceUniqueIdentifier;

		UnityEngine.Transform deviceName = SysInfo.transform.FindChild ("deviceName");
		deviceName.gameObject.GetComponent<UILabel> ().text = "deviceName : " + SystemInfo.deviceName;

		UnityEngine.Transform deviceModel = SysInfo.transform.FindChild ("deviceModel");
		deviceModel.gameObject.GetComponent<UILabel> ().text = "deviceModel : " + SystemInfo.deviceModel;

		UnityEngine.Transform supportsAccelerometer = SysInfo.transform.FindChild ("supportsAccelerometer");
		supportsAccelerometer.gameObject.GetComponent<UILabel> ().text = "supportsAccelerometer : " + SystemInfo.supportsAccelerometer.ToString ();

		UnityEngine.Transform supportsGyroscope = SysInfo.transform.FindChild ("supportsGyroscope");
		supportsGyroscope.gameObject.GetComponent<UILabel> ().text = "supportsGyroscope : " + SystemInfo.supportsGyroscope.ToString ();

		UnityEngine.Transform supportsLocationService = SysInfo.transform.FindChild ("supportsLocationService");
		supportsLocationService.gameObject.GetComponent<UILabel> ().text = "supportsLocationService : " + SystemInfo.supportsLocationService.ToString ();

		UnityEngine.Transform supportsVibration = SysInfo.transform.FindChild ("supportsVibration");
		supportsVibration.gameObject.GetComponent<UILabel> ().text = "supportsVibration : " + SystemInfo.supportsVibration.ToString ();

		UnityEngine.Transform deviceType = SysInfo.transform.FindChild ("deviceType");
		deviceType.gameObject.GetComponent<UILabel> ().text = "deviceType : " + SystemInfo.deviceType.ToString ();
	}
}
