/*
 * Keeps the player's saved progress as one object that LitJson turns into JSON, which is then
 * DES-encrypted, Base64-encoded and stored in PlayerPrefs under one key. LoadGameData reads that
 * string back, decrypts it and deserializes it, or builds starting values through InitDefault when
 * little or nothing is stored. Save goes the other way: it copies the live state in
 * Global.PlayerInfo and its Inventory into the m_ fields, then encrypts the result and writes it.
 * EncryptDES and DecryptDES share the static Keys array as IV, and both return their input
 * unchanged on any exception.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

using LitJson;

using System.Security.Cryptography;

public class LocalData
{
	/// <summary>
	/// Allocates every container so later code can index into it directly: 31 story stage slots,
	/// plus flight arrays sized by the member counts of MAIN_PLANE_TYPE and SUB_TYPE. The flight
	/// slots stay null until InitDefault or Save fills them.
	/// </summary>
	public LocalData()
	{
		m_BaseInfo = new LocalBaseInfo();
		m_partsDict = new Dictionary<string, int>();
		m_StoryStageInfo = new StoryStageInfo[31];
		for (int i=0; i<31; ++i)
		{
			m_StoryStageInfo[i] = new StoryStageInfo();
		}
		m_PlayerInfo = new LocalPlayerInfo();
		m_GameInfo = new LocalGameInfo();
		m_SubFlightInfo = new SubFlightInfo[Enum.GetValues(typeof(SUB_TYPE)).Length];
		m_MainFlightInfo = new MainFlightInfo[Enum.GetValues(typeof(MAIN_PLANE_TYPE)).Length];
	}

	//Save_0129 Data

	//게임 데이터 코딩 떄문에 고유 캐릭 상태값이 false가 될경우 다시 복구 하기 위한 변수
	public bool isComNewUEConvert = false;

	/// <summary>
	/// Main planes stored by position. InitDefault and Save write slots from 0 upward and never
	/// resize the array, so the source list or table must fit within the MAIN_PLANE_TYPE count.
	/// </summary>
	public MainFlightInfo[] m_MainFlightInfo;
	public SubFlightInfo[] m_SubFlightInfo;
	public StoryStageInfo[] m_StoryStageInfo;
	/// <summary>
	/// Maps a part Id, as a string, to its quantity. Save rebuilds it from scratch each time.
	/// </summary>
	public Dictionary<string, int> m_partsDict;
	public LocalPlayerInfo m_PlayerInfo;
	public LocalGameInfo m_GameInfo;
	public LocalBaseInfo m_BaseInfo;

	//Key로 사용하는 배열
	static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

	//암호화 키
	public static string keyss = "CHANGEME";

	public LocalPlayerInfo GetLocalPlayerInfo()
	{
		return (m_PlayerInfo);
	}

	public LocalGameInfo GetLocalGameInfo()
	{
		return (m_GameInfo);
	}

	public LocalBaseInfo GetLocalBaseInfo()
	{
		return(m_BaseInfo);
	}

	/// <summary>
	/// A stored string shorter than 100 characters counts as no save. This includes the empty
	/// string PlayerPrefs returns for a missing key. In that case, defaults are built and favorite
	/// data is cleared.
	/// </summary>
	public static LocalData LoadGameData()
	{
		string strData = PlayerPrefs.GetString("LocalGameData_0129");
		LocalData rls = new LocalData();
		if (strData.Length < 100) 
		{
			rls = new LocalData();
			rls.InitDefault();
			Global.PlayerInfo.DeleteFavorData();
		}
		else
		{
			string key = "KEY_PLACEHOLDER";

			// The key is SkyNetSDKController.g1 followed by g2; the literal assigned above is
			// always replaced.
			key = SkyNetSDKController.g1 + SkyNetSDKController.g2;

			//여기서 DES 변환을 이미 했는지 검사한다.
			if (Global.PlayerInfo.IsCompDESConvert == true)
			{
				//8자리 넘어가더라도  변환했으면 그대로 진행
				while (key.Length < 8)
					key = key + "9";
			}

			// The key is padded with '9' only once the conversion flag is set, which matches Save,
			// where padding always runs; for example, a 5-character key gains "999". If decryption
			// throws, DecryptDES returns the stored text itself, and JsonMapper parses that.
			string dec = DecryptDES(strData, key);
			rls = JsonMapper.ToObject<LocalData>(dec);
		}
		return (rls);
	}

	/// <summary>
	/// Resets player and game info to starting values and seeds the flight arrays from the data
	/// tables. It relies on the constructor having created m_BaseInfo and filled every
	/// m_StoryStageInfo slot.
	/// </summary>
	void InitDefault()
	{
		m_PlayerInfo = new LocalPlayerInfo();
		m_GameInfo = new LocalGameInfo();

		m_PlayerInfo.Core = 1500;
		m_PlayerInfo.Crystal = 0;
		m_PlayerInfo.mainShipIdx = 1;
		m_PlayerInfo.subShipIdx = 0;
		m_PlayerInfo.subShipIdx_Equip = 0;


		m_GameInfo.stagemax = 1;
		m_GameInfo.stageid = 1;
		m_GameInfo.stageLevel = 1;

		m_BaseInfo.LoginTime = DateTime.Now;
		m_BaseInfo.nIsFirstLogin = 0;
		m_BaseInfo.LastOpenBoxTime = System.DateTime.Now; 

		for (int i = 0; i < 31; i++ )
		{
			// -1 marks each stage as not yet open, following the StoryStageInfo field comment.
			m_StoryStageInfo[i].nStageAwardStar = -1;
		}

		DataTableType tTable = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);

		int nCount = 0;

		// Rows go in the order the table yields its keys, with IDX equal to position plus one.
		// Every plane starts locked with its weapon, ability and bomb levels at the table's base
		// level, except plane 1002, which starts unlocked. More rows than MAIN_PLANE_TYPE members
		// would run past the array.
		foreach (int key in tTable.Keys)
		{
			QDataPlaneAbility pAbility = QGameDataMgr.Get.FindPlaneAbilityData(key);
			m_MainFlightInfo[nCount] = new MainFlightInfo();

			m_MainFlightInfo[nCount].FlightID = pAbility.PlaneID;
			m_MainFlightInfo[nCount].IDX = nCount + 1;
			m_MainFlightInfo[nCount].IsLocked = true;
			m_MainFlightInfo[nCount].WeaponLevelID = pAbility.UpgradeBase;
			m_MainFlightInfo[nCount].AbilityLevelID = pAbility.UpgradeBase;
			m_MainFlightInfo[nCount].BombLevelID = pAbility.UpgradeBase;

			if ( pAbility.PlaneID == 1002 )
			{
				m_MainFlightInfo[nCount].IsLocked = false;
			}

			nCount++;
		}

		DataTableType tTableSub = QGameDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);

		nCount = 0;

		foreach (int key in tTableSub.Keys)
		{
			QDataSubAbility pSubAbility = QGameDataMgr.Get.FindSubAbilityData(key);

			// Only base entries take a slot and advance nCount, so IDX counts base subs alone. For
			// example, if the base subs come as 100 then 101, sub 101 gets IDX 2 and becomes both
			// the current and the equipped sub index.
			if ( pSubAbility.IsBase == true )
			{
				m_SubFlightInfo[nCount] = new SubFlightInfo();

				m_SubFlightInfo[nCount].FlightID = pSubAbility.SubID;
				m_SubFlightInfo[nCount].IDX = nCount + 1;
				m_SubFlightInfo[nCount].IsLocked = true;
				m_SubFlightInfo[nCount].LevelID = pSubAbility.UpgradeBase;

				if( pSubAbility.SubID == 101 )
				{
					m_SubFlightInfo[nCount].IsLocked = false;
					m_PlayerInfo.subShipIdx = m_SubFlightInfo[nCount].IDX;
					m_PlayerInfo.subShipIdx_Equip = m_SubFlightInfo[nCount].IDX;
				}

				nCount++;
			}
		}

		// One timestamp is shared, so all three box timers and both login times start equal.
		DateTime lastOpenGachaBoxTime_GlobalTime = DateTime.Now;

		m_GameInfo.LastOpenBronzeTime = lastOpenGachaBoxTime_GlobalTime;
		m_GameInfo.LastOpenSilverTime = lastOpenGachaBoxTime_GlobalTime;
		m_GameInfo.LastOpenGoldTime = lastOpenGachaBoxTime_GlobalTime;
		m_GameInfo.FirstLoginTime = lastOpenGachaBoxTime_GlobalTime;
		m_GameInfo.LastLoginTime = lastOpenGachaBoxTime_GlobalTime;
		m_GameInfo.IsHaveBronze = false;
		m_GameInfo.IsHaveSilver = false;
		m_GameInfo.IsHaveGold = false;
		m_GameInfo.IsHaveSupremePlane = false;
		m_GameInfo.SuccessiveLoginDays = 1;
		m_GameInfo.IsFirstGacha = true;

		m_GameInfo.isCompTiroTutorial = false;
		m_GameInfo.isCompUpgradeTutorial = false;
		m_GameInfo.isCompDemonstrationTut = false;
		m_GameInfo.isCompQueueTut = false;
		m_GameInfo.isBuyBronzeForQueueTut = false;

		m_GameInfo.isCompSomeStagePopPayPackage = false;

		m_GameInfo.isFirstBuy_MinCrystal = false;
		m_GameInfo.isFirstBuy_MidCrystal = false;
		m_GameInfo.isFirstBuy_MaxCrystal = false;

		m_GameInfo.isNov_DisCount_Crystal = false;
		m_GameInfo.isNov_DisCount_Gold = false;

		m_GameInfo.BombOn = 1;
		m_GameInfo.SlowTime = 1;
		m_GameInfo.SaveShield = 1;

		m_GameInfo.vipLevel = 0;

		m_GameInfo.FightGuideStep = 0;

		m_GameInfo.isFirstBeShoot = false;

		m_GameInfo.isCompDemonstrationTut_New = false;

		isComNewUEConvert = false;
	}
	
	/// <summary>
	/// Takes a snapshot of Global.PlayerInfo into the fields, then writes the encrypted JSON. Ship
	/// lists are copied by position, so a list longer than its fixed array would overflow it.
	/// </summary>
	public void Save()
	{
		for (var n = 0; n < Global.PlayerInfo.Inventory.MainShipList.Count; n ++)
		{
			m_MainFlightInfo[n] = new MainFlightInfo();

			m_MainFlightInfo[n].IDX = Global.PlayerInfo.Inventory.MainShipList[n].Idx; 
			m_MainFlightInfo[n].FlightID = Global.PlayerInfo.Inventory.MainShipList[n].Id;
			m_MainFlightInfo[n].WeaponLevelID = Global.PlayerInfo.Inventory.MainShipList[n].Weapon.Id;
			m_MainFlightInfo[n].AbilityLevelID = Global.PlayerInfo.Inventory.MainShipList[n].Ability.Id;
			m_MainFlightInfo[n].BombLevelID = Global.PlayerInfo.Inventory.MainShipList[n].Bomb.Id;
			m_MainFlightInfo[n].IsLocked = Global.PlayerInfo.Inventory.MainShipList[n].IsLocked;

			PartsAbilityInfo part;
			// Only counts of 1 or 2 are handled: the first installed part goes to leftparts and
			// the second to rightparts. Any other count leaves both at the defaults of the new
			// MainFlightInfo.
			if( Global.PlayerInfo.Inventory.MainShipList[n].installedParts.Count > 0 )
			{
				int partsCount = Global.PlayerInfo.Inventory.MainShipList[n].installedParts.Count;
				switch( partsCount )
				{
				case 1:
					part = (PartsAbilityInfo)Global.PlayerInfo.Inventory.MainShipList[n].installedParts[0];
					m_MainFlightInfo[n].leftparts = part.Id;
					break;
				case 2:
					part = (PartsAbilityInfo)Global.PlayerInfo.Inventory.MainShipList[n].installedParts[0];
					m_MainFlightInfo[n].leftparts = part.Id;
					part = (PartsAbilityInfo)Global.PlayerInfo.Inventory.MainShipList[n].installedParts[1];
					m_MainFlightInfo[n].rightparts = part.Id;
					break;
				}
			}
		}

		for (int n = 0; n < Global.PlayerInfo.Inventory.SubShipList.Count; ++ n)
		{
			m_SubFlightInfo[n] = new SubFlightInfo();

			m_SubFlightInfo[n].IDX = Global.PlayerInfo.Inventory.SubShipList[n].Idx;
			m_SubFlightInfo[n].FlightID = Global.PlayerInfo.Inventory.SubShipList[n].Id;
			m_SubFlightInfo[n].LevelID = Global.PlayerInfo.Inventory.SubShipList[n].LevelId;
			m_SubFlightInfo[n].IsLocked = Global.PlayerInfo.Inventory.SubShipList[n].IsLocked;
		}

		// Rebuilt on each call. Dictionary.Add throws on a repeated key, so each part Id may
		// appear only once in PartsAbilityList.
		m_partsDict = new Dictionary<string, int>();

		foreach(PartsAbilityInfo p_data in Global.PlayerInfo.Inventory.PartsAbilityList)
		{
			m_partsDict.Add(p_data.Id.ToString(), p_data.Quantity);
		}
		
		m_PlayerInfo.Core = Global.PlayerInfo.Core;
		m_PlayerInfo.Crystal = Global.PlayerInfo.Crystal;
		m_PlayerInfo.mainShipIdx = Global.PlayerInfo.GetFavorFirstMainshipIdx();
		
		// The current sub index is stored as 0 when there is no current sub or when it is locked.
		if(Global.PlayerInfo.CurrentSub != null)
		{
			if (!Global.PlayerInfo.CurrentSub.IsLocked)
			{
				m_PlayerInfo.subShipIdx = Global.PlayerInfo.CurrentSub.Idx;
			}
			else
			{
				m_PlayerInfo.subShipIdx = 0;
			}
		}
		else
		{
			m_PlayerInfo.subShipIdx = 0;
		}

		m_PlayerInfo.subShipIdx_Equip = Global.PlayerInfo.SubShipIdx_Equip;

		// Best-run statistics always come from entry 1 of PlayerBestContinueInfoForMode, and the
		// score is cast down to int.
		m_GameInfo.score = (int)Global.PlayerInfo.PlayerBestContinueInfoForMode[1].score.GetSafty();
		m_GameInfo.combo = Global.PlayerInfo.PlayerBestContinueInfoForMode[1].combo.GetSafty();
		m_GameInfo.bossDestroyCount = Global.PlayerInfo.PlayerBestContinueInfoForMode[1].bossDestroyCount.GetSafty();
		m_GameInfo.enemyIndex = Global.PlayerInfo.PlayerBestContinueInfoForMode[1].enemyIndex.GetSafty();
		m_GameInfo.stageLevel = Global.PlayerInfo.PlayerBestContinueInfoForMode[1].stageLevel.GetSafty();
		// The four item counts come from stored store items and replace the starting values
		// InitDefault set.
		m_GameInfo.MagneticRange = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
		m_GameInfo.SaveShield = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
		m_GameInfo.BombOn = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
		m_GameInfo.SlowTime = Global.PlayerInfo.Inventory.FindStoreItemDataQuality(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SlowTime);

		m_BaseInfo.nIsFirstLogin = Global.PlayerInfo.IsFirstLogin;

		m_GameInfo.stageid = Global.PlayerInfo.nCurrentSelectStoryStageID;
		m_GameInfo.stagemax = Global.PlayerInfo.nPassMaxStoryStageID;

		m_GameInfo.LastOpenBronzeTime = Global.PlayerInfo.LastOpenBronzeTime;
		m_GameInfo.LastOpenSilverTime = Global.PlayerInfo.LastOpenSilverTime;
		m_GameInfo.LastOpenGoldTime = Global.PlayerInfo.LastOpenGoldTime;
		m_GameInfo.FirstLoginTime = Global.PlayerInfo.FirstLoginTime;
		m_GameInfo.LastLoginTime = Global.PlayerInfo.LastLoginTime;
		m_GameInfo.IsHaveBronze = Global.PlayerInfo.IsHaveBronze;
		m_GameInfo.IsHaveSilver = Global.PlayerInfo.IsHaveSilver;
		m_GameInfo.IsHaveGold = Global.PlayerInfo.IsHaveGold;
		m_GameInfo.IsHaveSupremePlane = Global.PlayerInfo.IsHaveSupremePlane;
		m_GameInfo.SuccessiveLoginDays = Global.PlayerInfo.SuccessiveLoginDays;
		m_GameInfo.IsFirstGacha = Global.PlayerInfo.IsFirstGacha;

		m_GameInfo.isCompTiroTutorial = Global.PlayerInfo.isCompTiroTutorial;
		m_GameInfo.isCompUpgradeTutorial = Global.PlayerInfo.isCompUpgradeTutorial;
		m_GameInfo.isCompDemonstrationTut = Global.PlayerInfo.isCompDemonstrationTut;
		m_GameInfo.isCompQueueTut = Global.PlayerInfo.isCompQueueTut;
		m_GameInfo.isBuyBronzeForQueueTut = Global.PlayerInfo.isBuyBronzeForQueueTut;

		m_GameInfo.isCompSomeStagePopPayPackage = Global.PlayerInfo.isCompSomeStagePopPayPackage;

		m_GameInfo.isFirstBuy_MinCrystal = Global.PlayerInfo.FirstBuy_MinCrystal;
		m_GameInfo.isFirstBuy_MidCrystal = Global.PlayerInfo.FirstBuy_MidCrystal;
		m_GameInfo.isFirstBuy_MaxCrystal = Global.PlayerInfo.FirstBuy_MaxCrystal;

		m_GameInfo.isNov_DisCount_Crystal = Global.PlayerInfo.Nov_DisCount_Crystal;
		m_GameInfo.isNov_DisCount_Gold = Global.PlayerInfo.Nov_DisCount_Gold;

		m_GameInfo.vipLevel = Global.PlayerInfo.vipLevel;


		m_GameInfo.FightGuideStep = Global.PlayerInfo.FightGuideStep;

		m_GameInfo.isFirstBeShoot = Global.PlayerInfo.isFirstBeShoot;

		m_GameInfo.isCompDemonstrationTut_New = Global.PlayerInfo.isCompDemonstrationTut_New;

		isComNewUEConvert = Global.PlayerInfo.isComNewUEConvert;

		// Copies all 31 award-star values, so the source array must hold at least 31 entries.
		for (int n = 0; n < 31; n++)
		 {
			m_StoryStageInfo[n].nStageAwardStar = Global.PlayerInfo.m_StoryStage_AwardStarNum[n].StoryAwardStarNum_stage;
		 }


		 //여기서 Json - DES 세팅작업
		 string lData = JsonMapper.ToJson(this);
		 string key = "KEY_PLACEHOLDER";

		 key = SkyNetSDKController.g1 +  SkyNetSDKController.g2;
		
		 //한번 변환하고 나면 세이브 여부를 코딩해줘서 변환 하지 않게 한다.
		 if (Global.PlayerInfo.IsCompDESConvert == false)
		 {
			 // The flag is set and persisted on the first Save, so every later LoadGameData pads
			 // the key the same way as the loop below.
			 Global.PlayerInfo.IsCompDESConvert = true;
			 Global.PlayerInfo.SaveDESConvertInfo();
		 }

		//8자리 넘어가더라도  변환했으면 그대로 진행
		while (key.Length < 8)
		 	key = key + "9";

		 // EncryptDES uses only the first 8 characters, and the padding guarantees there are at
		 // least 8; for example, a 10-character key is cut to its first 8.
		 string enc = EncryptDES(lData, key);

		 // This is the same key that LoadGameData reads.
		 PlayerPrefs.SetString("LocalGameData_0129", enc);
	}


	/// <summary>
	/// encryptString으로 제공된 문자열 값을 encryptKey로 제공된 비밀 키를 이용하여 DES 암호화 합니다.
	/// </summary>
	/// <param name="encryptString">암호화할 문자열 입니다.</param>
	/// <param name="encryptKey">암호화에 사용될 비밀키 입니다.</param>
	/// <returns>암호화 완료된 문자열을 리턴합니다.</returns>
	public static string EncryptDES(string encryptString, string encryptKey)
	{
		try
		{
			// DES needs an 8-byte key, and 8 characters give 8 bytes only when each is a single
			// byte in UTF-8.
			encryptKey = encryptKey.Substring(0, 8);
			byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey);
			// The IV is the shared static Keys array, so DecryptDES must use the same array to
			// read the output back.
			byte[] rgbIV = Keys;
			byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			// FlushFinalBlock writes the padded last block; without it, the Base64 output would
			// lack the final block.
			cStream.FlushFinalBlock();
			return Convert.ToBase64String(mStream.ToArray());
		}
		catch
		{
			// On any exception, such as a key under 8 characters, the plaintext is returned, and
			// Save would then store it unencrypted.
			return encryptString;
		}
	}

	/// <summary>
	/// decryptString 으로 제공된 문자열 값을 encryptKey로 제공된 비밀 키를 이용하여 DES 복호화 합니다.
	/// </summary>
	/// <param name="decryptString">복호화할 문자열 입니다.</param>
	/// <param name="decryptKey">복호화에 사용될 비밀키 입니다.</param>
	/// <returns>복호화 완료된 문자열을 리턴합니다.</returns>
	public static string DecryptDES(string decryptString, string decryptKey)
	{
		try
		{
			// Unlike EncryptDES, this method uses the key exactly as passed, without trimming it
			// to 8 characters.
			byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
			byte[] rgbIV = Keys;
			// Text that is not valid Base64 throws here, and the catch then returns the input
			// unchanged.
			byte[] inputByteArray = Convert.FromBase64String(decryptString);
			DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
			MemoryStream mStream = new MemoryStream();
			CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
			cStream.Write(inputByteArray, 0, inputByteArray.Length);
			cStream.FlushFinalBlock();
			return Encoding.UTF8.GetString(mStream.ToArray());
		}
		catch
		{
			return decryptString;
		}
	}


	/// <summary>
	/// One record per story stage; LocalData keeps 31 of them.
	/// </summary>
	public class StoryStageInfo
	{
		public int nStageAwardStar; //-1 false, 0: Open, 1~ :Award Star
	}

}
