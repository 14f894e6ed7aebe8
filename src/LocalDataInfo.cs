using System;

// The parts of the local save (LocalData, PlayerPrefs "LocalGameData_0129", written with LitJson),
// which PlayerInfo reads as LocalPlayerInfo / LocalGameInfo / LocalBaseInfo. MainFlightInfo and
// SubFlightInfo are also the flight records of the server's replies (RES_INIT and others).

public class LocalPlayerInfo
{
	public string userid;
	public int mainShipIdx;
	public int subShipIdx;
	public int subShipIdx_Equip;
	public int Core;
	public int Crystal;
}

public class LocalGameInfo
{
	public int score;
	public int combo;
	public int bossDestroyCount;
	public int enemyIndex;

	public int bossIndex;
	public int stageLevel;
	public int stageid;
	public int stagemax;
	public int MagneticRange;
	public int SaveShield;
	public int BombOn;
	public int SlowTime;
	public DateTime LastOpenBronzeTime;
	public DateTime LastOpenSilverTime;
	public DateTime LastOpenGoldTime;
	public DateTime FirstLoginTime;
	public DateTime LastLoginTime;
	public bool IsHaveBronze;
	public bool IsHaveSilver;
	public bool IsHaveGold;
	public bool IsHaveSupremePlane;
	public int SuccessiveLoginDays;
	public bool IsFirstGacha;

	//튜토리얼 True: 튜토리얼 처리함. False : 튜토리얼 처리 안함
	public bool isCompTiroTutorial;			//In게임 튜토리얼
	public bool isCompUpgradeTutorial;		//Shop에서 업그레이드 튜토리얼
	public bool isCompDemonstrationTut;		//게임시작: 데모 튜토리얼
	public bool isCompQueueTut;
	public bool isBuyBronzeForQueueTut;		//브론즈 박스 사고나서 튜토리얼 보여주기

	//게임시작 Resume or Retart pay
	public bool isCompSomeStagePopPayPackage;	

	public bool isFirstBuy_MinCrystal;
	public bool isFirstBuy_MidCrystal;
	public bool isFirstBuy_MaxCrystal;

	public bool isNov_DisCount_Crystal;
	public bool isNov_DisCount_Gold;

	public int vipLevel;

	public int FightGuideStep;

	public bool isFirstBeShoot;	//처음 비행기가 폭파당하였는지
	public bool isCompDemonstrationTut_New;	//데모 시작시 비주얼 튜토리얼
}

public class LocalBaseInfo
{
	public int nIsFirstLogin;
	public DateTime LoginTime;
	public DateTime LastOpenBoxTime;
}

public class MainFlightInfo
{
	public int IDX;
	public int FlightID;
	public int WeaponLevelID;
	public int AbilityLevelID;
	public int BombLevelID;
	public bool IsLocked;
	public int leftparts;
	public int rightparts;
	public DateTime CreateTime;	// set when the server (or the offline reply) makes the flight
}

public class SubFlightInfo
{
	public int IDX;			
	public int FlightID;
	public int LevelID;
	public bool IsLocked;
	public DateTime CreateTime;
}
