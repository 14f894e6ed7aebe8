using UnityEngine;

/// <summary>
/// State holder and controller of the player's plane (on each plane prefab of
/// PlayerControlMgr.playerPrefabList). The plane is READY while PlayerDirection's entry animation
/// holds it; once let go it PLAYs: GameInfo.OnPlayerPlay starts weapons, input and spawning, and the
/// sub weapons and wing guns get STATE_PLAY. PlayerDamageHandler reports its death through
/// SetState(STATE_DEAD), which raises GameInfo.OnPlayerDied (a ghost plane first flies on for its ghost
/// time). It also spawns the wingmen, answers the stun and slow zone hits and the save shield, stops
/// and resumes the shots, sweeps the enemies when a boss falls, and wins a story stage when its last
/// boss is gone.
/// </summary>
public class PlayerBehavior : MonoBehaviour
{
	public enum PLAY_STATE
	{
		STATE_READY,
		STATE_PLAY,
		STATE_DEAD,
	}

	/// <summary>
	/// Plane type of this prefab; PlayerControlMgr picks the prefab of the current ship by it.
	/// </summary>
	public MAIN_PLANE_TYPE planeType;

	/// <summary>
	/// Bomb of this plane as DaZhaoMgr.EM_DaZhao counts it (1 to 4 bombs); 7 and 8 are the soul bombs.
	/// </summary>
	public int n_BombType;

	/// <summary>
	/// Body of the plane; the wingmen follow its transform.
	/// </summary>
	public Renderer targetRenderer;

	/// <summary>
	/// Child whose collider sweeps enemies in stream mode; GameInfo.IsStreamMode turns it on and off.
	/// </summary>
	public GameObject streamModeCollider;

	/// <summary>
	/// Left and right wingmen; their "Gun" children are where WeaponChild shoots from.
	/// </summary>
	public GameObject subShip0;
	public GameObject subShip1;

	/// <summary>
	/// Share of the input's move the plane keeps inside a slow zone lane.
	/// </summary>
	public float slowRate = 0.5f;

	/// <summary>
	/// Seconds from a won stage to the finish request; the plane flies out meanwhile.
	/// </summary>
	public float clearFinishDelay = 2.5f;

	private PLAY_STATE playState = PLAY_STATE.STATE_READY;
	private bool isGhost;
	private bool isSlow;
	private float zoneSlowRate;
	private bool isStageClear;
	private int startWeaponLevel;
	private Vector3 lastPosition;

	private bool InGame
	{
		get { return Application.loadedLevelName == "MainGameScene"; }
	}

	void Start()
	{
		lastPosition = transform.position;

		if (!InGame)
			return;

		if (null == streamModeCollider)
		{
			StreamModeBehavior[] streamModes = GetComponentsInChildren<StreamModeBehavior>(true);
			if (streamModes.Length > 0)
				streamModeCollider = streamModes[0].gameObject;
		}
		if (null != streamModeCollider)
			streamModeCollider.SetActiveRecursively(Global.PlayerInfo.GameInfo.IsStreamMode);

		CreateSubShips();

		// Nothing fires until the plane plays.
		BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_DEAD, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (!InGame)
			return;

		// PlayerDirection parents the plane to its entry animation until the clip ends.
		if (playState == PLAY_STATE.STATE_READY && null == transform.parent)
			SetState(PLAY_STATE.STATE_PLAY);
	}

	void LateUpdate()
	{
		// In a slow zone lane the plane keeps only part of the move the input gave it this frame.
		if (isSlow && playState == PLAY_STATE.STATE_PLAY)
		{
			float rate = (zoneSlowRate > 0f) ? zoneSlowRate : slowRate;
			transform.position = lastPosition + (transform.position - lastPosition) * rate;
		}
		lastPosition = transform.position;
	}

	public void SetState(PLAY_STATE state)
	{
		if (playState == state || playState == PLAY_STATE.STATE_DEAD)
			return;

		GameInfo gameInfo = Global.PlayerInfo.GameInfo;

		if (state == PLAY_STATE.STATE_DEAD && !isGhost && GhostModeTime() > 0f)
		{
			// A ghost plane keeps flying and shooting for its ghost time before it really dies.
			isGhost = true;
			PlayerDirection direction = GetComponent<PlayerDirection>();
			if (null != direction)
				direction.OnGhostMode();
			Invoke("EndGhostMode", GhostModeTime());
			return;
		}

		playState = state;

		switch (state)
		{
		case PLAY_STATE.STATE_PLAY:
			if (null != gameInfo.CurrentMainShip)
				startWeaponLevel = gameInfo.CurrentMainShip.Weapon.Detail.PartsLevel;

			if (null != gameInfo.OnPlayerPlay)
				gameInfo.OnPlayerPlay();

			// A stop asked for before the plane played (OnStopShot) still holds.
			if (IsInvoking("PlayShot"))
				BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_DEAD, SendMessageOptions.DontRequireReceiver);
			else
				PlayShot();
			break;

		case PLAY_STATE.STATE_DEAD:
			CancelInvoke("PlayShot");
			BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_DEAD, SendMessageOptions.DontRequireReceiver);

			if (null != gameInfo.OnPlayerDied)
				gameInfo.OnPlayerDied();
			break;
		}
	}

	private float GhostModeTime()
	{
		MainShipInfo ship = Global.PlayerInfo.GameInfo.CurrentMainShip;
		if (null == ship)
			return 0f;

		// Milliseconds, like the ship's other times.
		return ship.Detail.GhostModeTime * 0.001f;
	}

	void EndGhostMode()
	{
		SetState(PLAY_STATE.STATE_DEAD);
	}

	/// <summary>
	/// Stops every gun of the plane (main weapon, add-shots, wing guns); they resume after time
	/// seconds or at PlayShot.
	/// </summary>
	public void OnStopShot(float time)
	{
		CancelInvoke("PlayShot");
		BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_DEAD, SendMessageOptions.DontRequireReceiver);
		Invoke("PlayShot", time);
	}

	public void PlayShot()
	{
		CancelInvoke("PlayShot");
		if (playState == PLAY_STATE.STATE_DEAD || isStageClear)
			return;

		BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_PLAY, SendMessageOptions.DontRequireReceiver);
	}

	public GameObject GetStreamModeColiderObject()
	{
		return streamModeCollider;
	}

	public void SetSlow(bool slow)
	{
		isSlow = slow;
	}

	void OnTriggerStay(Collider other)
	{
		SlowZone zone = FindSlowZone(other);
		if (null != zone)
		{
			zoneSlowRate = zone.SlowRate;
			SetSlow(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (null != FindSlowZone(other))
			SetSlow(false);
	}

	private SlowZone FindSlowZone(Collider other)
	{
		for (Transform t = other.transform; null != t; t = t.parent)
		{
			SlowZone zone = t.GetComponent<SlowZone>();
			if (null != zone)
				return zone;
		}
		return null;
	}

	/// <summary>
	/// DamageInfo turns a hit away while the carried save shield is up (the CrisisManagement buff
	/// GameController gives a plane that plays with save shields in stock): one save shield is spent,
	/// the buff goes, and a control shield covers the plane for its hit safety time. GameInfo.OnFirstSafeShield
	/// tells the fight guide, which shows its first-shield guide only the first time.
	/// </summary>
	void OnCrisisAvoid()
	{
		if (!BuffInfo.HasBuff(gameObject, BuffInfo.Buff_Type.CrisisManagement))
			return;

		BuffInfo.RemoveBuff(gameObject, BuffInfo.Buff_Type.CrisisManagement);

		GameInfo gameInfo = Global.PlayerInfo.GameInfo;
		gameInfo.SetShieldChance(Mathf.Max(0, gameInfo.SaveShieldChance - 1));

		BuffInfo shield = BuffInfo.AddBuff(gameObject, BuffInfo.Buff_Type.RiskControlShield);
		if (null != gameInfo.CurrentMainShip)
			shield.duration = gameInfo.CurrentMainShip.Detail.HitSafetyTime * 0.001f;

		if (null != gameInfo.OnFirstSafeShield)
			gameInfo.OnFirstSafeShield();
	}

	/// <summary>
	/// A boss stun shot holds the plane in place (it can still turn) for stunTime seconds.
	/// </summary>
	void OnPlayerStun(float stunTime)
	{
		InputController input = GetComponent<InputController>();
		if (null == input)
			return;

		input.OnStun(true);
		CancelInvoke("EndStun");
		Invoke("EndStun", stunTime);
	}

	void EndStun()
	{
		InputController input = GetComponent<InputController>();
		if (null != input)
			input.OnStun(false);
	}

	/// <summary>
	/// A plane that goes down loses the weapon power-ups it picked up (the next plane starts from its
	/// own level), so they fall where it was for the next plane to collect.
	/// </summary>
	public void DropItem()
	{
		MainShipInfo ship = Global.PlayerInfo.GameInfo.CurrentMainShip;
		if (null == ship)
			return;

		int powerUps = ship.Weapon.Detail.PartsLevel - startWeaponLevel;
		for (int i = 0; i < powerUps; i++)
		{
			RewardInfo.CreateItem(transform.position, INGAME_ITEM_ID.PowerUp);
		}
	}

	/// <summary>
	/// Destroys every plain enemy on screen (a falling boss sweeps the field); bosses and their parts
	/// have their own damage handlers and are left to their own end.
	/// </summary>
	public void ClearEnemy()
	{
		DamageInfo.DamageResult result = new DamageInfo.DamageResult { attacker = gameObject, hitPosition = transform.position };

		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			if (null == enemy.GetComponent<EnemyDamageHandler>())
				continue;

			DamageInfo info = enemy.GetComponent<DamageInfo>();
			if (null != info)
				info.CurrentHp = 0;

			enemy.SendMessage("OnHitDestroy", result, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// BossDestroyEffect calls this when a stage boss has gone (outside hunting mode); allDestroy
	/// tells that no boss of the stage is left. The kill itself is counted by GameController
	/// (GameInfo.BossKill). With the last boss gone the stage is cleared: a story stage (NORMAL) is
	/// won there, the other modes fly on into the next stage.
	/// </summary>
	public static void IncreaseBossDestroyCount(bool allDestroy)
	{
		if (!allDestroy)
			return;

		if (SetupDataInfo.Get.ModeLevel != (int)MODE_LEVEL_TYPE.NORMAL)
			return;

		GameObject player = GameObject.FindWithTag("Player");
		if (null == player)
			return;

		PlayerBehavior playerBehavior = player.GetComponent<PlayerBehavior>();
		if (null != playerBehavior)
			playerBehavior.StageClear();
	}

	/// <summary>
	/// The stage is won: the result reads IsWinPass and the last HP (stars), the plane stops shooting
	/// and steering and flies out, and after clearFinishDelay the finish is requested as a win.
	/// </summary>
	private void StageClear()
	{
		if (isStageClear || playState == PLAY_STATE.STATE_DEAD)
			return;

		isStageClear = true;

		GameInfo gameInfo = Global.PlayerInfo.GameInfo;
		DamageInfo damageInfo = GetComponent<DamageInfo>();
		if (null != damageInfo)
		{
			gameInfo.fLastHP = damageInfo.CurrentHp;
			gameInfo.fLastMaxHP = damageInfo.MaxHp;
			damageInfo.Imotal = true;
		}
		gameInfo.IsWinPass = true;

		CancelInvoke("PlayShot");
		BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.STATE_DEAD, SendMessageOptions.DontRequireReceiver);

		if (null != gameInfo.OnGameClear)
			gameInfo.OnGameClear();

		PlayerDirection direction = GetComponent<PlayerDirection>();
		if (null != direction)
			direction.PlaneEnterStage(clearFinishDelay, 1500f);

		Invoke("RequestClearFinish", clearFinishDelay);
	}

	void RequestClearFinish()
	{
		NewContinueGameDialog dialog = FindObjectOfType(typeof(NewContinueGameDialog)) as NewContinueGameDialog;
		if (null != dialog)
			dialog.F_RequestFinish(true);
	}

	/// <summary>
	/// Spawns the two wingmen of the current sub ship at the plane's childLeft and childRight
	/// anchors, each with its wing gun (the same guns the hangar preview gives them).
	/// </summary>
	private void CreateSubShips()
	{
		SubShipInfo subShip = Global.PlayerInfo.GameInfo.CurrentSubShip;
		if (null == subShip || null != subShip0 || null != subShip1)
			return;

		GameObject prefab = SubShipPrefab(subShip.Detail.SubType);
		if (null == prefab)
			return;

		Preloader preloader = Global.PrefabMgr.preloader;
		subShip0 = CreateSubShip(prefab, "childLeft", -1f, preloader.ChildWeaponL);
		subShip1 = CreateSubShip(prefab, "childRight", 1f, preloader.ChildWeaponR);
	}

	private GameObject CreateSubShip(GameObject prefab, string anchorName, float side, GameObject gunPrefab)
	{
		Transform anchor = transform.Find(anchorName);

		GameObject ship = Instantiate(prefab) as GameObject;
		ship.transform.position = (null != anchor) ? anchor.position : transform.position + new Vector3(side * 80f, 0f, 0f);
		ship.transform.parent = transform;

		if (null != gunPrefab)
		{
			GameObject gun = Instantiate(gunPrefab) as GameObject;
			gun.transform.parent = ship.transform;
			gun.transform.localPosition = Vector3.zero;
			gun.transform.localRotation = Quaternion.identity;
		}
		return ship;
	}

	private static GameObject SubShipPrefab(SUB_TYPE type)
	{
		// In SUB_TYPE order from None; the Crescendo types have no wingman prefab.
		Preloader p = Global.PrefabMgr.preloader;
		GameObject[] prefabs = {
			null, p.sub_Rocket1, p.sub_Rocket2, p.sub_Rocket3, p.sub_Laser1, p.sub_Laser2, p.sub_Laser3,
			p.sub_Gun1, p.sub_Gun2, p.sub_Gun3, p.sub_Drill1, p.sub_Drill2, p.sub_Drill3,
			p.sub_Flame1, p.sub_Flame2, p.sub_Flame3, p.sub_Trooper, p.sub_Buster, p.sub_Buster2,
			p.sub_Phantom, p.sub_Phantom2,
		};

		int index = (int)type;
		return (index < prefabs.Length) ? prefabs[index] : null;
	}
}
