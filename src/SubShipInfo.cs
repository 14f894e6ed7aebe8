public class SubShipInfo
{
	public int 	Idx { get; set;}

	public int	Id { get; set; }							// 인덱스.

	public int	LevelId { get; set; }

	public bool	IsLocked { get; set; }						// 락 여부.
	
	public QDataSubAbility Detail {							// 세부 정보.
		// Looked up again on each access, not cached.
		get { return QGameDataMgr.Get.FindSubAbilityData(Id); }
	}
	public QDataUpGradeSub UpgradeData {					// 업그레이드 데이터
		get { return QGameDataMgr.Get.FindUpgradeSubData(LevelId); }
	}

	/// <summary>
	/// Zero NextUpgrade means there is no next level.
	/// </summary>
	public bool IsMaxLevel {								// 최대 레벨
		get { return UpgradeData.NextUpgrade == 0; }
	}

	/// <summary>
	/// True for every level except 1.
	/// </summary>
	public bool IsPartsUpgrade {							// 파츠 업그레이드 여부.
		get { return !( UpgradeData.Level==1 ); }
	}
}
