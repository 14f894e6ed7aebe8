/*
 * Static hub for game-wide state: tuning constants, event hooks, manager accessors, per-type
 * string-keyed variable tables, game-server URL building, and per-stage star counts kept in
 * PlayerInfo. Most accessors forward to Singleton<T>.Instance, so the first read creates that
 * manager; the rest use a manager's own Get.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class Global
{
	public static bool GoNextStageClearTime = false;

	public static int BossSpawnEditMode_StageLevel = 1;

	public const int MAX_STORY_STAGE = 31;

	public static System.Action OnLobbyTutorialEvent;

	public static System.Action OnPlaneTutorialEvent;

	public static System.Action<int> OnPackageItemBuy;
	
	public static System.Action OnMissionLobbyButtonIco;

	public static bool m_StageAwardUpdated = false;

    public static readonly float Gravity = -0.98F;
    public static readonly float Friction = 0.8f;
    public static readonly int maxPartyCount = 3;

    public static float FlowSpeed = 20.0f;

    public static Color ColorInPartsRGradeTitle = new Color(1.0f, 0.27450982f, 0.27450982f);

    /// <summary>
    /// Maps each element type to its own Dictionary&lt;string, T&gt;. Only Variables&lt;T&gt;
    /// writes to it, which keeps the cast below valid.
    /// </summary>
    static Dictionary<Type, System.Collections.IDictionary> vars = new Dictionary<Type, System.Collections.IDictionary>();


    #region variables

    /// <summary>
    /// Returns the same table on every call for a given T, e.g. Variables&lt;int&gt;() and
    /// Variables&lt;float&gt;() are separate tables. Stored values last as long as this static
    /// field does.
    /// </summary>
    public static Dictionary<string, T> Variables<T>()
	{
		Type type = typeof(T);
		if (!vars.ContainsKey(type))
		{
			vars[type] = new Dictionary<string, T>();
		}

		return (Dictionary<string, T>)vars[type];
	}

    #endregion

    #region instance

    public static WorldBound WorldBound
    {
        get
        {
            // Re-points the bound's camera whenever the main camera has changed, so the returned
            // bounds follow a new scene camera.
            if (Camera.mainCamera != Singleton<WorldBound>.Instance.TargetCamera)
            {
                Singleton<WorldBound>.Instance.TargetCamera = Camera.mainCamera;
            }

            return Singleton<WorldBound>.Instance;
        }
    }

    public static ObjectPool ObjectPool
    {
        get { return Singleton<ObjectPool>.Instance; }
    }

    public static PlayerInfo PlayerInfo
    {
         get { return Singleton<PlayerInfo>.Instance; }
    }

	public static ActivityManager ActivityManager
	{
		get { return Singleton<ActivityManager>.Instance; }
	}

    public static GroupInfo GroupInfo
    {
        get { return Singleton<GroupInfo>.Instance; }
    }

    public static ClientInfo ClientInfo
    {
        get { return Singleton<ClientInfo>.Instance; }
    }

    public static AccountInfo AccountInfo
    {
        get { return Singleton<AccountInfo>.Instance; }
    }

	public static float FlyDistance
	{
		get;
		set;
	}

    public static QPrefabMgr PrefabMgr
    {
        get { return Singleton<QPrefabMgr>.Instance; }
    }

    public static QGameDataMgr GameDataMgr 
    {
        get { return QGameDataMgr.Get; }
    }

    public static ShopBuyMsg ShopBuyMsg
    {
        get { return Singleton<ShopBuyMsg>.Instance; }
    }

    public static SpawnEnemyMgr SpawnMgr
    {
        get {  return SpawnEnemyMgr.Get; }
    }

    public static UtilFunc UtilFunction
    {
        get { return Singleton<UtilFunc>.Instance;  }
    }

	public static FavorDataMng FavorDataMng 
	{
		get { return Singleton<FavorDataMng>.Instance; }
	}

    public static TopMenuEvent.TopMenuPanelType LobbyPanelType
    {
        get;
        set;
    }

    public static QClientRuningTime ClientRuningTime
    {
        get { return QClientRuningTime.Get; }
    }


    #endregion


    #region 게임상 보여질 URL링크

    public static string CouponBrowserURL // 쿠폰페이지 이동용 URL
    {
        get
        {
            Encoding enc = Encoding.Default;
            byte[] bytes = enc.GetBytes(Global.PlayerInfo.UserID);
            string strEncodeUserID = Convert.ToBase64String(bytes);
            string sURL = String.Empty;

            return sURL;
        }
    }


    //모바일 버전 게임 실행시 서버 연동체크
    public static string ServiceCheckURL
    {
        get
        {
            string sURL = String.Empty;

            return sURL;
        }
    }


    /// <summary>
    /// Scheme, host and port of the game server. The environment variable GAME_SERVER_URL (e.g.
    /// http://127.0.0.1:7777) replaces the built-in address.
    /// </summary>
    public static string GameServerBase
    {
        get
        {
            string sURL = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            // An unset or empty variable falls back to the built-in address. A set value loses any
            // trailing slashes, so the paths appended below begin with a single slash.
            return String.IsNullOrEmpty(sURL) ? "http://203.0.113.178:7777" : sURL.TrimEnd('/');
        }
    }

    // PC 버전 로그인 페이지 이동시에 사용 하는 URL
    public static string AuthURL_PC
    {
        get
        {
            string sURL = String.Empty;
            // The PC and mobile variants build identical paths on the same base.
            sURL = GameServerBase + "/raiders/auth.aspx";

            return sURL;
        }
    }

    public static string GameURL_PC
    {
        get
        {
            string sURL = String.Empty;
            sURL = GameServerBase + "/raiders/game.aspx";

            return sURL;
        }
    }

    /// <summary>
    /// 모바일 버전 로그인 페이지 이동시에 사용 하는 URL
    /// </summary>
    public static string AuthURL_Mobile
    {
        get
        {
            string sURL = String.Empty;
            sURL = GameServerBase + "/raiders/auth.aspx";

            return sURL;
        }
    }

    public static string GameURL_Mobile
    {
        get
        {
            string sURL = String.Empty;
            sURL = GameServerBase + "/raiders/game.aspx";

            return sURL;
        }
    }

    #endregion

    #region 스페셜 스테이지 스코어 보드 함수

    public static bool SaveCurrentInfo(int nCurrentStage , int nStar)       // 스페셜 스테이지에서 획득한 별의 갯수를 저장하는 함수
    {
        // Stage numbers are 1-based, so stage 1 writes index 0; a stage of 0, or one past the
        // collection's end, throws.
        int nStage = nCurrentStage - 1;
        Global.PlayerInfo.m_StoryStage_AwardStarNum[nStage].StoryAwardStarNum_stage = nStar;
        
        // Raises m_StageAwardUpdated; the return value is true in every case.
        m_StageAwardUpdated = true;
    
        return true;
    }

    public static int GetSpecialStage(int nCurrentStage)
    {
        int nStage      = nCurrentStage-1;
        // Reads back the slot SaveCurrentInfo writes, using the same 1-based stage index.
        int nStarNum    = Global.PlayerInfo.m_StoryStage_AwardStarNum[nStage].StoryAwardStarNum_stage;  
        return nStarNum;
    }



    #endregion



    public static string ServerType
	{
		get
		{
			string sURL = String.Empty;
            // The value is fixed and nothing configures it.
            sURL = "INTERNAL_SERVER";           //(리뷰 클라이언트 접속 서버 X)

            return sURL;
        }
    }

}
