using System;
using System.Collections.Generic;

using LitJson;

	#region optimized shared class
	
   /// <summary>
   /// Gift box accept request. The fields marked QHashAttribute are the ones that go into the
   /// request hash.
   /// </summary>
   [System.Serializable]
    public class REQ_ACCEPT_MSG
    {
       [QHashAttribute]
        public string userid;       //string	유저 고유 값
	    [QHashAttribute]
        public string msgid;		//string	선물함 메시지 ID
	    [QHashAttribute]
        public bool accept;			//bool		수락: true, 거절: false
	    [QHashAttribute]
        public string accesstoken;	//string	인증 토큰 값

    }

    [System.Serializable]
    public class RES_ACCEPT_MSG
    {
        public string MsgID;				// MsgID		accept message ID
        public int GiftBoxID;		// integer	선물함 instance ID
        public int Star;				// integer 선물함 Star
        public int Core;				// integer 선물함 core 수량
        public int Crystal;			// integer	선물함 crystal 수량
        public int ItemScoreBonus;	// integer	선물함 score 수량
        public int ItemMagneticShield;	// integer	선물함 shield 수량
        public int ItemRiskControl;		// integer	선물함 risk control 수량
        public int ItemBossBomb;			// integer 선물함 boss bomb 수량
        public int ItemHyperBooster;	// integer 선물함 hyper b 수량
        public int ItemGigaBooster;		// integer 선물함 giga b 수량
        public int ItemSlowTime;			// integer 선물함 slow 수량
        public int ItemBomb;					// integer 선물함 bomb 수량

        /// <summary>
        /// Seconds until the next star; blank when the gift count is at its max.
        /// </summary>
        public int NextStarSec;				// Next star time ( blank is GiftMaxCount )

        public string GroupID;
        public string Message;
        public MainFlightInfo FlightData;
    }


    /// <summary>
    /// Login request. Fields marked QCrypt are encrypted, and devicename, osinfo, macaddr and
    /// playerKey are left out of the hash.
    /// </summary>
    [System.Serializable]
    public class REQ_AUTH
    {                	
        [QHashAttribute]
        public string userid;                           // string 유저 고유 값
        [QHashAttribute]
        [QCrypt]
        public string kakaotoken;            // string accesstoken
        [QHashAttribute]
        public string clientversion;                // string 서버에 보내면					
        [QHashAttribute]
        [QCrypt]
        public string friends;
        public string devicename;
        public string osinfo;
        [QCrypt]
        public string appid;

		public string macaddr;
		public string playerKey;
    }

    #region LD AUTH 인증
    /// <summary>
    /// Same fields as REQ_AUTH plus the ledou fields; only ledouUser is encrypted.
    /// </summary>
    public class REQ_AUTH_LD
    {
        [QHashAttribute]
        public string userid;                           // string 유저 고유 값
        [QHashAttribute]
        [QCrypt]
        public string kakaotoken;            // string accesstoken
        [QHashAttribute]
        public string clientversion;                // string 서버에 보내면					
        [QHashAttribute]
        [QCrypt]
        public string friends;
        public string devicename;
        public string osinfo;
        [QCrypt]
        public string appid;
        public string macaddr;
        public string playerKey;

        [QCrypt]
        public string ledouUser;            // 사용자 이름
        public string ledouOpenID;
        public string ledouGameID;
        public string ledouSessionID;
    }
    #endregion

    [System.Serializable]
    public class RES_AUTH
    {
        public string AccessToken;
        public string GameServer;
        /// <summary>
        /// When the server returns a version, the client must compare its data against it and retry
        /// the network xml load.
        /// </summary>
        public string Version;					// 버전:  서버에서 리턴하면 클라이언트가, 데이터 비교 네트웍 xml버전 retry 처리해야함.
        public string WMGuid;
        public string WMAuth;
        public List<NoticeInfo> Notice;

        /// <summary>
        /// Being a property, Coupon may be serialized differently from the plain fields by the JSON
        /// mapper.
        /// </summary>
        public bool Coupon
        {
            get;
            set;
        }
    }

    #region LD AUTH 인증
    [System.Serializable]
    public class RES_AUTH_LD
    {
        public string AccessToken;
        public string GameServer;
        public string Version;					// 버전:  서버에서 리턴하면 클라이언트가, 데이터 비교 네트웍 xml버전 retry 처리해야함.
        public string WMGuid;
        public string WMAuth;
        public List<NoticeInfo> Notice;

        public bool Coupon
        {
            get;
            set;
        }
    }
    #endregion

    [System.Serializable]
    public class NoticeInfo
    {
        public string ID;

        // Property.
        
        // 시작시간
        public DateTime StartTime
        {
            get;
            set;
        }

        // 종료시간
        public DateTime EndTime
        {
            get;
            set;
        }

        // 공지사항 유형.
        public NoticeType Type
        {
            get;
            set;
        }

        // 공지사항 출력 유형.
        public NoticeShowType Show
        {
            get;
            set;
        }

        // 공지사항 대상
        public NoticeTarget Target
        {
            get;
            set;
        }

        // 공지사항 메시지.
        public string Message
        {
            get;
            set;
        }
        
    }



    [System.Serializable]
    public class REQ_BUY_ITEM
    {
        [QHashAttribute]
        public string userid;           // string 유저 고유 값
        [QHashAttribute]
        public string store_item;       // string 상점 아이템명
        [QHashAttribute]
        public string accesstoken;      // string 인증 토큰 값

    }

    [System.Serializable]
    public class RES_BUY_CORE_ITEM
    {
        public int Crystal;         // int 남은 수정 수량
        public int Core;            // int 남은 코어 수량
        /// <summary>
        /// Purchases left for this store item after the buy.
        /// </summary>
        public int StoreItem;       // int 남은 구매구 수량
    }

    [System.Serializable]
    public class RES_BUY_STORE_ITEM
    {
        public int Crystal;         // int 남은 수정 수량
        public int Core;            // int 남은 코어 수량
        public int StoreItem;       // int 남은 구매구 수량
        /// <summary>
        /// Number of purchases used up.
        /// </summary>
        public int Count;           // int 소모된 구매구 횟수
    }

    [System.Serializable]
    public class RES_BUY_STAR_ITEM
    {
        public int Crystal;         // int 남은 수정 수량
        public int Star;            // int 남은 star 수량
        public int StoreItem;       // int 남은 구매구 수량
    }
	
	[System.Serializable]
    public class RES_BUY_PERIOD_ITEM
    {
        public int Crystal;         // int 남은 수정 수량
        public int Core;            // int 남은 코어 수량
        public int StoreItem;       // int 남은 구매구 수량
        /// <summary>
        /// Expiry time of the bought item.
        /// </summary>
        public int ExpireTime;      // 아이템 만료 시간
    }
	
	[System.Serializable]
    public class REQ_BUYPACKAGEITEM_V31
    {
        [QHashAttribute]
        public string userid;           // string 유저 고유 값
        [QHashAttribute]
        public string conditionID;       // string conditionID
        [QHashAttribute]
        public int packageid;       // int 상품ID
        [QHashAttribute]
        public string scene_type;      // string 요청처
        [QHashAttribute]
        public string accesstoken;      // string 인증 토큰 값

    }
	
    [System.Serializable]
    public class RES_BUYPACKAGEITEM
    {
        public int Core;            
        public int Crystal;
        public List<ConditionData> ConditionList; // 조건 아이템 리스트 정보
        public List<BuyPackageItemData> PackageList;

    }

    [System.Serializable]
    public class BuyPackageItemData
    {
        public string PlanType;
        public int PlanTypeNumber;
        public int Count;
    }
	
	
	/// <summary>
	/// These add no fields; they exist as separate types for the forced change of the main ship.
	/// </summary>
	[System.Serializable]
	public class REQ_CHANGE_MAIN_FORCE : REQ_CHANGE_MAIN
	{
		
	}
	
	[System.Serializable]
	public class RES_CHANGE_MAIN_FORCE : RES_CHANGE_MAIN
	{
		
	}
		
		#endregion
