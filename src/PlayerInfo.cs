/*
 * Holds one player's profile, currencies, ships, consumable items, tutorial flags and per-mode
 * best runs, and rebuilds that state from two sources. SyncLocalData copies the saved local record
 * into the fields. OnInit then overwrites the account-level fields from the server's init response
 * and rebuilds the inventory and best-run table, and GameFinishUpdate applies each finished run.
 * Many setters go through SafeInt backing fields, and the LocalData and DESConvert objects are
 * static, so every instance shares them. UpdateLocalInfo writes the shared LocalData back after
 * changes, for example after a package popup is shown or favor slots are cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LitJson;

public class PlayerInfo
{
	public void InitBom()
	{
		// Store entry 151 is looked up only for its ItemGroup, whose store item count is set to 0;
		// nothing happens to that group if the entry is missing.
		QDataStore dataStore = QGameDataMgr.Get.FindStoreData(151);
		if (dataStore != null)
		{
			Inventory.SetStoreItem((STOREITEM_VALUETYPE)dataStore.ItemGroup, 0);
		}
		// The BombOn storage item is then looked up by ID and its quantity zeroed, but only if the
		// player's inventory holds it.
		QDataStoreItem bombItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
		ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem(bombItem.ItemID);
		if (item != null)
			item.Quantity = 0;
	}

	/// <summary>
	/// Same steps as InitBom, but for store entry 171 and the SlowTime storage item.
	/// </summary>
	public void InitAirBom()
	{
		QDataStore dataStore = QGameDataMgr.Get.FindStoreData(171);
		if (dataStore != null)
		{
			Inventory.SetStoreItem((STOREITEM_VALUETYPE)dataStore.ItemGroup, 0);
		}
		QDataStoreItem bombItem = QGameDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);
		ItemInfo item = Global.PlayerInfo.Inventory.FindStoreItem(bombItem.ItemID);
		if (item != null)
			item.Quantity = 0;
	}

	public const string saveprofix = "LocalGameData_0129";
	public const string saveDESConvert = "DESConvert_01";
	/// <summary>
	/// Copied from the loaded DESConvert record in SyncLocalData; it picks where the shoot,
	/// guide-step and VIP values are read from.
	/// </summary>
	public bool IsCompDESConvert = false;
	/// <summary>
	/// Static, so one DESConvert record is shared by every PlayerInfo; SyncLocalData must run
	/// before GetDesConvertInfo or SaveDESConvertInfo return a non-null record.
	/// </summary>
	public static DESConvert m_DESConvert = null;
#region Network
	/// <summary>
	/// Saves the shared LocalData object; each change to a copied field must be written back into
	/// LocalData before this is called, or the save repeats the old values.
	/// </summary>
	public void UpdateLocalInfo()
	{
		GetLocalData().Save();
	}

	/// <summary>
	/// Copies the saved local record into this object's fields, then applies the tutorial and
	/// sub-ship rules at the end, so the order of the blocks below matters.
	/// </summary>
	public void SyncLocalData()
	{
		//데스 데이터 로컬데이터보다 위에있어야함
		m_DESConvert = DESConvert.LoadDESConvertInfo();
		// LoadDESConvertInfo must return a record here; a null would throw before the local data
		// is loaded.
		IsCompDESConvert = m_DESConvert.IsCompDESConvert;
		//Warning ! : DESConvert가 LocalData보다 위에있어야함
		m_LocalDataSync = LocalData.LoadGameData();

		//로컬 데이터에 저장된 값을 여기에 갱신한다.
		for (int i = 0; i < 31; ++i)
		{
			// Copies the saved stars for 31 story stages; both m_StoryStage_AwardStarNum (made in
			// Reset) and the saved stage array need at least 31 entries.
			m_StoryStage_AwardStarNum[i].StoryAwardStarNum_stage = GetLocalData().m_StoryStageInfo[i].nStageAwardStar;
		}

		isComNewUEConvert = GetLocalData().isComNewUEConvert;
		LocalPlayerInfo l_LocalPlayerInfo = GetLocalData().GetLocalPlayerInfo();
		this.Core = l_LocalPlayerInfo.Core;
		this.Crystal = l_LocalPlayerInfo.Crystal;
		this.MainShipIdx = l_LocalPlayerInfo.mainShipIdx;
		this.SubShipIdx = l_LocalPlayerInfo.subShipIdx;

		LocalGameInfo l_LocalGameInfo = GetLocalData().GetLocalGameInfo();
		this.MagneticRange = l_LocalGameInfo.MagneticRange;
		this.SaveShield = l_LocalGameInfo.SaveShield;
		this.BombOn = l_LocalGameInfo.BombOn;
		this.SlowTime = l_LocalGameInfo.SlowTime;

		LocalBaseInfo l_LocalBaseInfo = GetLocalData().GetLocalBaseInfo();
		this.IsFirstLogin = l_LocalBaseInfo.nIsFirstLogin;

		this.nCurrentSelectStoryStageID = GetLocalData().GetLocalGameInfo().stageid;
		this.nPassMaxStoryStageID = GetLocalData().GetLocalGameInfo().stagemax;
		this.stageLevel = GetLocalData().GetLocalGameInfo().stageLevel;
		
		LastOpenBronzeTime = GetLocalData().GetLocalGameInfo().LastOpenBronzeTime;
		LastOpenSilverTime = GetLocalData().GetLocalGameInfo().LastOpenSilverTime;
		LastOpenGoldTime = GetLocalData().GetLocalGameInfo().LastOpenGoldTime;
		FirstLoginTime = GetLocalData().GetLocalGameInfo().FirstLoginTime;
		LastLoginTime = GetLocalData().GetLocalGameInfo().LastLoginTime;
		IsHaveBronze = GetLocalData().GetLocalGameInfo().IsHaveBronze;
		IsHaveSilver = GetLocalData().GetLocalGameInfo().IsHaveSilver;
		IsHaveGold = GetLocalData().GetLocalGameInfo().IsHaveGold;
		IsHaveSupremePlane = GetLocalData().GetLocalGameInfo().IsHaveSupremePlane;
		SuccessiveLoginDays = GetLocalData().GetLocalGameInfo().SuccessiveLoginDays;

		IsFirstGacha = GetLocalData().GetLocalGameInfo().IsFirstGacha;
		isCompTiroTutorial = GetLocalData().GetLocalGameInfo().isCompTiroTutorial;
		isCompUpgradeTutorial = GetLocalData().GetLocalGameInfo().isCompUpgradeTutorial;
		// Before the DES conversion has finished, these three values come from the older key-value
		// store, with false, 0 and 0 as defaults; after it, from the local game info.
		if (!IsCompDESConvert)
		{ //데스 컨버터가 완료되지 않았다면 기존 세이브 데이터에서 찾는다.
			isFirstBeShoot = DataSerializeMgr.GetBool("FirstBeShoot", false);
			FightGuideStep = DataSerializeMgr.GetInt("FightGuideStep", 0);
			vipLevel = DataSerializeMgr.GetInt("VipLevel", 0);
		}
		else
		{ //데스 컨버터가 완료되었다면 로컬 세이브 데이터에서 찾는다.
			isFirstBeShoot = GetLocalData().GetLocalGameInfo().isFirstBeShoot;
			FightGuideStep = GetLocalData().GetLocalGameInfo().FightGuideStep;
			vipLevel = GetLocalData().GetLocalGameInfo().vipLevel;
		}
		isCompDemonstrationTut = GetLocalData().GetLocalGameInfo().isCompDemonstrationTut;
		isCompQueueTut = GetLocalData().GetLocalGameInfo().isCompQueueTut;
		isBuyBronzeForQueueTut = GetLocalData().GetLocalGameInfo().isBuyBronzeForQueueTut;
		isCompSomeStagePopPayPackage = GetLocalData().GetLocalGameInfo().isCompSomeStagePopPayPackage;
		FirstBuy_MinCrystal = GetLocalData().GetLocalGameInfo().isFirstBuy_MinCrystal;
		FirstBuy_MidCrystal = GetLocalData().GetLocalGameInfo().isFirstBuy_MidCrystal;
		FirstBuy_MaxCrystal = GetLocalData().GetLocalGameInfo().isFirstBuy_MaxCrystal;
		Nov_DisCount_Crystal = GetLocalData().GetLocalGameInfo().isNov_DisCount_Crystal;
		Nov_DisCount_Gold = GetLocalData().GetLocalGameInfo().isNov_DisCount_Gold;

		// A player who finished the first tutorial but not the demonstration one has the
		// demonstration and queue tutorials marked done too.
		if (isCompTiroTutorial && !isCompDemonstrationTut)
		{
			isCompDemonstrationTut = true;
			isCompQueueTut = true;
		}

		SubShipIdx_Equip = GetLocalData().GetLocalPlayerInfo().subShipIdx_Equip;

		isCompDemonstrationTut_New = GetLocalData().GetLocalGameInfo().isCompDemonstrationTut_New;
		// Finishing the first tutorial also forces the newer demonstration flag to true, whatever
		// was saved.
		if (isCompTiroTutorial)
		{ //브레이브튜토리얼을 완료했다면....
			isCompDemonstrationTut_New = true;
		}

		// Runs once per saved record: until isComNewUEConvert is saved as true, all tutorial and
		// first-buy flags are forced to true and the equipped sub ship is seeded from the saved
		// sub ship index.
		if (!isComNewUEConvert)
		{ //이 부분은 업데이트 후에 튜토리얼 관련 값들은 고정시킨다.
			isCompTiroTutorial = true;
			isCompUpgradeTutorial = true;
			isCompDemonstrationTut = true;
			isCompQueueTut = true;
			isFirstBeShoot = true;

			FirstBuy_MinCrystal = true;
			FirstBuy_MidCrystal = true;
			FirstBuy_MaxCrystal = true;

			Nov_DisCount_Crystal = true;
			Nov_DisCount_Gold = true;

			SubShipIdx_Equip = SubShipIdx;
			isComNewUEConvert = true;
		}

		// The equipped sub ship always wins, so after this line SubShipIdx and SubShipIdx_Equip
		// are equal.
		SubShipIdx = SubShipIdx_Equip;
	}

	public void OnGachaProcess()
	{
		// Only in the scene named RenewalLobbyScene with the hangar panel open is the gacha button
		// effect played; otherwise the call does nothing.
		if (UnityEngine.Application.loadedLevelName == "RenewalLobbyScene")
			if (Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.Panel_Hanger)
			{ //우주선관리 씬에 있어야 한다.
				HangarUIManager.Get.OnGachaButtonEffect();
			}
	}


	//해당하는 우주선의 ATK값 총 합을 리턴시켜주는부분이다.
	public int GetCurrentShipsATK()
	{
		// Sums the equipped main ship's base, ability, bomb and weapon ATK, plus the current sub
		// ship's base and upgrade ATK when one is set; returns -1 if the main ship index matches
		// no ship.
		int nValue = 0;
		if (CurrentMainShip == null)
			return -1;

		MainShipInfo l_MainShipInfo = CurrentMainShip;
		//현재 장착된 우주선의 ATK값들을 더한다.
		nValue += l_MainShipInfo.Detail.ATK;
		nValue += l_MainShipInfo.Ability.Detail.ATK + l_MainShipInfo.Bomb.Detail.ATK + l_MainShipInfo.Weapon.Detail.ATK;

		SubShipInfo l_SubShipInfo = CurrentSub;
		if (l_SubShipInfo != null)
		{
			nValue += l_SubShipInfo.Detail.ATK;
			nValue += l_SubShipInfo.UpgradeData.ATK;
		}
		return nValue;

		
	}




	//Params 1 : 우주선 IDX //현재 우주선을 장착했을때의 ATK을 불러오는 함수
	public int GetShipTotalATK(int idx)
	{

		// Adds up the same parts as GetCurrentShipsATK but for the main ship with the given idx,
		// paired with CurrentSub; returns 0, not -1, when no ship has that idx.
		int nValue = 0;
		MainShipInfo target = null;
			target = this.Inventory.FindMainShip(idx);

		if (target == null)
		{
			return 0;
		}
			

		MainShipInfo l_MainShipInfo = target;
		//현재 장착된 우주선의 ATK값들을 더한다.
		nValue += l_MainShipInfo.Detail.ATK;
		nValue += l_MainShipInfo.Ability.Detail.ATK + l_MainShipInfo.Bomb.Detail.ATK + l_MainShipInfo.Weapon.Detail.ATK;

		SubShipInfo l_SubShipInfo = CurrentSub;
		if (l_SubShipInfo != null)
		{
			nValue += l_SubShipInfo.Detail.ATK;
			nValue += l_SubShipInfo.UpgradeData.ATK;
		}
		return nValue;
	}

	// 조합 유도선수 중에서 ATK가 가장 강한 우주선의 ATK을 리턴하는 함수임.
	public int GetFavorArrMaxATK()
	{
		// Takes the highest GetShipTotalATK over all filled favor slots, skipping -1 slots; with
		// every slot empty or each ship missing, the result is 0.
		int[] FavorDataArr = Global.FavorDataMng.GetDataArr();

		int nMaxAttack = 0;
		for (int i = 0; i < FavorDataArr.Length; ++i)
		{
			int nFavorIdx = FavorDataArr[i];
			if (nFavorIdx == -1)
				continue;

			int nTotalAttack = GetShipTotalATK(nFavorIdx);
			if (nMaxAttack < nTotalAttack)
				nMaxAttack = nTotalAttack;

		}

		return nMaxAttack;
	}


	// 해당장비 우주선의 ATK을 리턴함
	public int OnGetEquipShipTotalATK(int idx)
	{
		// Like GetShipTotalATK, but the sub ship is looked up by SubShipIdx_Equip instead of
		// CurrentSub.
		int nValue = 0;
		MainShipInfo target = null;
		target = this.Inventory.FindMainShip(idx);
		if (target == null)
		{
			return 0;
		}

			

		MainShipInfo l_MainShipInfo = target;
		//현재 장착된 우주선의 ATK값들을 더한다.
		nValue += l_MainShipInfo.Detail.ATK;
		nValue += l_MainShipInfo.Ability.Detail.ATK + l_MainShipInfo.Bomb.Detail.ATK + l_MainShipInfo.Weapon.Detail.ATK;

		SubShipInfo l_SubShipInfo = this.Inventory.FindSubShip(SubShipIdx_Equip);
		if (l_SubShipInfo != null)
		{
			nValue += l_SubShipInfo.Detail.ATK;
			nValue += l_SubShipInfo.UpgradeData.ATK;
		}
		return nValue;
	}

	// 조합 유도선수 중에서 ATK가 가장 강한 우주선의 ATK을 리턴하는 함수임.
	public int OnGetEquipFavorArrMaxATK()
	{
		// Same maximum search as GetFavorArrMaxATK, but each ship is scored with
		// OnGetEquipShipTotalATK.
		int[] FavorDataArr = Global.FavorDataMng.GetDataArr();

		int nMaxAttack = 0;
		for (int i = 0; i < FavorDataArr.Length; ++i)
		{
			int nFavorIdx = FavorDataArr[i];
			if (nFavorIdx == -1)
				continue;

			int nTotalAttack = OnGetEquipShipTotalATK(nFavorIdx);
			if (nMaxAttack < nTotalAttack)
				nMaxAttack = nTotalAttack;

		}

		return nMaxAttack;
	}





	//우주씽크 선택된 우주선 업데이트.
	public void  OnUpdateHurtRatio(int idx)
	{
		// Sets fHurtRatio for the given main ship against m_EnemyBattleVol; if no ship has that
		// idx the method returns early and fHurtRatio keeps its previous value.
		MainShipInfo mainShip = null;
		mainShip = this.Inventory.FindMainShip(idx);
		if (mainShip == null)
		{
			return;
		}
			

		//총 ATK을 구한다.
		int nMainShipTotalATk = GetShipTotalATK(idx);
		// Starts at 1.0, so small gaps (under 100 when weaker, under 2000 when stronger) leave the
		// ratio unchanged.
		fHurtRatio = 1.0f;
		float l_fValue = Mathf.Abs(nMainShipTotalATk - m_EnemyBattleVol); //차이값.
		// Weaker player: each 100 ATK of gap takes 5 percent off, floored at 0.2. For ATK 1000
		// against 1500, the gap is 500, giving 1 - 500/100*0.05 = 0.75; a gap of 2000 would give 0
		// and is raised to 0.2.
		if (nMainShipTotalATk < m_EnemyBattleVol)
		{//간격이 100넘을때마다 총 5%씩 약해진다.
			if (l_fValue >= 100.0f)
			{
				float l_fLength = 1.0f - (l_fValue / 100.0f * 0.05f);
                if (l_fLength < 0.2f) l_fLength = 0.2f;
				fHurtRatio = l_fLength;
			} 
		}
		else
		{
			// Stronger or equal player: each 1000 of gap takes 5 percent off once the gap reaches
			// 2000, floored at 0.4. A gap of 3000 gives 1 - 3000/1000*0.05 = 0.85; a gap of 13000
			// gives 0.35, raised to 0.4.
			if (l_fValue >= 2000.0f)
			{
				float l_fLength = 1.0f - (l_fValue / 1000.0f * 0.05f);
				if (l_fLength < 0.4f) l_fLength = 0.4f;
				fHurtRatio = l_fLength;
			} 
		}
	}



	/// <summary>
	/// Same formula as OnUpdateHurtRatio but with both ATK values passed in, and the result is
	/// written to the global player object rather than to this instance.
	/// </summary>
	public void SetfHurtRatio(int _PlayerATK, int _OppATK)
	{
		Global.PlayerInfo.fHurtRatio = 1.0f;
		float l_fValue = Mathf.Abs(_PlayerATK - _OppATK); //차이값.
		if (_PlayerATK < _OppATK)
		{//간격이 100넘을때마다 총 5%씩 약해진다.
			if (l_fValue >= 100.0f)
			{
				float l_fLength = 1.0f - (l_fValue / 100.0f * 0.05f);
                if (l_fLength < 0.2f) l_fLength = 0.2f;
				Global.PlayerInfo.fHurtRatio = l_fLength;
			}
		}
		else
		{
			if (l_fValue >= 2000.0f)
			{
				float l_fLength = 1.0f - (l_fValue / 1000.0f * 0.05f);
                if (l_fLength < 0.4f) l_fLength = 0.4f;
				Global.PlayerInfo.fHurtRatio = l_fLength;
			}
		}
	}

	//----------------------------------------------------

	public bool IsFirstPassStageByIdx(int nStageIdx)
	{
		// nStageIdx is 1-based: stage 1 reads slot 0, so valid input is 1 to 31. A star count
		// below zero means the stage has no recorded stars, and the method returns true.
		if (m_StoryStage_AwardStarNum[nStageIdx - 1].StoryAwardStarNum_stage < 0)
			return true;

		return false;
	}
#endregion
	#region Class Info. Data Declare

	public Inventory Inventory { get; set; }
	public GameTicket GameTicket { get; set; }
	public GameInfo GameInfo { get; set; }
	public FriendInfo FriendInfo { get; set; }
	/// <summary>
	/// One counter per story stage, the same 31 as the star array.
	/// </summary>
	public float[] fStageFlightNum = new float[31];//스토리스테이지 설정에 따른 audioclip 값 setting용 : 카운트

	public bool warpMode { get; set; }

	public bool _IsCanGetTheReward
	{
		get { return IsCanGetTheReward; }
		set { IsCanGetTheReward = value; }
	}
	private bool IsCanGetTheReward = false;

	private SafeInt mainShipIdx = new SafeInt(); //장착된 비행기의 IDX값
	private SafeInt subShipIdx = new SafeInt();
	private SafeInt subShipIdx_Equip = new SafeInt(); //장착 서브 우주선 저장값


	//하위 객체는 내부 멤버 함수를 가지지 못하고 외부에 노출된 멤버 변수들은 모두 직접 접근할 수 있음. 이로 인한 부정적인 영향을 고려해 프로퍼티로 재정의

	private SafeInt magneticRange = new SafeInt(); //자석 아이템 수량
	private SafeInt saveShield = new SafeInt(); //리스크 수량
	private SafeInt bombOn = new SafeInt(); //폭탄 아이템 수량
	private SafeInt slowTime = new SafeInt(); //감속 아이템 수량

	/// <summary>
	/// The enemy ATK that OnUpdateHurtRatio compares the selected ship against.
	/// </summary>
	public int m_EnemyBattleVol = 0; //적의 전투력 값.
	public float fHurtRatio;
    //----------------------------------------------------------------------------------------------

	private int nLastCore = -1;

	private SafeInt safecorevalue = new SafeInt(); //종합 재화.
	private SafeInt safecrystalvalue = new SafeInt();//수정 재화.

	/// <summary>
	/// Static and made only once in Reset, so every PlayerInfo reads and saves the same local
	/// record.
	/// </summary>
	public static LocalData m_LocalDataSync = null; //로컬정보를 참조 또는 저장하게 하기위한 객체이다.
	private SafeInt nIsFirstLogin = new SafeInt();
	private SafeInt nmaxstorystage = new SafeInt();
	/// <summary>
	/// Holds -1 until it is set.
	/// </summary>
	public int m_bWinPassOnLastStage = -1; //-1 : 디폴트값.
	public MODE_LEVEL_TYPE m_LastInGameModeLevel = MODE_LEVEL_TYPE.NORMAL;

	//스토리스테이지 정보
	public StoryStage_AwardStarNum[] m_StoryStage_AwardStarNum = null;
	public int nCurrentSelectStoryStageID;
	public int m_PlayerReliveTimes = 0;//하나의 게임씬당 부활한회수(결과창나오기전까지 지니는 값.)

    

	//최고 기록 정보
	internal PlayerContinueInfo playerBestContinueInfo;
	/// <summary>
	/// One best-run entry per mode level, indexed by the MODE_LEVEL_TYPE value (0 to 2);
	/// SetBestWarpInfo copies one of them into playerBestContinueInfo.
	/// </summary>
	public PlayerContinueInfo[] PlayerBestContinueInfoForMode;
	public static string ss;
	public DateTime LastOpenBronzeTime = new DateTime();
	public DateTime LastOpenSilverTime = new DateTime();
	public DateTime LastOpenGoldTime = new DateTime();
	public DateTime FirstLoginTime = new DateTime();
	public DateTime LastLoginTime = new DateTime();
	public bool IsHaveBronze;
	public bool IsHaveSilver;
	public bool IsHaveGold;
	public bool IsHaveSupremePlane;
	public int SuccessiveLoginDays;
	public int stageLevel = 1;
	public bool IsFirstLoding = true;
	public List<SDKActivityInfo> SDKActivityList = new List<SDKActivityInfo>();
	public bool IsFirstGacha = false;
	public bool isDirectToHangar = false;
	public bool isCompTiroTutorial = false;
	public bool isCompUpgradeTutorial = false;
	public bool isFirstPoint = false;
	public int FightGuideStep = 0;//점프, 슬로우 순서
	public bool isFirstBeShoot = false;
	public int vipLevel = 0;
	public bool isContinueAppear = false;
	public bool isContinueRebirth = false;
	public bool isCompDemonstrationTut = false; //시연모드 튜토리얼
	public bool isCompQueueTut = false; //우주선 정렬모드 튜토리얼
	public bool isCancelQueueTut = false; //우주선 정렬모드 취소시
	public bool isBuyBronzeForQueueTut = false; //우주선 정렬모드 튜토리얼
	public bool isCompSomeStagePopPayPackage = false;
	public bool isInGameScenceReturn = false;
	public bool isCanClosePackageGold = false;
	public bool isPlaySomeStage = false;
	public bool isPlaneFavorActive = false;
	public bool isPlaneFavorKeepPosition = false;
	public bool isCompDemonstrationTut_New = false; //추가된 시연모드 튜 1,3단계 관한 설정 값
	public bool isComNewUEConvert = false;
	public bool FirstBuy_MinCrystal = false;
	public bool FirstBuy_MidCrystal = false;
	public bool FirstBuy_MaxCrystal = false;
	public bool Nov_DisCount_Crystal = false;
	public bool Nov_DisCount_Gold = false;
	public eImageDownloadState eImgDownState = eImageDownloadState.None; //이미지 다운로드 여부체크

    public int NewHunttingMode_Difficulty = 2;
    public int NewHunttingMode_CurrentATK = 2000;

    public class NewHunttingModeAbility
    {
        public int OpponentLowATK = 2000;
        public int OpponentTopATK = 4000;
        public int UpAtkByEveryRound = 400;
        public int SmallBossLowLv = 2;
        public int SmallBossTopLv = 5;
        public int BigBossSkillLowLv = 2;
        public int BigBossSkillTopLv = 5;
        public NewHunttingModeAbility()
        {
        }
    }


        //뉴헌팅 모드, 난이도 별 어빌정보 저장 딕셔너리
    private Dictionary<int, NewHunttingModeAbility> Dic_NewHunttingModeAbility = new Dictionary<int, NewHunttingModeAbility>();

    /// <summary>
    /// Stores a fresh ability record under _id, adding it or replacing any record already there, so
    /// calling twice with the same id keeps the last values. The last two arguments fill the boss
    /// skill level fields.
    /// </summary>
    public void SetDic_NewHunttingModeAbilityContent
        (int _id,
        int _LowATk, int _TopATK, int _UpATK,
        int _SmallBossLowLv, int _SmallBossTopLv,
        int _BigBossSkillLowATK, int _BigBossSkilTopATK
        )
    {
        NewHunttingModeAbility _NewHunttingModeAbility = new NewHunttingModeAbility();

        if (Dic_NewHunttingModeAbility != null)
        {
            _NewHunttingModeAbility.OpponentLowATK = _LowATk;
            _NewHunttingModeAbility.OpponentTopATK = _TopATK;
            _NewHunttingModeAbility.UpAtkByEveryRound = _UpATK;
            _NewHunttingModeAbility.SmallBossLowLv = _SmallBossLowLv;
            _NewHunttingModeAbility.SmallBossTopLv = _SmallBossTopLv;
            _NewHunttingModeAbility.BigBossSkillLowLv = _BigBossSkillLowATK;
            _NewHunttingModeAbility.BigBossSkillTopLv = _BigBossSkilTopATK;
            if(!Dic_NewHunttingModeAbility.ContainsKey(_id))
            {
                Dic_NewHunttingModeAbility.Add(_id, _NewHunttingModeAbility);
            }
            else
            {
                Dic_NewHunttingModeAbility[_id] = _NewHunttingModeAbility;
            }
        }
        else
        {
            UnityEngine.Debug.LogError("SetDic_NewHunttingModeAbilityContent___ Dic_NewHunttingModeAbility is null");
        }
    }

    /// <summary>
    /// Returns the stored record for the id; an unknown id logs an error and returns null, so
    /// callers must check before reading fields.
    /// </summary>
    public NewHunttingModeAbility GetDic_NewHunttingModeAbilityContent(int _Id)
    {
        if (Dic_NewHunttingModeAbility.ContainsKey(_Id))
        {
            return Dic_NewHunttingModeAbility[_Id];
        }
        else
        {
            UnityEngine.Debug.LogError("GetDic_NewHunttingModeAbilityContent is Error");
        }

        return null;
    }

    /// <summary>
    /// Clears the table and fills difficulty ids 0, 1 and 2; the default NewHunttingMode_Difficulty
    /// of 2 points at the last of these.
    /// </summary>
    private void Init_Dic_NewHunttingModeAbility()
    {
        Dic_NewHunttingModeAbility.Clear();
        SetDic_NewHunttingModeAbilityContent(0, 2000, 4000, 400, 2, 5, 2, 5);
        SetDic_NewHunttingModeAbilityContent(1, 3000, 7000, 800, 4, 8, 4, 8);
        SetDic_NewHunttingModeAbilityContent(2, 5000, 100000, 1000, 6, 10, 6, 10);
    }

	/// <summary>
	/// Sets the combine cost for grades B, A, S and R, then adds parts from a JSON object whose
	/// keys are part ids as strings and whose values are counts.
	/// </summary>
	public void OnPartsList(RES_PARTSLIST data)
	{
		Inventory.SetPartsCombineCost(PARTS_GRADE.B, data.CombineCostB);
		Inventory.SetPartsCombineCost(PARTS_GRADE.A, data.CombineCostA);
		Inventory.SetPartsCombineCost(PARTS_GRADE.S, data.CombineCostS);
		Inventory.SetPartsCombineCost(PARTS_GRADE.R, data.CombineCostR);

		Dictionary<string, int> partsList = JsonMapper.ToObject<Dictionary<string, int>>(data.PartsList);
		foreach (KeyValuePair<string, int> parts in partsList)
		{
			// int.Parse throws on a key that is not a number. Ids with no ability data are
			// skipped, not added.
			int partsId = int.Parse(parts.Key);
			if (QGameDataMgr.Get.FindPartsAbilityItem(partsId) != null)
				Inventory.AddParts(partsId, parts.Value);
		}

		Global.PlayerInfo.Inventory.SortPartsList();
	}

	public void OnInit(RES_INIT res_init)
	{
        //어빌 정보 딕셔너리 초기화
        Init_Dic_NewHunttingModeAbility();


		// The three best-run slots are rebuilt before InitWarpInfo writes into them below; that
		// method fails on a null slot.
		PlayerBestContinueInfoForMode = new PlayerContinueInfo[3];
		for (int i = 0; i < 3; ++i)
		{
			PlayerBestContinueInfoForMode[i] = new PlayerContinueInfo();
		}
		Global.ClientInfo.GameOption = res_init.GameOption;

		UserID = res_init.UserID;

		GameTicket.Quantity = res_init.Star;
		// The server sends seconds until the next star; adding them to the local clock turns that
		// into an absolute time.
		GameTicket.NextUpdate = System.DateTime.Now.AddSeconds(res_init.StarNextSecond);
		JoinDate = res_init.JoinDate;

		Global.AccountInfo.InitCode = res_init.Code; //계정 코드 별첨!!
		Global.AccountInfo.LastLogin = res_init.LastLogin; //마지막 로긴시간..

		//--------------------------
		Core = res_init.Core;
		Crystal = res_init.Crystal;

		MainShipIdx = res_init.MainFlightIDX;
		SubShipIdx = res_init.SubFlightIDX;

		long highScore = res_init.HighScore;
		HighScore = highScore;
		OldHighScore = highScore;

		RecentScore = res_init.RecentScore;

		InviteCount = res_init.TotalInviteCount;

		// The inventory is emptied before the server ship lists are added, so ships from an
		// earlier init do not stay.
		Inventory.Clear();
		foreach (MainFlightInfo info in res_init.MainFlightInfoList)
		{
			MainShipInfo newInfo = new MainShipInfo() {
				Idx			= info.IDX,
				Id			= info.FlightID, 
				IsLocked	= info.IsLocked,
				Weapon		= new WeaponInfo() { Id = info.WeaponLevelID},
				Ability		= new AbilityInfo() { Id = info.AbilityLevelID},
				Bomb		= new BombInfo() { Id = info.BombLevelID},
			};

			// A ship whose Detail is null is not added at all, and neither are its parts. A part
			// id above zero is installed in slot 0 for the left part and slot 1 for the right
			// part.
			if (newInfo.Detail != null)
			{
				if (info.leftparts > 0)
				{
					PartsAbilityInfo temp = new PartsAbilityInfo(info.leftparts);
					newInfo.SetInstalledParts(0, temp);
				}

				if (info.rightparts > 0)
				{
					PartsAbilityInfo temp = new PartsAbilityInfo(info.rightparts);
					newInfo.SetInstalledParts(1, temp);
				}

				Inventory.Add(newInfo);
			}		
		}

		foreach (SubFlightInfo info in res_init.SubFlightInfoList)
		{
			// Sub ships follow the same rule: only those with a non-null Detail enter the
			// inventory.
			SubShipInfo newInfo = new SubShipInfo() { Idx = info.IDX, Id = info.FlightID, LevelId = info.LevelID, IsLocked = info.IsLocked };
			if (newInfo.Detail != null)
				Inventory.Add(newInfo);	
		}

		MsgCount = res_init.MsgCount;
		CheckInCount = res_init.CheckInCount;
		CheckInReward = res_init.CheckInReward;
		AcceptableMsg = res_init.AcceptableMsg;
		AcceptableGroup = res_init.AcceptableGroup;

		FriendInfo.FriendlyPoint = res_init.FriendlyPoint;

		GroupID = res_init.GroupID;
		
		TotalPlaytime = res_init.TotalPlayTime;
		TotalPlayCount = res_init.TotalPlayCount;
		TotalCore = res_init.TotalCore;
		TotalBossKill = res_init.TotalBossKill;
		TotalKill = res_init.TotalKill;
		HighScoreFlight = res_init.HighScoreFlight;
		HighBossKill = res_init.HighBossKill;
		HighKill = res_init.HighKill;

		CoreKing = res_init.CoreKing;
		InviteKing = res_init.InviteKing;
		ProudKing = res_init.ProudKing;
		GoldCardKing = res_init.GoldCardKing;
		GroupKing = res_init.GroupKing;

		FirstLoginInWeek = res_init.FirstLoginInWeek;
		GradeReward = res_init.GradeReward;
		LastRecentScore = res_init.LastRecentScore;

		ResetDate = res_init.ResetDate;
		Review = res_init.Review;

		WeekHighScoreFlight = res_init.WeekHighScoreFlight;
		LastWeekHighScoreFlight = res_init.LastWeekHighScoreFlight;
		IsGradeReward = false;
		IsGradeChange = false;

		// The first block sets item counts; the second uses the DateTime overload to set expiry
		// times, turning remaining seconds into local clock times. Only four item types get an
		// expiry.
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_init.ItemScoreBonus);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_init.ItemMagneticShield);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_init.ItemRiskControl);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_init.ItemBossBomb);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_init.ItemHyperBooster);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_init.ItemBomb);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.GigaBooster, res_init.ItemGigaBooster);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_init.ItemSlowTime);

		Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, DateTime.Now.AddSeconds(res_init.ItemScoreBonusExpire));
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, DateTime.Now.AddSeconds(res_init.ItemMagneticShieldExpire));
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, DateTime.Now.AddSeconds(res_init.ItemRiskControlExpire));
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, DateTime.Now.AddSeconds(res_init.ItemHyperBoosterExpire));

		Inventory.init_config_info();
		//구조체로서 서버에서 넘어온 정보값들을 GameTicket, Inventory등 클래스에 저장하는과정을 거침

		//----스토리스테이지 클리어 및 노말 해드코드 구분 ATflag구분은 이펙트 스케일값 구분 flag값으로 쓰임...
		IsEasyModeClear = res_init.EasyModeClear;
		// Normal mode is marked cleared no matter what the server sent.
		IsNormalModeClear = true;
		//----사운드 셋팅
		SetupDataInfo.Get.ModeLevel = 1;
		// Both the music and the effect settings take the single music-enabled value, then the
		// setup data is saved and loaded again.
		bool bAllSound = SkyNet.IsMusicEnable();
		SetupDataInfo.Get.SetBGM(bAllSound);
		SetupDataInfo.Get.SetSoundEffect(bAllSound);
		SetupDataInfo.Get.SaveInfo();
		SetupDataInfo.Get.LoadInfo();

		// ModeLevel was set to 1 above, so the best run copied into playerBestContinueInfo is slot
		// 1, the one InitWarpInfo fills from the story-stage lookups.
		InitWarpInfo(res_init);
		SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.ModeLevel);//처음에 저장되어 있는 모드값으로 워프시킴
		//-----------------
		WindRunnerReward = res_init.WindRunnerReward;
		GiveFlightReward = res_init.GiveFlightReward;

		InProgressEvent = new List<EventPopupInfo>();
		InProgressEvent = res_init.InProgressEvent;

		CompleteEvent = new List<EventPopupInfo>();
		CompleteEvent = res_init.CompleteEvent;

		//튜토리얼
		IsLobbyTutorial = false;
		IsGamePlayLobbyTutorial = false;
		IsInGameTutorial = false;
		IsTutorialPlay = false;
		IsTutorialReward = res_init.IsTutorialReward;

		IsEasyModeReward = res_init.IsEasyModeReward;

		//패키지
		listPackageItemCondition = new List<ConditionData>();
		//today plane info
		TodayBoss = res_init.TodayBoss;
		// Hell mode starts at the highest level reached, with the new-level flag cleared.
		SeasonBoss = res_init.SeasonBoss;

		//hellmode
		HellModeMaxLevel = res_init.HellModeLevel;
		HellModeCurrentLevel = HellModeMaxLevel;
		IsHellModeNewLevel = false;
		
		string pp = "bossindex= " + res_init.BossID.ToString() + ",enemyIndex= " + res_init.EnemyID.ToString()
			+ ",score= " + res_init.GetScore.ToString() + ",bosscount= " + res_init.DestroyBossCount.ToString() + ",combo= " + res_init.GetCombo.ToString();
		UnityEngine.Debug.Log(pp);

		OnSetFavorStageData();
		SetFavorData();
	}

	// 조합 유도선수 기능 해금시점과, 해금시 출력메시지 출력을 체크하는 코드.
	public void OnSetFavorStageData() // 게임접속시
	{
		// Unlock state is rebuilt on each login from the stage progress: slot 0 is always open,
		// slot 1 opens at stage 3 or after a bronze purchase, and slot 2 opens at stage 6. Slots
		// past index 2 are left as ResetStateData leaves them.
		Global.FavorDataMng.ResetStateData();
		bool[] favorStateData = Global.FavorDataMng.GetStateDataArr();
		for (int i = 0; i < favorStateData.Length; ++i)
		{
			if (i == 0)
			{ //첫째칸은 StageID 30으로 무조건 해금이며 그걸로 무한모드에서 조합 유도선수 활성화 하기 위한조건 역활임.
				favorStateData[i] = true;
			}

			if (i == 1)
			{
				if (nPassMaxStoryStageID >= 3 || isBuyBronzeForQueueTut)
				{//스토리스테이지에서 3단계까지 클리어시에 해금, 브론즈를 구매했을 때도 해금
					favorStateData[i] = true;
				}
			}
			
			if (i == 2 && nPassMaxStoryStageID >= 6)
			{//스토리스테이지에서 6단계까지 클리어시에 해금
				favorStateData[i] = true;
			}
		}
	}

	// 하나의 스테이지 클리어시, 해금팝업을 출력한다.
	public void UpdateFavorStageData() // 스테이지 클리어시()
	{
		// Unlocks the same slots as OnSetFavorStageData without a reset first, and shows an unlock
		// message only when a slot goes from locked to open, so each message appears once. The
		// bronze purchase is not checked for slot 1 here.
		bool[] favorStateData = Global.FavorDataMng.GetStateDataArr();
		for (int i = 0; i < favorStateData.Length; ++i)
		{
			if (i == 0)
			{ //첫째칸은 StageID 30으로 무조건 해금이며 그걸로 무한모드에서 조합 유도선수 활성화 하기 위한조건 역활임.
				favorStateData[i] = true;
			}

			if (i == 1 && nPassMaxStoryStageID >= 3 && !favorStateData[i])
			{//스토리스테이지에서 3단계까지 클리어시에 해금
				favorStateData[i] = true;
				QDataUIText dataUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_FavorSecondUnlock);
				if (dataUIText != null)
					CommonMessageBox.Get.SendMsg(dataUIText.Context, CommonMessageBox.MessageType.Message_OK, null);
			}

			if (i == 2 && nPassMaxStoryStageID >= 6 && !favorStateData[i])
			{//스토리스테이지에서 6단계까지 클리어시에 해금
				favorStateData[i] = true;

				QDataUIText dataUIText = QGameDataMgr.Get.FindUIText(eUIText.MSG_FavorThirdUnlock);
				if (dataUIText != null)
					CommonMessageBox.Get.SendMsg(dataUIText.Context, CommonMessageBox.MessageType.Message_OK, null);
			}
		}
	}

    /// <summary>
    /// Message-box callback that opens the favor panel only when the player pressed OK.
    /// </summary>
    private void OnGetFavorPanel(bool isOK)
    {
        if (isOK)
        {
            FavorManager.Get.OnFavorPanelActive(true);
        }
    }

	//조합 유도성 해금에 따라, 유도성 유도선수 정보를 리셋한다.
	public void SetFavorData() // 로그인 시
	{
		// Each locked slot that still holds a ship is emptied: the ship's FavorCount is set to -1
		// and the slot to -1. The favor data and the local record are saved only if at least one
		// slot was cleared.
		bool isReset = false;
		bool[] favorStateData = Global.FavorDataMng.GetStateDataArr();
		int[] favorDataArr = Global.FavorDataMng.GetDataArr();

		for (int i = 0; i < favorDataArr.Length; ++i)
		{
			if (!favorStateData[i])
			{
				if (favorDataArr[i] != -1)
				{
					MainShipInfo mainShip = this.Inventory.FindMainShip(favorDataArr[i]);
					if(mainShip!=null)
					    mainShip.FavorCount = -1;
					Global.FavorDataMng.SetFavor(i, -1);
					isReset = true;
				}
			}
		}

		if (isReset)
		{
			Global.FavorDataMng.SaveData();
			UpdateLocalInfo();
		}
	}



	//스토리스테이지스테이지에 따른 보스 아이디 및 에너미 아이디를 리턴하여 설정시키는 부분
	public int GetSpecialStageBossID(int nWillStage)
	{
		// Returns the SpawnID of the boss-appear row nWillStage*2-1; for stage 3 that is row 5. A
		// missing row throws at the SpawnID read.
		int nowStageLevel;
		int nowStageMode = 0;

		nowStageLevel = 1;

		//-----------------------------------
		ENEMY_APPEAR_TABLE_TYPE enemyAppearType = ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0;

		QDataBossApper bossApperData = Global.GameDataMgr.FindBossAppearData(nWillStage * 2 - 1);

		QDataEnemyAppear enemyAppear = QGameDataMgr.Get.FindEnemyAppearData(nowStageLevel, enemyAppearType);
		while (nowStageMode < nWillStage)
		{
			enemyAppear = QGameDataMgr.Get.FindEnemyAppearData(nowStageLevel, enemyAppearType);
			if (enemyAppear == null)
				break;

			nowStageLevel++;

			if (enemyAppear.AppearPattern[0] == 100)
			{
				nowStageMode++;

				if (nowStageMode == nWillStage - 1)
				{
					break;
				}
			}
		}

		int bossID = bossApperData.SpawnID;

		return bossID;
	}
	/// <summary>
	/// Walks the enemy-appear rows from level 1, counting rows whose first pattern is 100 as stage
	/// boundaries, and returns the level reached.
	/// </summary>
	public int GetSpecialStageEnemyID(int nWillStage)
	{
		int nowStageLevel;
		int nowStageMode = 0;

		nowStageLevel = 1;

		ENEMY_APPEAR_TABLE_TYPE enemyAppearType = ENEMY_APPEAR_TABLE_TYPE.EnemyAppear0;

		QDataBossApper bossApperData = Global.GameDataMgr.FindBossAppearData(nWillStage * 2 - 1);

		QDataEnemyAppear enemyAppear = QGameDataMgr.Get.FindEnemyAppearData(nowStageLevel, enemyAppearType);
		// The check for nWillStage-1 boundaries comes before the level is incremented, so the
		// returned level is the row just after the last counted boundary. For stage 1 the loop
		// stops at once and returns 1. For stage 2 with the first boundary at row 3, rows 1 to 3
		// are passed and 4 is returned. For stage 0 the loop never runs and 1 is returned. It also
		// stops at the first missing row.
		while (nowStageMode < nWillStage)
		{
			enemyAppear = QGameDataMgr.Get.FindEnemyAppearData(nowStageLevel, enemyAppearType);
			if (enemyAppear == null)
				break;

			if (nowStageMode == nWillStage - 1)
				break;
			nowStageLevel++;

			if (enemyAppear.AppearPattern[0] == 100)
			{
				nowStageMode++;

			}
		}

		int enemyID = nowStageLevel;
		return enemyID;
	}
	/// <summary>
	/// Fills the three best-run slots: slot 0 from the easy-mode fields, slot 1 with boss and enemy
	/// ids looked up from nPassMaxStoryStageID (whatever SyncLocalData last loaded), and slot 2
	/// from the server's boss and enemy ids. Slots 1 and 2 share the same score, boss count, combo
	/// and stage level.
	/// </summary>
	public void InitWarpInfo(RES_INIT res_init)
	{
		int modeIdx = 0;
		PlayerBestContinueInfoForMode[modeIdx].bossIndex.Set(res_init.Easy_BossID);
		PlayerBestContinueInfoForMode[modeIdx].enemyIndex.Set(res_init.Easy_EnemyID);
		PlayerBestContinueInfoForMode[modeIdx].score.Set(res_init.Easy_GetScore);
		PlayerBestContinueInfoForMode[modeIdx].bossDestroyCount.Set(res_init.Easy_DestroyBossCount);
		PlayerBestContinueInfoForMode[modeIdx].combo.Set(res_init.Easy_GetCombo);
		PlayerBestContinueInfoForMode[modeIdx].stageLevel.Set(res_init.Easy_StageLevel);

		modeIdx++;
		int nBossId = GetSpecialStageBossID(Global.PlayerInfo.nPassMaxStoryStageID);
		int nEnemyID = GetSpecialStageEnemyID(Global.PlayerInfo.nPassMaxStoryStageID);
		PlayerBestContinueInfoForMode[modeIdx].bossIndex.Set(nBossId);
		PlayerBestContinueInfoForMode[modeIdx].enemyIndex.Set(nEnemyID);
		PlayerBestContinueInfoForMode[modeIdx].score.Set(res_init.GetScore);
		PlayerBestContinueInfoForMode[modeIdx].bossDestroyCount.Set(res_init.DestroyBossCount);
		PlayerBestContinueInfoForMode[modeIdx].combo.Set(res_init.GetCombo);
		PlayerBestContinueInfoForMode[modeIdx].stageLevel.Set(res_init.StageLevel);

		modeIdx++;
		PlayerBestContinueInfoForMode[modeIdx].bossIndex.Set(res_init.BossID);
		PlayerBestContinueInfoForMode[modeIdx].enemyIndex.Set(res_init.EnemyID);
		PlayerBestContinueInfoForMode[modeIdx].score.Set(res_init.GetScore);
		PlayerBestContinueInfoForMode[modeIdx].bossDestroyCount.Set(res_init.DestroyBossCount);
		PlayerBestContinueInfoForMode[modeIdx].combo.Set(res_init.GetCombo);
		PlayerBestContinueInfoForMode[modeIdx].stageLevel.Set(res_init.StageLevel);
	}
	/// <summary>
	/// Copies one mode's best run into playerBestContinueInfo, field by field through each value's
	/// GetSafty and Set; the enum value must be 0, 1 or 2.
	/// </summary>
	public void SetBestWarpInfo(MODE_LEVEL_TYPE modeType)
	{
		int i = (int)modeType;
		playerBestContinueInfo.bossIndex.Set(PlayerBestContinueInfoForMode[i].bossIndex.GetSafty());
		playerBestContinueInfo.enemyIndex.Set(PlayerBestContinueInfoForMode[i].enemyIndex.GetSafty());
		playerBestContinueInfo.score.Set(PlayerBestContinueInfoForMode[i].score.GetSafty());
		playerBestContinueInfo.bossDestroyCount.Set(PlayerBestContinueInfoForMode[i].bossDestroyCount.GetSafty());
		playerBestContinueInfo.combo.Set(PlayerBestContinueInfoForMode[i].combo.GetSafty());
		playerBestContinueInfo.stageLevel.Set(PlayerBestContinueInfoForMode[i].stageLevel.GetSafty());
	}

	/// <summary>
	/// Overwrites the best-run slot for modeLevel with the finished run's values; it does not
	/// compare them with the old best.
	/// </summary>
	public void UpdateBestWarpInfo(RES_FINISHWARP res_finish, int modeLevel)
	{
		int modeIdx = modeLevel ;
		PlayerBestContinueInfoForMode[modeIdx].bossIndex.Set(res_finish.BossID);
		PlayerBestContinueInfoForMode[modeIdx].enemyIndex.Set(res_finish.EnemyID);
		PlayerBestContinueInfoForMode[modeIdx].score.Set(res_finish.GetScore);
		PlayerBestContinueInfoForMode[modeIdx].bossDestroyCount.Set(res_finish.DestroyBossCount);
		PlayerBestContinueInfoForMode[modeIdx].combo.Set(res_finish.GetCombo);
		PlayerBestContinueInfoForMode[modeIdx].stageLevel.Set(res_finish.StageLevel);
	}

	//---스토리스테이지---

	public bool isImageDownloadComplete()
	{
		if (eImgDownState == eImageDownloadState.End)
			return true;

		return false;
	}

	/// <summary>
	/// Applies a finished run's server results. beforeCore is read before Core changes, because the
	/// fallback total below needs the old balance.
	/// </summary>
	public void GameFinishUpdate(RES_FINISHWARP res_finish)
	{
		int beforeCore = Core;

		GameTicket.Quantity = res_finish.Star;
		GameTicket.NextUpdate = System.DateTime.Now.AddSeconds(res_finish.NextStarSecond);

		int tempCore = res_finish.Core;
		// VIP level 1 or more adds 10 percent to the run's core, cut down to a whole number: 95
		// becomes 104. The result is added to Core, while Crystal is replaced outright.
		if (vipLevel >= 1)
			tempCore = (int)((float)res_finish.Core * 1.1f);

		Core += tempCore;
		Crystal = res_finish.Crystal;

		OldHighScore = HighScore;
		HighScore = res_finish.HighScore;
		RecentScore = res_finish.RecentScore;
		MsgCount = res_finish.MessageCount;

		if (GameInfo != null)
		{
			GameInfo.HighScore = res_finish.HighScore;
			TotalBossKill += Global.PlayerInfo.GameInfo.BossKill;
			TotalPlaytime += (int)Global.PlayerInfo.GameInfo.GameTime;
			// Without a local game result, the total core grows by the server core minus the
			// balance before this run.
			if (Global.PlayerInfo.GameInfo.GameResult != null)
			{
				TotalCore += Global.PlayerInfo.GameInfo.GameResult.BasePlaneServerCore;
			}
			else
			{
				Debug.Log("GameFinishUpdate 837 line GameResult Null>>>>TotalCore : " + TotalCore + " += res_finish.Core" + res_finish.Core + " - oldCore" + beforeCore);
				TotalCore += (res_finish.Core - beforeCore);
			}
			TotalKill += Global.PlayerInfo.GameInfo.Kill;
		}

		HighScoreFlight = res_finish.HighScoreFlightID;
		WeekHighScoreFlight = res_finish.WeekHighScoreFlightID;
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_finish.ItemBossBomb);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_finish.ItemBomb);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_finish.ItemHyperBooster);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.GigaBooster, res_finish.ItemGigaBooster);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_finish.ItemSlowTime);
		// The magnet item is not sent back by the server, so one is taken off locally if any
		// remain: 3 becomes 2, and 0 stays 0.
		int prevItemAmount = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
		if (prevItemAmount > 0)
			Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, prevItemAmount - 1);
		TotalPlayCount += 1;
		CoreKing = res_finish.CoreKing;
		GroupKing = res_finish.GroupKing;

		Global.PlayerInfo.IsCrossMarketingPlay = true;
		CompleteEvent = res_finish.CompleteEvent;
		listPackageItemCondition = res_finish.ConditionList;
	}


	/// <summary>
	/// Returns true at most once per 120 minutes for each package type, and records the time and
	/// saves the local record whenever it returns true.
	/// </summary>
	public bool IsBoxCanPopUp(PACKAGE_TYPE type)
	{
		DateTime dateProcessTime = System.DateTime.Now;
		DateTime dateCompareTime = System.DateTime.Now;
		double minuteInterval = 120;

		switch (type)
		{
			case PACKAGE_TYPE.Bronze:
				dateCompareTime = LastOpenBronzeTime;
				// A last-open time equal to FirstLoginTime counts as never shown, so the first
				// check always returns true.
				if (System.DateTime.Compare(dateCompareTime, FirstLoginTime) == 0)
				{
					LastOpenBronzeTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				TimeSpan timeElapseBronze = dateProcessTime - dateCompareTime;
				// The elapsed time must be strictly over the interval: 121 minutes passes, exactly
				// 120 does not. Unknown package types fall through and return false.
				if (timeElapseBronze.TotalMinutes > minuteInterval)		//특정 시간마다 팝업 출력
				{
					LastOpenBronzeTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				break;
			case PACKAGE_TYPE.Silver:
				dateCompareTime = LastOpenSilverTime;
				if (System.DateTime.Compare(dateCompareTime, FirstLoginTime) == 0)
				{
					LastOpenSilverTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				TimeSpan timeElapseSilver = dateProcessTime - dateCompareTime;
				if (timeElapseSilver.TotalMinutes > minuteInterval)		//특정 시간마다 팝업 출력
				{
					LastOpenSilverTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				break;
			case PACKAGE_TYPE.Gold:
				dateCompareTime = LastOpenGoldTime;
				if (System.DateTime.Compare(dateCompareTime, FirstLoginTime) == 0)
				{
					LastOpenGoldTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				TimeSpan timeElapseGold = dateProcessTime - dateCompareTime;
				if (timeElapseGold.TotalMinutes > minuteInterval)		//특정 시간마다 팝업 출력
				{
					LastOpenGoldTime = dateProcessTime;
					UpdateLocalInfo();
					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Calls SetPackage with true first; only when that returns true and the time check passes is
	/// SetPackage called again with false.
	/// </summary>
	public void OnPayPackage(PACKAGE_TYPE type)
	{
		if (PayPackageUIManager.Get.SetPackage(type, true))
		{
			if (IsBoxCanPopUp(type))
				PayPackageUIManager.Get.SetPackage(type, false);
		}
	}

	/// <summary>
	/// The second type is tried only when SetPackage with true returns false for the first.
	/// </summary>
	public void OnChosePayPackage(PACKAGE_TYPE type1, PACKAGE_TYPE type2)
	{
		if (PayPackageUIManager.Get.SetPackage(type1, true))
		{
			if (IsBoxCanPopUp(type1))
				PayPackageUIManager.Get.SetPackage(type1, false);
		}
		else if (PayPackageUIManager.Get.SetPackage(type2, true))
		{
			if (IsBoxCanPopUp(type2))
				PayPackageUIManager.Get.SetPackage(type2, false);
		}
	}

	public bool StarReceiveState { get; set; }
	#endregion
	#region User

	/// <summary>
	/// Every new instance starts through Reset, so the inventory, friend, ticket and best-run
	/// objects are never null after construction.
	/// </summary>
	public PlayerInfo()
	{
		Reset();
	}

	/// <summary>
	/// Replaces the inventory, friend, ticket and best-run objects with fresh ones; the static
	/// local record is kept if it already exists.
	/// </summary>
	public void Reset()
	{
		Inventory = new Inventory();
		Inventory.init_config_info();
		FriendInfo = new FriendInfo();
		GameTicket = new GameTicket();
		playerBestContinueInfo = new PlayerContinueInfo();
		PlayerBestContinueInfoForMode = new PlayerContinueInfo[] { new PlayerContinueInfo(), new PlayerContinueInfo(), new PlayerContinueInfo() };

		// The star array and the shared LocalData are made only on this path, while
		// m_LocalDataSync is still null; SyncLocalData later fills the star slots.
		if (m_LocalDataSync == null)
		{
			//이부분에서 구조체형식용 스토리스테이지 정보초기화 하여 이후의 로컬데이터 셋팅에서 셋팅가능하게 만들어둠.
			stageLevel = 1;
			m_StoryStage_AwardStarNum = new StoryStage_AwardStarNum[31];
			for (int i = 0; i < 31; ++i)
			{
				m_StoryStage_AwardStarNum[i] = new StoryStage_AwardStarNum();//할당
			}
			//----------------  

			m_LocalDataSync = new LocalData();

		}

		warpMode = false;

		StarReceiveState = true;

		IsCrossMarketingPlay = false;
		DidShowCyronexPromotion = false;
	}

	/// <summary>
	/// These properties keep their values in SafeInt backing fields and read and write them only
	/// through Set and Get.
	/// </summary>
	public int MainShipIdx
	{
		set { mainShipIdx.Set(value); }
		get { return mainShipIdx.Get(); }
	}

	public int SubShipIdx
	{
		set { subShipIdx.Set(value); }
		get { return subShipIdx.Get(); }
	}
	
	public int SubShipIdx_Equip
	{
		set { subShipIdx_Equip.Set(value); }
		get { return subShipIdx_Equip.Get(); }
	}



	//------------------------



	public int MagneticRange
	{
		set { magneticRange.Set(value); }
		get { return magneticRange.Get(); }
	}

	public int SaveShield
	{
		set { saveShield.Set(value); }
		get { return saveShield.Get(); }
	}

	public int BombOn
	{
		set { bombOn.Set(value); }
		get { return bombOn.Get(); }
	}

	public int SlowTime
	{
		set { slowTime.Set(value); }
		get { return slowTime.Get(); }
	}

	/// <summary>
	/// Core and Crystal are the two currency balances, both stored through SafeInt;
	/// GameFinishUpdate adds to Core but replaces Crystal.
	/// </summary>
	public int Core
	{
		set
		{
			safecorevalue.Set(value);
		}
		get { return safecorevalue.Get(); //종합 재화.
		}
	}

	public int Crystal
	{
		set { safecrystalvalue.Set(value); }
		get { return safecrystalvalue.Get(); //수정 재화.
		}
	}

	public int IsFirstLogin
	{
		set { nIsFirstLogin.Set(value); }
		get { return nIsFirstLogin.Get(); }
	}

	public int nPassMaxStoryStageID
	{
		set { nmaxstorystage.Set(value); }
		get { return nmaxstorystage.Get(); }
	}


	/// <summary>
	/// Returns the static record loaded in SyncLocalData, or null before that call;
	/// SaveDESConvertInfo calls Save on it directly.
	/// </summary>
	public DESConvert GetDesConvertInfo()
	{
		return m_DESConvert;
	}

	public void SaveDESConvertInfo()
	{
		GetDesConvertInfo().Save();
	}

	/// <summary>
	/// Returns the static LocalData shared by all instances, which Reset makes and SyncLocalData
	/// replaces with the loaded copy.
	/// </summary>
	public LocalData GetLocalData()
	{
		return m_LocalDataSync;
	}

	public string UserID { get; set; }
	public string KakaoToken { get; set; }
	public string UserName { get; set; }
	public string ProfileImageUrl { get; set; }
	public Texture2D Photo { get; set; }
	public bool DownloadPhoto { get; set; }

	public DateTime JoinDate { get; set; }

	public long HighScore { get; set; }
	public long OldHighScore { get; set; }
	public long RecentScore { get; set; }

	public int MsgCount { get; set; }
	public int CheckInCount { get; set; }
	public bool CheckInReward { get; set; }

	public int InviteCount { get; set; }

	public List<ActiveStatusData> FriendStatusList { get; set; }
	/// <summary>
	/// Starts as an empty list, so the message lookups work before any messages arrive.
	/// </summary>
	public List<MsgData> MsgList { get; set; } = new List<MsgData>();

	public int Rank { get; set; }

	public string GroupID { get; set; }

	public void MissionListCopy()
	{
	}

	/// <summary>
	/// The id ALL removes every message of types 1, 5, 6 and 7; any other id removes the first
	/// message with that id.
	/// </summary>
	public void DeleteMessage(string messageID)
	{
		if (messageID == "ALL")
		{
			// Matches are gathered into a second list first, because removing from MsgList while
			// enumerating it would throw.
			List<MsgData> delList = new List<MsgData>();
			foreach (MsgData msgData in MsgList)
			{
				if (msgData.MsgType == 1 || msgData.MsgType == 5 || msgData.MsgType == 7 || msgData.MsgType == 6)
					delList.Add(msgData);
			}

			foreach (MsgData msgData in delList)
			{
				MsgList.Remove(msgData);
			}
		}
		else
		{
			foreach (MsgData msgData in MsgList)
			{
				if (msgData.MsgID == messageID)
				{
					// The break right after Remove ends the enumeration before the changed list is
					// read again.
					MsgList.Remove(msgData);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Counts messages with a defined type, not counting invites; a null list gives 0.
	/// </summary>
	public int GetGiftCount()
	{
		if (MsgList == null)
			return 0;

		int count = 0;

		foreach (MsgData msgData in MsgList)
		{
			if (Global.UtilFunction.IsUndefinedMsgType((eMessageType)msgData.MsgType))
				continue;

			if (msgData.MsgType != (int)eMessageType.Invite)
				count++;
		}

		return count;
	}

	/// <summary>
	/// Counts every message with a defined type, invites included.
	/// </summary>
	public int GetMsgCount()
	{
		if (MsgList == null)
			return 0;

		int count = 0;

		foreach (MsgData msgData in MsgList)
		{
			if (Global.UtilFunction.IsUndefinedMsgType((eMessageType)msgData.MsgType))
				continue;

			count++;
		}

		return count;
	}

	/// <summary>
	/// Counts only invite messages, without the undefined-type check.
	/// </summary>
	public int GetPartyInviteCount()
	{
		if (MsgList == null)
			return 0;

		int count = 0;

		foreach (MsgData msgData in MsgList)
		{
			if (msgData.MsgType == (int)eMessageType.Invite)
				count++;
		}

		return count;
	}

	/// <summary>
	/// Returns the first message whose id matches, or null if none does.
	/// </summary>
	public MsgData GetMessage(string messageID)
	{
		foreach (MsgData msgData in MsgList)
		{
			if (msgData.MsgID == messageID)
				return msgData;
		}

		return null;
	}


	public void SetScoreData(string UserID, int NextStarSec)
	{
	}

	/// <summary>
	/// The player's own id returns UserName; otherwise the friend list is searched before the
	/// invite list, and an unknown id gives an empty string.
	/// </summary>
	public string GetFriendName(string friendID)
	{
		if (UserID == friendID)
			return UserName;

		foreach (FriendData item in FriendInfo.FriendDataList)
		{
			if (string.Compare(item.FriendID, friendID) == 0)
				return item.szName;
		}

		foreach (FriendData item in FriendInfo.InviteFriendDataList)
		{
			if (string.Compare(item.FriendID, friendID) == 0)
				return item.szName;
		}

		return string.Empty;
	}

	/// <summary>
	/// Ids that match no friend are skipped. Enum.Parse throws if the status text is not a
	/// WAKE_UP_STATUS name.
	/// </summary>
	public void UpdateFriendStatusList(List<ActiveStatusData> friendStatusList)
	{
		foreach (ActiveStatusData item in friendStatusList)
		{
			FriendData target = GetFriendData(item.Id);
			if (target == null)
				continue;

			target.WakeUpStatus = (WAKE_UP_STATUS)System.Enum.Parse(typeof(WAKE_UP_STATUS), item.WakeUpStatus);
			target.WakeUpLeftTime = item.WakeUpSecond;
			// The local time is stored alongside the seconds left, so the remaining wake-up time
			// is measured from this update.
			target.WakeUpStartTime = System.DateTime.Now;
			target.RewardItem = item.RewardItem;
		}
	}

	/// <summary>
	/// Blocked when the first flag is true or src is false; only both conditions passing together
	/// gives false.
	/// </summary>
	public bool isMessageBlocked(bool kakaoMessageBlock, bool src)
	{
		if (kakaoMessageBlock)
			return true;

		if (!src)
			return true;

		return false;
	}

	/// <summary>
	/// Same search order as GetFriendName: friends first, then invited friends, returning null when
	/// neither list has the id.
	/// </summary>
	public FriendData GetFriendData(string friendID)
	{
		foreach (FriendData item in FriendInfo.FriendDataList)
		{
			if (string.Compare(item.FriendID, friendID) == 0)
				return item;
		}

		foreach (FriendData item in FriendInfo.InviteFriendDataList)
		{
			if (string.Compare(item.FriendID, friendID) == 0)
				return item;
		}

		return null;
	}

	#endregion

	#region Profile Value (rank, grade, king, etc)

	public int TotalPlaytime { get; set; }
	public int TotalPlayCount { get; set; }
	public int TotalCore { get; set; }
	public int TotalBossKill { get; set; }
	public int TotalKill { get; set; }

	public int HighScoreFlight { get; set; }
	public int HighBossKill { get; set; }
	public int HighKill { get; set; }

	public int CoreKing { get; set; }
	public int InviteKing { get; set; }
	public int ProudKing { get; set; }
	public int GoldCardKing { get; set; }
	public int GroupKing { get; set; }

	public bool FirstLoginInWeek { get; set; }
	public bool GradeReward { get; set; }
	public long LastRecentScore { get; set; }
	public int LastWeekHighScoreFlight { get; set; }
	public int WeekHighScoreFlight { get; set; }

	public DateTime ResetDate { get; set; }

	public bool AcceptableMsg { get; set; }
	public bool AcceptableGroup { get; set; }
	public bool EventNotice { get; set; }
	public bool Review { get; set; }
	public bool IsCrossMarketingPlay { get; set; }
	public int WindRunnerReward { get; set; }
	public int GiveFlightReward { get; set; }

	public List<EventInfo> EventInfo { get; set; }
	public bool IsGradeReward { get; set; }
	public bool IsGradeChange { get; set; }
	#endregion

	#region event / popup

	public List<EventPopupInfo> InProgressEvent { get; set; }
	public List<EventPopupInfo> CompleteEvent { get; set; }

	#endregion


	#region Tutorial
	public bool IsTutorialReward { get; set; }
	public bool IsLobbyTutorial { get; set; }
	public bool IsGamePlayLobbyTutorial { get; set; }
	public bool IsInGameTutorial { get; set; }
	public bool IsTutorialPlay { get; set; }

	#endregion

	#region mode play
	public bool IsEasyModeClear { get; set; }
	public bool IsNormalModeClear { get; set; }
	public bool IsEasyModeReward { get; set; }

	#endregion

	#region Package
	public List<ConditionData> listPackageItemCondition { get; set; }

	/// <summary>
	/// Returns the ship index in the first filled favor slot. isFavorCountZero turns true when such
	/// a slot is found.
	/// </summary>
	public int GetFavorFirstMainshipIdx()
	{
		int i = 0;
		int[] favorDataArr = Global.FavorDataMng.GetDataArr();
		int idx = 1;
		bool isFavorCountZero = false;

		for (i = 0; i < favorDataArr.Length; ++i)
		{
			if (favorDataArr[i] != -1)
			{
				idx = favorDataArr[i];
				isFavorCountZero = true;
				break;
			}
		}

		if (isFavorCountZero)
		{
			// If a ship is found, its own Idx is returned, which equals the slot value; if not,
			// the slot value is returned as is.
			MainShipInfo mainshipInfo = this.Inventory.FindMainShip(idx);
			if (mainshipInfo != null)
			{
				idx = mainshipInfo.Idx;
			}
		}
		else
		{
			// With every slot empty, the first unlocked main ship is placed into a favor slot, its
			// FavorCount takes SetFavor's return value, and the favor data is saved. With no
			// unlocked ship either, 1 is returned.
			List<MainShipInfo> mainships = this.Inventory.MainShipList;
			for (i = 0; i < mainships.Count; ++i)
			{
				if (!mainships[i].IsLocked)
				{
					mainships[i].FavorCount = Global.FavorDataMng.SetFavor(mainships[i].Idx);
					idx = mainships[i].Idx;
					Global.FavorDataMng.SaveData();
					break;
				}
			}
		}
		return idx;
	}

	/// <summary>
	/// Deletes the stored keys for favor lists 0, 1 and 2 only.
	/// </summary>
	public void DeleteFavorData()
	{
		for (int i = 0; i < 3; ++i)
		{
			DataSerializeMgr.DeleteKey(string.Format("FavorList_{0}", i));
		}
	}
	#endregion

	#region Cache Data
	/// <summary>
	/// Looked up anew from the inventory on each read; a missing index logs an error and returns
	/// null, which GetCurrentShipsATK turns into -1.
	/// </summary>
	public MainShipInfo CurrentMainShip
	{
		get
		{
			MainShipInfo info = this.Inventory.FindMainShip(MainShipIdx);
			if (info == null)
			{
				Debug.LogError(string.Format("주력 우주선을 찾을 수 없음. idx({0})", MainShipIdx));
			}
			return info;
		}

		set
		{
			// A ship not yet in the inventory is added before its index is stored, so a later get
			// finds it. A null value throws here.
			if (this.Inventory.FindMainShip(value.Idx) == null)
			{
				Debug.LogError(string.Format("주력 우주선을 찾을 수 없음. idx({0}, id({1})", value.Idx, value.Id));
				this.Inventory.Add(value);
			}

			MainShipIdx = value.Idx;
		}
	}

	public SubShipInfo CurrentSub
	{
		get
		{
			return this.Inventory.FindSubShip(SubShipIdx);
		}

		set
		{
			// Setting null stores index 0. A ship not in the inventory is only logged; its index
			// is stored anyway, so the getter will then return null.
			if (value != null)
			{
				if (this.Inventory.FindSubShip(value.Idx) == null)
					Debug.LogError(string.Format("보조 우주선을 찾을 수 없음. idx({0}, id({1})", value.Idx, value.Id));

				SubShipIdx = value.Idx;
			}
			else
				SubShipIdx = 0;
		}
	}
	#endregion

	public string TodayBoss { get; set; }
	public string SeasonBoss { get; set; }

	public int HellModeMaxLevel { get; set; }
	public int HellModeCurrentLevel { get; set; }

	public bool IsHellModeNewLevel { get; set; }
	public bool IsHellStageClear { get; set; }

	#region Promotion data

	public bool DidShowCyronexPromotion { get; set; }

	#endregion

	/// <summary>
	/// Star count for one story stage; the constructor sets -1, which IsFirstPassStageByIdx reads
	/// as no recorded stars.
	/// </summary>
	public class StoryStage_AwardStarNum
	{
		private SafeInt storyAwardStarNum_stage = new SafeInt();

		public StoryStage_AwardStarNum()
		{
			StoryAwardStarNum_stage = -1;
		}

		public int StoryAwardStarNum_stage
		{
			set { storyAwardStarNum_stage.Set(value); }
			get { return storyAwardStarNum_stage.Get(); }
		}
	}

	/// <summary>
	/// Plain record with a star count and a passed value; the constructor leaves both at 0.
	/// </summary>
	public class StoryStageInfo
	{
		public int nStageAwardStar;
		public int nPassed;
		public StoryStageInfo()
		{
		}
	}
}
