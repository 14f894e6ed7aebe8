/*
 * Drives the player's add-shot sub weapon. It reads a QDataWeaponAddShot record chosen by the main
 * ship and its weapon parts level, then copies the record's type, count, cooldown, damage,
 * collider size and sprite name into fields. Update fires on a timer. InitSubWeaponData, which
 * Start runs unless it already ran, or SetAddShotData must fill those fields first, and only
 * InitSubWeaponData fills the target and GrenadeDir aim tables. Update reloads the record when the
 * ship's parts level changes. ShotSubBullet sends each volley to a per-type pattern method, which
 * spawns bullets through Global.PrefabMgr at the SubGunPos points and stamps each PlayerSubBullet
 * with the cached values.
 */
using System.Collections.Generic;
using UnityEngine;


public class SubWeaponEquip : MonoBehaviour 
{
	//Player sub weapon gun position
	public Transform GunPos;

	//Gun Pos
	public Transform[] SubGunPos;

	/// <summary>
	/// Bullets per volley, taken from the record's ShotCount. SideShot, BombShot and ReturnShot
	/// overwrite it before firing, and ChangeSubBulletLevel resets it.
	/// </summary>
	[HideInInspector]
	public int BulletCount;

	/// <summary>
	/// Seconds since the last volley. Update fires once this exceeds fireInterval and then sets it
	/// back to zero.
	/// </summary>
	private float CurrentTime;

	/*---------------------------
	 *         Bullets
	 *--------------------------*/
	//Origin Bullet
	public GameObject Bullet;

	//Current Bullet
	public GameObject CurrentBullet;

	//Current Bullet Instance
	public GameObject CurrentBulletInstance;

	//Current Sub Weapon Level
	public int StartBulletLevel;
	/// <summary>
	/// Parts level the cached record was loaded for. Update compares it with the live ship's level
	/// to decide when to reload.
	/// </summary>
	public int CurrentBulletLevel;
	public int MaxBulletLevel;

	//SubWeapon Type
	PLAYER_SUBWEAPON_TYPE SubWeaponType;

	//Player weapon StateType
	Weapon.WEAPON_STATE weaponState;

	/// <summary>
	/// ShotSubBullet sets this to Laser for the two laser types, and nothing here sets it back.
	/// </summary>
	public Weapon.WEAPON_FIRE_TYPE weapontype;

	public QDataWeaponAddShot WeaponAddShotdata;

	/// <summary>
	/// Its Id and weapon parts level select the record. In MainGameScene it is taken from
	/// Global.PlayerInfo when left unset.
	/// </summary>
	public MainShipInfo currentMainSHip;

	/// <summary>
	/// Cached copies of the current record, handed to every spawned PlayerSubBullet. myShotDamage
	/// already includes the in-game parts bonus.
	/// </summary>
	PLAYER_SUBWEAPON_TYPE myShotType;
	int myShotDamage;
	float myShotColliderSize;
	int myShotBulletCount;
	string myshotFX;

	/// <summary>
	/// When set, the ship's own record is replaced by the one named by its SupportShotID and
	/// support level.
	/// </summary>
	public bool isGrageR_AddShot = false;

	/// <summary>
	/// Set once InitSubWeaponData completes, so a call made before Start keeps Start from running
	/// it again.
	/// </summary>
	bool bDataInited = false;

	private void Start()
	{
		if (bDataInited == false)
		{
			InitSubWeaponData();
		}
	}

	public void InitSubWeaponData()
	{
		// The record is looked up only in MainGameScene. In other scenes WeaponAddShotdata must
		// already be assigned, or the method returns early and leaves bDataInited false.
		if (Application.loadedLevelName == "MainGameScene")
		{
			if (currentMainSHip == null)
			{
				currentMainSHip = Global.PlayerInfo.GameInfo.CurrentMainShip;
			}

			CurrentBulletLevel = currentMainSHip.Weapon.Detail.PartsLevel;

			WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(currentMainSHip.Id, CurrentBulletLevel);

			if (isGrageR_AddShot)
			{
				QDataWeaponAddShot R_AddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(currentMainSHip.Id, CurrentBulletLevel);
				// Both lookups use the same id and level, so the support level is read from that
				// same record.
				WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(R_AddShotdata.SupportShotID, WeaponAddShotdata.SupportShotLevel);
			}
		}

		// With no record none of the steps below run, so the type, count and aim tables stay
		// unset.
		if (WeaponAddShotdata == null)
		{
			return;
		}

		//Setting a sub weapon type
		StartBulletLevel = CurrentBulletLevel;

		MatchingShotType(WeaponAddShotdata.ShotType);

		myShotBulletCount = WeaponAddShotdata.ShotCount;

		BulletCount = myShotBulletCount;

		CurrentBullet = Bullet;

		// This reloads the record in MainGameScene, preferring a Huntress parts override. It then
		// applies the cooldown and damage bonuses and fills the cached shot fields.
		ChangeSubBulletLevel();

		// Aim directions: index 0 is straight ahead, and odd and even indices spread 0.2 and 0.4
		// units left and right. Side patterns read indices 1 to BulletCount, so BulletCount must
		// stay below 5 there.
		target[0] = new Vector3(0f, 0f, 1f);
		target[1] = new Vector3(-0.2f, 0f, 1f);
		target[2] = new Vector3(0.2f, 0f, 1f);
		target[3] = new Vector3(-0.4f, 0f, 1f);
		target[4] = new Vector3(0.4f, 0f, 1f);

		// Slight left and right spreads, used only by Grenade on its delayed second pair.
		GrenadeDir[0] = new Vector3(-0.1f, 0f, 1f);
		GrenadeDir[1] = new Vector3(0.1f, 0f, 1f);

		bDataInited = true;
	}

	/// <summary>
	/// Seconds between volleys, recomputed by SetAddShotCoolTime.
	/// </summary>
	public float fireInterval = 1.0f;

	public void SetAddShotData(int PlaneID, GameObject mBullet)
	{
		// Switches to another plane id's record and a new bullet prefab, then recomputes cooldown,
		// damage and the cached fields. currentMainSHip must already be set, and this path neither
		// fills the aim tables nor sets bDataInited.
		CurrentBulletLevel = currentMainSHip.Weapon.Detail.PartsLevel;

		WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(PlaneID, CurrentBulletLevel);

		if (WeaponAddShotdata == null)
		{
			Debug.LogError("SubWeaponEquip : AddShot PartsAbility Id is not find : " + PlaneID);
			return;
		}

		StartBulletLevel = CurrentBulletLevel;

		MatchingShotType(WeaponAddShotdata.ShotType);

		Debug.Log(">>>>>>>>>>>>>>>>SetParts AddShot ShotType : " + SubWeaponType);

		myShotBulletCount = WeaponAddShotdata.ShotCount;

		BulletCount = myShotBulletCount;

		Bullet = mBullet;

		CurrentBullet = Bullet;

		SetAddShotCoolTime();

		myShotType = WeaponAddShotdata.ShotType;
		myShotBulletCount = WeaponAddShotdata.ShotCount;
		BulletCount = myShotBulletCount;
		SetAddShotDamage();
		myShotColliderSize = WeaponAddShotdata.ColliderSize;
		myshotFX = WeaponAddShotdata.ShotFX;
	}

	public void SetAddShotCoolTime()
	{
		// ShotCooltime is in hundredths of a second, and the parts bonus is a percentage added on
		// top. For example, 150 with AddShotCoolTimeIncrease 20 gives 1.5 + 1.5 × 0.2 = 1.8
		// seconds, and a negative bonus shortens the interval.
		fireInterval = (float)WeaponAddShotdata.ShotCooltime / 100f;

		if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null)
		{
			float CoolTimeIdDecrease = Global.PlayerInfo.GameInfo.InGamePartsInfo.AddShotCoolTimeIncrease * 0.01f;

			fireInterval = fireInterval + fireInterval * CoolTimeIdDecrease;
		}
	}

	
	public void SetAddShotDamage()
	{
		// The parts bonus is a percentage, truncated to an int. For example, ShotDamage 45 with
		// AddShotDamage 10 gives 45 + (int)4.5 = 49.
		myShotDamage = WeaponAddShotdata.ShotDamage;

		if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null)
		{
			float addShotIncreaseId = Global.PlayerInfo.GameInfo.InGamePartsInfo.AddShotDamage * 0.01f;

			myShotDamage = myShotDamage + (int)(myShotDamage * addShotIncreaseId);
		}
	}


	//AddShot Equipped when parts level up event
	//Level-Up messages + data changing
	void ChangeSubBulletLevel()
	{
		// Outside MainGameScene the record already held is kept, and only the derived values below
		// are refreshed.
		if (Application.loadedLevelName == "MainGameScene")
		{
			CurrentBulletLevel = currentMainSHip.Weapon.Detail.PartsLevel;

			// A nonzero id from installed Huntress parts replaces the ship's own id in the lookup.
			int HuntressPlaneId = currentMainSHip.HasInstalledAddShotChangeTo_HuntressParts();

			if (HuntressPlaneId != 0)
			{
				WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(HuntressPlaneId, CurrentBulletLevel);
			}
			else
			{
				WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(currentMainSHip.Id, CurrentBulletLevel);
			}


			if (isGrageR_AddShot)
			{
				QDataWeaponAddShot R_AddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(currentMainSHip.Id, CurrentBulletLevel);
				WeaponAddShotdata = QGameDataMgr.Get.FindWeaponAddShotData(R_AddShotdata.SupportShotID, R_AddShotdata.SupportShotLevel);
			}
		}

		// From here on WeaponAddShotdata must be non-null.
		SetAddShotCoolTime();

		// SubWeaponType, which selects the fire pattern, is set only by MatchingShotType. This
		// method updates myShotType but not SubWeaponType.
		myShotType = WeaponAddShotdata.ShotType;
		myShotBulletCount = WeaponAddShotdata.ShotCount;
		BulletCount = myShotBulletCount;
		SetAddShotDamage();
		myShotColliderSize = WeaponAddShotdata.ColliderSize;
		myshotFX = WeaponAddShotdata.ShotFX;

		// Only the two 2D sprite types swap their sprite here. The 3D types rebuild their visual
		// per bullet in VisualChange.
		if (SubWeaponType == PLAYER_SUBWEAPON_TYPE.SideShot ||
			SubWeaponType == PLAYER_SUBWEAPON_TYPE.HomingShot)
		{
			VisualChange2DTexture();
		}
	}

	//=================================
	// 3D SubWeapon visualchange
	//=================================
	void VisualChange()
	{
		// Clears the children of the just-spawned instance, then attaches one visual for the level
		// band. Children are destroyed while walking by index, and Unity defers Destroy to the end
		// of the frame, so the child count stays stable during the loop.
		for (int i = 0; i < CurrentBulletInstance.transform.childCount; i++)
		{
			Transform child = CurrentBulletInstance.transform.GetChild(i);

			if (null == child)
			{
				continue;
			}

			Destroy(child.gameObject);
		}

		int bulletLevel = 0;

		// WiperLaser has three bands: below 5, below 9, and the rest. Other types have four: below
		// 5, below 8, below 11, and 11 and up. At level 8, WiperLaser gets band 2 and the others
		// get band 3.
		if (SubWeaponType == PLAYER_SUBWEAPON_TYPE.WiperLaser)
		{
			if (CurrentBulletLevel < 5)
			{
				bulletLevel = 1;
			}
			else if (CurrentBulletLevel < 9)
			{
				bulletLevel = 2;
			}
			else
			{
				bulletLevel = 3;
			}
		}
		else
		{
			if (CurrentBulletLevel < 5)
			{
				bulletLevel = 1;
			}
			else if (CurrentBulletLevel < 8)
			{
				bulletLevel = 2;
			}
			else if (CurrentBulletLevel < 11)
			{
				bulletLevel = 3;
			}
			else if (CurrentBulletLevel >= 11)
			{
				bulletLevel = 4;
			}
		}

		// bulletLevel is 1-based, so the Bullet prefab's BulletVisual array needs an entry for the
		// highest band reached.
		GameObject visualBullet = Global.PrefabMgr.EnemySpawn(
				Bullet.GetComponent<PlayerSubBullet>().BulletVisual[bulletLevel - 1].transform);

		// The position is zeroed before parenting, and then a local offset of one unit down is
		// applied under the bullet.
		visualBullet.transform.position = new Vector3(0f, 0f, 0f);

		visualBullet.transform.parent = CurrentBulletInstance.transform;

		visualBullet.transform.localPosition = new Vector3(0f, -1f, 0f);

	}

	void VisualChange2DTexture()
	{
		// Changes the Sprite child of the CurrentBullet prefab itself, not a spawned instance,
		// using the sprite name in myshotFX.
		tk2dSprite SetSprite = CurrentBullet.transform.FindChild("Sprite").GetComponent<tk2dSprite>();

		if (SetSprite)
		{
			string currentSpriteName;

			currentSpriteName = myshotFX;

			SetSprite.spriteId = SetSprite.GetSpriteIdByName(currentSpriteName);
			SetSprite.gameObject.transform.position = new Vector3(0f, -1f, 0f);
		}
	}

	private void Update()
	{
		if (CurrentBullet == null)
		{
			return;
		}

		// A record whose ShotFX is the string None turns firing off.
		if (myshotFX == "None")
		{
			return;
		}

		// Firing needs weaponState to be STATE_PLAY, which only SetWeaponState changes.
		if (!IsShotEnable)
		{
			return;
		}

		if (Application.loadedLevelName == "MainGameScene")
		{
			// A parts level-up on the live ship reloads the record before the timer runs.
			if (CurrentBulletLevel != Global.PlayerInfo.GameInfo.CurrentMainShip.Weapon.Detail.PartsLevel)
			{
				ChangeSubBulletLevel();
			}
		}


		if (Application.loadedLevelName == "MainGameScene")
		{
			// In stream mode the timer is paused rather than reset, so CurrentTime keeps its
			// value.
			if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.IsStreamMode == true)
			{
				return;
			}
		}

		CurrentTime += Time.deltaTime;

		// At most one volley fires per frame, and any time beyond fireInterval is dropped when
		// CurrentTime resets.
		if (CurrentTime > fireInterval)
		{
			ShotSubBullet();
			CurrentTime = 0f;
		}
	}

	public Vector3[] target = new Vector3[5];
	private Vector3[] GrenadeDir = new Vector3[2];

	public void ShotSubBullet()
	{
		// Types without a case fire nothing. Several patterns fire one pair now and, when
		// BulletCount allows, schedule the second pair by method name through Invoke.
		switch (SubWeaponType)
		{
		case PLAYER_SUBWEAPON_TYPE.SideShot:
			SideShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.HomingShot:
			TargetShot(false);
			break;
		case PLAYER_SUBWEAPON_TYPE.Grenade:
			GrenadeShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.LineGrenade:
			LineGrenadeShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.Missile:
			LineShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.HomingMissile:
			GuideShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.BomeShot:
			BombShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.Laser:
			weapontype = Weapon.WEAPON_FIRE_TYPE.Laser;
			LaserShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.Frisbee:
			ReturnShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.Reflection:
			ReflectShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.BeamTrail:
			SinCurveShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.SideShot_R:
			SaverRShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.HomingShot_R:
			TargetShot(true);
			break;
		case PLAYER_SUBWEAPON_TYPE.WiperLaser:
			weapontype = Weapon.WEAPON_FIRE_TYPE.Laser;
			WiperLaserShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.Janus:
			JanusShot();
			break;
		case PLAYER_SUBWEAPON_TYPE.ShieldLauncher:
			ShieldLauncher();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// True while the next call is a first volley. The paired patterns clear it when they schedule
	/// the second half, and set it again after the second half or when no second half is due.
	/// </summary>
	private bool DelayShot = true;
	/// <summary>
	/// Only ShieldLauncher reads this. The other paired patterns wait a fixed 0.5 seconds.
	/// </summary>
	public float SecondShotInterval = 0.5f;

	void MatchingShotType(PLAYER_SUBWEAPON_TYPE ShotType)
	{
		SubWeaponType = ShotType;
	}

	void ShotByBullet(bool isSide)
	{
		// With BulletCount 4, bullets 1 to 4 use gun points 0, 1, 2 and 3 with ShotIndex 0 to 3. A
		// fifth bullet reuses point 2 with ShotIndex 2. With isSide, bullet i aims along
		// target[i]; otherwise every bullet goes straight.
		for (int i = 1; i <= BulletCount; i++)
		{
			int downDepthNum = i - 1;

			Quaternion quaternion = Quaternion.LookRotation(target[isSide ? i : 0]);

			int GunPosIndex = i % 2 == 1 ? 0 : 1;
			Vector3 GunPos = SubGunPos[GunPosIndex].position;
			if (i >= 3)
			{
				if (i % 2 == 1)
				{
					downDepthNum = 2;
					GunPos = SubGunPos[2].position;
				}
				else
				{
					downDepthNum = 3;
					GunPos = SubGunPos[3].position;
				}
			}

			// Flattens the spawn point onto the y = 0 play plane.
			GunPos.y = 0;

			// This path spawns with position and rotation through PrefabMgr.Spawn and does not
			// call VisualChange.
			CurrentBulletInstance = Global.PrefabMgr.Spawn(CurrentBullet.gameObject, GunPos, quaternion);

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			playerSubBullet.dir = target[isSide ? i : 0];
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;
			playerSubBullet.ShotIndex = downDepthNum;
		}
	}

	void ShotByBulletDelay(bool isSide, string FuncName, bool is3dVisual)
	{
		// Fires one pair from gun points 0 and 1, or from 2 and 3 on the delayed call. When
		// BulletCount is 4, the first call schedules FuncName 0.5 seconds later, and that call
		// sees DelayShot false, fires the second pair and restores the flag.
		for (int i = 1; i <= 2; i++)
		{
			Quaternion quaternion = Quaternion.LookRotation(target[isSide ? i : 0]);

			CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

			VisualChange();

			if (DelayShot)
			{
				CurrentBulletInstance.transform.position =
					new Vector3(SubGunPos[i - 1].position.x, 0f, SubGunPos[i - 1].position.z);

				CurrentBulletInstance.transform.rotation = quaternion;
			}
			else
			{
				CurrentBulletInstance.transform.position =
					new Vector3(SubGunPos[i + 1].position.x, 0f, SubGunPos[i + 1].position.z);

				CurrentBulletInstance.transform.rotation = quaternion;
			}

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			// Grenade flies straight on the first pair and spreads by GrenadeDir on the second.
			// Other types follow target[1] and target[2] when isSide, or go straight.
			if (SubWeaponType == PLAYER_SUBWEAPON_TYPE.Grenade)
			{
				if (!DelayShot)
				{
					playerSubBullet.transform.rotation = Quaternion.LookRotation(GrenadeDir[i - 1]);

					playerSubBullet.dir = GrenadeDir[i - 1];
				}
				else
				{
					playerSubBullet.transform.rotation = Quaternion.LookRotation(target[0]);

					playerSubBullet.dir = target[0];
				}
			}
			else
			{
				playerSubBullet.dir = target[isSide ? i : 0];
			}
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;
			playerSubBullet.mParentPlaneObj = gameObject;
		}

		if (BulletCount == 4 && DelayShot)
		{
			Invoke(FuncName, 0.5f);

			DelayShot = false;
		}
		else
		{
			DelayShot = true;
		}
	}

	void SideShot()
	{
		// Forces two bullets, aimed along target[1] and target[2].
		BulletCount = 2;

		ShotByBullet(true);
	}

	void TargetShot(bool is3dVisual)
	{
		// Each bullet aims at an Enemy-tagged object's position, and once bullets outnumber
		// enemies the first enemy is reused. With no enemies nothing fires. dirs has four slots,
		// so BulletCount must not exceed 4.
		GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");

		List<GameObject> targetList = new List<GameObject>();

		Vector3[] dirs = new Vector3[4];

		foreach (GameObject obj in targets)
		{
			// Collection stops at the first null entry.
			if (obj == null)
			{
				break;
			}

			targetList.Add(obj);
		}

		if (targetList.Count == 0)
		{
			return;
		}

		for (int i = 0; i < BulletCount; i++)
		{
			Vector3 tpos = new Vector3();

			if (i >= targetList.Count)
			{
				if (targetList.Count >= 1)
				{
					tpos = targets[0].transform.position;
				}
			}
			else
			{
				tpos = targets[i].transform.position;
			}

			Vector3 dir = tpos - transform.position; // vector from this object towards the target location
			dir.Normalize();

			dirs[i] = dir;
		}

		for (int i = 1; i <= BulletCount; i++)
		{
			if (targetList.Count == 0)
			{
				break;
			}

			Quaternion quaternion = Quaternion.LookRotation(dirs[i - 1]);

			CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

			if (is3dVisual)
			{
				VisualChange();
			}

			// Odd bullets leave from gun point 0 and even bullets from point 1.
			int GunPosIndex = i % 2 == 1 ? 0 : 1;

			CurrentBulletInstance.transform.position =
				new Vector3(SubGunPos[GunPosIndex].position.x, 0f, SubGunPos[GunPosIndex].position.z);

			CurrentBulletInstance.transform.rotation = quaternion;

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			playerSubBullet.dir = dirs[i - 1];
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;
		}
	}
	
	void SinCurveShot()
	{
		ShotByBulletDelay(true, "SinCurveShot", true);
	}

	void SaverRShot()
	{
		ShotByBulletDelay(true, "SaverRShot", true);
	}

	void LineShot()
	{
		ShotByBulletDelay(false, "LineShot", false);
	}

	void GuideShot()
	{
		ShotByBullet(true);
	}

	void LineGrenadeShot()
	{
		ShotByBulletDelay(false, "LineGrenadeShot", true);
	}

	void GrenadeShot()
	{
		ShotByBulletDelay(true, "GrenadeShot", true);
	}

	void BombShot()
	{
		// Forcing four bullets means every call fires a straight pair and schedules a second pair
		// from gun points 2 and 3.
		BulletCount = 4;

		ShotByBulletDelay(false, "BombShot", false);
	}

	void LaserShot()
	{
		ShotByBulletDelay(false, "LaserShot", true);
	}

	void ReturnShot()
	{
		// Same four-bullet split as BombShot, but with the side spreads target[1] and target[2].
		BulletCount = 4;

		ShotByBulletDelay(true, "ReturnShot", false);
	}

	void ReflectShot()
	{
		// A wide pair about 42 degrees left and right of forward. Both halves of a four-bullet
		// volley leave from gun points 0 and 1.
		Vector3[] dirs = new Vector3[2];

		dirs[0] = new Vector3(-0.9f, 0f, 1f);
		dirs[1] = new Vector3(0.9f, 0f, 1f);

		for (int i = 1; i <= 2; i++)
		{
			Quaternion quaternion = Quaternion.LookRotation(dirs[i - 1]);

			CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

			VisualChange();

			int GunPosIndex = i % 2 == 1 ? 0 : 1;

			CurrentBulletInstance.transform.position =
				new Vector3(SubGunPos[GunPosIndex].position.x, 0f, SubGunPos[GunPosIndex].position.z);

			CurrentBulletInstance.transform.rotation = quaternion;

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			playerSubBullet.dir = dirs[i - 1];
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;
		}

		if (BulletCount == 4 && DelayShot)
		{
			Invoke("ReflectShot", 0.5f);

			DelayShot = false;
		}
		else
		{
			DelayShot = true;
		}
	}

	void WiperLaserShot()
	{
		// A narrower pair at ±0.3 that switches to gun points 2 and 3 on the delayed call. Each
		// laser is parented to this object so it moves with it, and its rotation is left to the
		// bullet, which reads dir.
		Vector3[] dirs = new Vector3[2];

		dirs[0] = new Vector3(-0.3f, 0f, 1f);
		dirs[1] = new Vector3(0.3f, 0f, 1f);

		for (int i = 1; i <= 2; i++)
		{
			Quaternion quaternion = Quaternion.LookRotation(dirs[i - 1]);

			CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

			VisualChange();

			int GunPosIndex = i % 2 == 1 ? 0 : 1;

			if (DelayShot)
			{
				CurrentBulletInstance.transform.position =
					new Vector3(SubGunPos[i - 1].position.x, 0f, SubGunPos[i - 1].position.z);
			}
			else
			{
				CurrentBulletInstance.transform.position =
					new Vector3(SubGunPos[i + 1].position.x, 0f, SubGunPos[i + 1].position.z);
			}

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			playerSubBullet.dir = dirs[i - 1];
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;

			playerSubBullet.transform.parent = gameObject.transform;
		}

		if (BulletCount == 4 && DelayShot)
		{
			Invoke("WiperLaserShot", 0.5f);

			DelayShot = false;
		}
		else
		{
			DelayShot = true;
		}
	}

	void JanusShot()
	{
		// A single straight bullet from this object's own position. It is scaled from
		// myShotColliderSize, doubled on x and z.
		CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

		VisualChange();

		var quaternion = Quaternion.LookRotation(new Vector3(0f, 0f, 1f));

		CurrentBulletInstance.transform.position = new Vector3(gameObject.transform.position.x, 0f, gameObject.transform.position.z);

		CurrentBulletInstance.transform.rotation = quaternion;

		PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

		playerSubBullet.dir = new Vector3(0f, 0f, 1f);
		playerSubBullet.ShotBulletCount = myShotBulletCount;
		playerSubBullet.ShotDamage = myShotDamage;
		playerSubBullet.transform.localScale = new Vector3(myShotColliderSize*2,myShotColliderSize,myShotColliderSize*2); //JanusCollider scaledown
		playerSubBullet.ShotColliderSize = myShotColliderSize;
		playerSubBullet.ShotType = myShotType;

	}

	void ShieldLauncher()
	{
		QSoundMgr.Get.Play( "Sound/Sound/WhiteSoul_AddShot_1_Obj", false);
		Vector3[] dirs;

		// BulletCount 1 fires one straight shot, and 2 fires a narrow pair. 3 fires a straight
		// shot, then a wide pair SecondShotInterval later. 4 fires a narrow pair, then a wide
		// pair. Other counts fire one straight shot.
		switch (BulletCount)
		{
			case 1:
				dirs = new Vector3[1];
				dirs[0] = new Vector3(0f, 0f, 1f);
				break;
			case 2:
				dirs = new Vector3[2];
				
				if (DelayShot)
				{
					dirs[0] = new Vector3(-0.15f, 0f, 0.9f);
					dirs[1] = new Vector3(0.15f, 0f, 0.9f);
				}
				break;
			case 3:
				if (DelayShot)
				{
					dirs = new Vector3[1];
					dirs[0] = new Vector3(0f, 0f, 1f);
				}
				else
				{
					dirs = new Vector3[2];
					dirs[0] = new Vector3(-0.4f, 0f, 0.6f);
					dirs[1] = new Vector3(0.4f, 0f, 0.6f);
				}
				break;
			case 4:
				dirs = new Vector3[2];

				if (DelayShot)
				{
					dirs[0] = new Vector3(-0.15f, 0f, 0.9f);
					dirs[1] = new Vector3(0.15f, 0f, 0.9f);
				}
				else
				{
					dirs[0] = new Vector3(-0.4f, 0f, 0.6f);
					dirs[1] = new Vector3(0.4f, 0f, 0.6f);
				}
				break;
			default:
				dirs = new Vector3[1];
				dirs[0] = new Vector3(0f, 0f, 1f);
				break;
		}

		for (int i = 1; i <= dirs.Length; i++)
		{
			Quaternion quaternion = Quaternion.LookRotation(dirs[i - 1]);

			CurrentBulletInstance = Global.PrefabMgr.EnemySpawn(CurrentBullet.transform);

			VisualChange();

			// A single shot leaves from GunPos. Pairs use SubGunPos 0 and 1, then 2 and 3 on the
			// delayed call.
			if (dirs.Length == 1)
			{
				CurrentBulletInstance.transform.position =
					new Vector3(GunPos.position.x, 0f, GunPos.position.z);

				CurrentBulletInstance.transform.rotation = quaternion;
			}
			else
			{
				if (DelayShot)
				{
					CurrentBulletInstance.transform.position =
						new Vector3(SubGunPos[i - 1].position.x, 0f, SubGunPos[i - 1].position.z);

					CurrentBulletInstance.transform.rotation = quaternion;
				}
				else
				{
					CurrentBulletInstance.transform.position =
						new Vector3(SubGunPos[i + 1].position.x, 0f, SubGunPos[i + 1].position.z);

					CurrentBulletInstance.transform.rotation = quaternion;

				}
			}

			PlayerSubBullet playerSubBullet = CurrentBulletInstance.GetComponent<PlayerSubBullet>();

			playerSubBullet.dir = dirs[i - 1];
			playerSubBullet.ShotBulletCount = myShotBulletCount;
			playerSubBullet.ShotDamage = myShotDamage;
			playerSubBullet.ShotColliderSize = myShotColliderSize;
			playerSubBullet.ShotType = myShotType;
		}

		if ((BulletCount == 3 || BulletCount == 4) && DelayShot)
		{
			Invoke("ShieldLauncher", SecondShotInterval);

			DelayShot = false;
		}
		else
		{
			DelayShot = true;
		}
	}

	void SetWeaponState(Weapon.WEAPON_STATE state)
	{
		weaponState = state;
	}

	bool IsShotEnable
	{
		get
		{
			// Update checks this before the level check and before advancing the fire timer.
			if (weaponState == Weapon.WEAPON_STATE.STATE_PLAY)
			{
				return true;
			}

			return false;
		}
	}
}
