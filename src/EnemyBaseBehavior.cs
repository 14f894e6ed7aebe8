/*
 * Shared base for enemy units: it stores spawn and combat settings, picks a MoveState movement
 * handler from move type, spawn pattern and squadron type, and forwards per-frame motion and
 * movement requests to that handler. A spawner is expected to call SetMoveHandler or
 * SetStreamMoveHandler first, then SetMovePosition, SetMissileAbility and AfterSpawned. Those
 * later calls use MoveHandler, and most of them do nothing while it is null. An attack starts at
 * EventFire, which calls the virtual TransformAttackReady; subclasses chain from there to
 * FireReady and FireRocket, which spawn missiles through the shared helpers. Missile damage comes
 * from the unit's EnemyInfo when present (otherwise 1), and speed comes from the stored ability
 * data.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyBaseBehavior : MonoBehaviour
{
	/// <summary>
	/// Single missile prefab fired by RoketRiderBehavior; the shared helpers below use missileList
	/// instead.
	/// </summary>
	public GameObject missileObject;
	/// <summary>
	/// Prefabs by index: index 0 feeds MissileTargetToPlayer and the aimed or burst variants in
	/// subclasses, and index 1 feeds MissileTargetToFixed, so fixed-pattern units need at least two
	/// entries.
	/// </summary>
	public List<GameObject> missileList = new List<GameObject>();
	/// <summary>
	/// Clips are looked up by AnimationSet name; leaving this null turns PlayAnim into a no-op, but
	/// the riders also index it directly.
	/// </summary>
	public Animation animComponent;

    /// <summary>
    /// All three stay at zero until SetMovePosition copies in real values and passes them to
    /// MoveHandler.
    /// </summary>
    protected Vector3 AppearPosition = new Vector3(0.0f, 0.0f, 0.0f);
	protected Vector3 DisappearPosition = new Vector3(0.0f, 0.0f, 0.0f);
	protected Vector3 SpawnPosition = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// Set by SetMoveHandler or SetStreamMoveHandler; it drives motion in Update and also holds the
	/// fire timing that SetMissileAbility writes.
	/// </summary>
	protected MoveState MoveHandler;

    protected float SpawnDelayTime = 0;	//유닛군끼리의 간격 조절
    public float testpos;
    public Transform gunTransform = null;

    /// <summary>
    /// Subclasses read 1 as aimed fire (MissileTargetToPlayer) and 2 as the fixed spread
    /// (MissileTargetToFixed).
    /// </summary>
    public int AttackType;  //AI인지 그냥 날라오는건지 결정
    public int AttackCount; //한번에 날리는 미사일갯수
    public float QuickShotTime;
    public float AppearTime;
    public int EnemyMaxCount;
    public int EnemySpawnID;
    public int EnemyLevel;
    public int EnemyPrefabNum;
    public float EnemyBulletCount;

    public MOVE_TYPE moveType;
    #region 전투예고
    /// <summary>
    /// Each value's name must match a clip name in animComponent exactly, because clips are found
    /// through ToString() of the value.
    /// </summary>
    public enum AnimationSet : int
    {
        Idle = 0,
        Attack_Ready,
        Attack_Gun,
        Attack_ReadyBack,
        Attack_Laser,
    }
    #endregion
    /// <summary>
    /// The base does nothing here; RiderBehavior overrides it to make the unit immortal and attach
    /// a shield.
    /// </summary>
    public virtual void OnBuffShield()
    {
    }
    #region 확실히 정할수 있는 것
    //공격루프
    public void SetMissileType(int type, int count)
    {
        AttackType = type;
        AttackCount = count;
    }
    //연속발사설정
    public void SetQuickShotTime(float mQuickShotTime)
    {
        QuickShotTime = mQuickShotTime;
    }
    public float GetQuickShotTime()
    {
        return QuickShotTime;
    }
    //스폰후 이동시간
    public void SetAppearTime(float mAppearTime)
    {
        AppearTime = mAppearTime;
    }
    public float GetAppearTime()
    {
        return AppearTime;
    }
    //라운드당 최대 적개수 설정
    public void SetEnemyMaxCount(int mEnemyMaxCount)
    {
        EnemyMaxCount = mEnemyMaxCount;
    }
    public int GetEnemyMaxCount()
    {
        return EnemyMaxCount;
    }
    //스폰 순번
    public void SetEnemySpawnID(int mSpawnID)
    {
        EnemySpawnID = mSpawnID;
    }
    public int GetEnemySpawnID()
    {
        return EnemySpawnID;
    }
    //적 레벨
    public void SetEnemyLevel(int level)
    {
        EnemyLevel = level;
    }
    public int GetEnemyLevel()
    {
        return EnemyLevel;
    }
    //적 타입
    public void SetEnemyPrefabNum(int num)
    {
        EnemyPrefabNum = num;
    }
    public int GetEnemyPrefabNum()
    {
        return EnemyPrefabNum;
    }
    public MoveState GetMoveHandler()
    {
        return MoveHandler;
    }
    public void SetMoveType(MOVE_TYPE type)
    {
        moveType = type;
    }
    /// <summary>
    /// Requires MoveHandler to be set, since this call is made on it directly.
    /// </summary>
    public void DelayBeamChaserDisAppear()
    {
        MoveHandler.DelayBeamChaserDisAppear();
    }
    /// <summary>
    /// Target of the Invoke that SetStreamMoveHandler schedules; it starts the delayed
    /// straight-line appear move once the stream delay has passed.
    /// </summary>
    public void StreamDelayMove()
    {
        if (MoveHandler != null)
        {
            MoveHandler.DelayBeeMoveToAppear();
        }
    }
    /// <summary>
    /// Resets the handler's appear timer to its full MoveAppearTime, then starts the delayed
    /// beeline move for BEELINE or NONE, or the delayed Bezier move for BEZIER. It reads the
    /// moveType field set by SetMoveType, not the value passed to SetMoveHandler, so both should
    /// agree.
    /// </summary>
    public void DelayMoveFunc()
    {
        if (MoveHandler != null)
        {
            MoveHandler.UpdateMoveAppearTime = MoveHandler.MoveAppearTime;
            if (moveType == MOVE_TYPE.MOVE_TYPE_BEELINE || moveType == MOVE_TYPE.MOVE_TYPE_NONE)
            {
                MoveHandler.DelayBeeMoveToAppear();
            }
            else if (moveType == MOVE_TYPE.MOVE_TYPE_BEZIER)
            {
                MoveHandler.DelayBezierMoveToAppear();
            }


        }
    }
    #endregion
    #region 함수
    public virtual void Start()
    {
    }
    /// <summary>
    /// Advances the handler's state machine once per frame; overrides must call this for the unit
    /// to keep moving.
    /// </summary>
    public virtual void Update()
    {
        if (MoveHandler != null)
        {
            MoveHandler.MoveToState();
        }
    }
    /// <summary>
    /// Skipped entirely in the scene named TutorialGameScene and whenever the global
    /// EnemyShotBullet flag is false; otherwise it hands off to the subclass's TransformAttackReady
    /// chain.
    /// </summary>
    public void EventFire()
    {
        if (Application.loadedLevelName == "TutorialGameScene")
        {
            return;
        }
        if (Global.PlayerInfo.GameInfo.EnemyShotBullet == true)
        {
            TransformAttackReady();
        }
    }
    /// <summary>
    /// Puts the handler into its appear state, turns the unit 180 degrees about Y, and starts the
    /// appear move. Without a handler nothing happens, not even the rotation.
    /// </summary>
    public virtual void AfterSpawned()
    {
        if (MoveHandler != null)
        {
            MoveHandler.SetAppearState(true);
            MoveHandler.eState = ENEMY_MOVESTATE.MOVE_APPEAR;

            //적들이 스폰되자 마자 늘 경계하기 적 캐릭터에 따라 지정도 가능
            this.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));


            // The timer is reset before MoveToAppear so the appear move runs for its full
            // duration.
            MoveHandler.UpdateMoveAppearTime = MoveHandler.MoveAppearTime;
            MoveHandler.MoveToAppear();
        }
    }

    public Vector3 GetAppearPosition()
    {
        return AppearPosition;
    }

    public Vector3 GetDisappearPosition()
    {
        return DisappearPosition;
    }

    /// <summary>
    /// Stores the three positions and pushes them to the handler, both as one set and as separate
    /// appear and disappear targets. If this runs before a handler exists, the handler only gets
    /// them through a later call.
    /// </summary>
    public virtual void SetMovePosition(Vector3 Appear, Vector3 Disappear, Vector3 Spawn)
    {
        AppearPosition = Appear;
        DisappearPosition = Disappear;
        SpawnPosition = Spawn;

        if (MoveHandler != null)
        {
            MoveHandler.SetEnemyPosition(AppearPosition, DisappearPosition, SpawnPosition);

            MoveHandler.SetAppearPosition(AppearPosition);
            MoveHandler.SetDisAppearPosition(DisappearPosition);

        }
    }
    public virtual void SetBezierPosition(Vector2[] Position)
    {
        if (MoveHandler != null)
        {
            MoveHandler.SetBezierPosition(Position);
        }
    }

    public void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int Index)
    {
        if (MoveHandler != null)
        {
            MoveHandler.SetMovePattern(Pattern,Index);
        }

    }
    public void SetSquadronType(SQUADRON_TYPE type)
    {
        if (MoveHandler != null)
        {
            MoveHandler.SetSquadronType(type);
        }
    }
    /// <summary>
    /// Removes this unit's sweep entry by EnemySpawnID before returning the object to the prefab
    /// manager, so SetEnemySpawnID must have been called first.
    /// </summary>
    public void DespawnSelf()
    {
        SpawnEnemyMgr.Get.SweepMgr.DeleteEnemySweepItem(EnemySpawnID);
        Global.PrefabMgr.EnemyDespawn(gameObject);
    }

    /// <summary>
    /// Plays the clip named after the value; for example, Attack_Gun plays the clip "Attack_Gun".
    /// </summary>
    public void PlayAnim(AnimationSet  Seq)
    {
        if (animComponent != null)
        {
            animComponent.Play(Seq.ToString());
        }
    }

    /// <summary>
    /// Always installs a MoveTopBeeLineStream handler and stores the positions with a zero spawn
    /// position. It then gets a delay in seconds from the stream index and spawn ID, and schedules
    /// StreamDelayMove after that delay.
    /// </summary>
    public void SetStreamMoveHandler(Vector3 AppearPosition, Vector3 DisAppearPosition, int index, int SpawnID)
    {

        MoveHandler = new MoveTopBeeLineStream(this);
        SetMovePosition(AppearPosition, DisAppearPosition, new Vector3(0f, 0f, 0f));

        if (MoveHandler != null)
        {
            float time = MoveHandler.SetStreamDelayTime(index, SpawnID);
            Invoke("StreamDelayMove", time);
        }
    }
    /// <summary>
    /// Chooses the handler by move type, then spawn pattern, then squadron type. For example,
    /// BEELINE with pattern LEFT and squadron DIAMOND gives MoveSideBeeLineAppear, while BEELINE
    /// with LEFT and an unlisted squadron gives MoveSideBeeLine. Pattern combinations a branch does
    /// not list leave MoveHandler unchanged, which is null on a fresh unit.
    /// </summary>
    public void SetMoveHandler(SPAWNPOSITION_PATTERN Pattern, MOVE_TYPE MoveType, SQUADRON_TYPE SpawnType)
    {
        switch (MoveType)
        {
            case MOVE_TYPE.MOVE_TYPE_NONE:
                #region none
                if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP)
                {
                    MoveHandler = new MoveTopBeeLineBrokenPlan(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_SUPPLYFORM
                    || Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_ESCORT_B
                    || Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_ESCORT_H)
                {  
                    MoveHandler = new MoveSupplyFormAppear(this);
                }
                break;
                #endregion
            case MOVE_TYPE.MOVE_TYPE_BEELINE:
                #region beeline
                // In this branch squadron type wins over pattern: KILLER_B and HUNTING_C squadrons
                // get MoveDisrupterAppear whatever the pattern.
                if (SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_KILLER_B || SpawnType == SQUADRON_TYPE.SQUADRON_TYPE_HUNTING_C)
                {
                    MoveHandler = new MoveDisrupterAppear(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP)
                {
                        MoveHandler = new MoveTopBeeLine(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT
                    || Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT)
                {
                    switch (SpawnType)
                    {
                        case SQUADRON_TYPE.SQUADRON_TYPE_HORIZONTAL:
                        case SQUADRON_TYPE.SQUADRON_TYPE_DIAMOND:
                        case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEW:
                        case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEM:
                        case SQUADRON_TYPE.SQUADRON_TYPE_GROUPM:
                        case SQUADRON_TYPE.SQUADRON_TYPE_GROUPW:
                            MoveHandler = new MoveSideBeeLineAppear(this);
                            break;

                        default:
                            MoveHandler = new MoveSideBeeLine(this);
                            break;

                    }

                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_GUARDMACHINE)
                {
                    MoveHandler = new MoveSideBeeLineGuardMachine(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_BEAMCHASER)
                {
                    MoveHandler = new MoveSideBeeLineBeamChaser(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TURTLE)
                {
                    MoveHandler = new MoveSideBeeLineTurtle(this);
                }
                break;
                #endregion
            case MOVE_TYPE.MOVE_TYPE_BEZIER:
                #region bezier
                if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_TOP)
                {
                    MoveHandler = new MoveTopBezier(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_DRON)
                {
                    MoveHandler = new MoveTopBezierAppear(this);
                }
                else if (Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_LEFT
                    || Pattern == SPAWNPOSITION_PATTERN.SPAWNPOSITION_PATTERN_RIGHT)
                {
                    switch (SpawnType)
                    {
                        case SQUADRON_TYPE.SQUADRON_TYPE_HORIZONTAL:
                        case SQUADRON_TYPE.SQUADRON_TYPE_DIAMOND:
                        case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEW:
                        case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEM:
                        case SQUADRON_TYPE.SQUADRON_TYPE_GROUPM:
                        case SQUADRON_TYPE.SQUADRON_TYPE_GROUPW:
                            MoveHandler = new MoveSideBezierAppear(this);
                            break;
                        default:
                            MoveHandler = new MoveSideBezier(this);
                            break;
                    }

                }
                break;
                #endregion
            // Any move type other than NONE, BEELINE and BEZIER falls back to MoveBeeLine,
            // whatever the pattern or squadron.
            default:
                #region default
                MoveHandler = new MoveBeeLine(this);
                break;
                #endregion
        }
    }



    public virtual void MoveToDisappearPos()
    {
        if (MoveHandler != null)
        {
            MoveHandler.MoveToDisAppear();
        }
    }

    /// <summary>
    /// Start of the attack chain that EventFire triggers; subclasses override this, FireReady and
    /// FireRocket, while the base versions do nothing.
    /// </summary>
    public virtual void TransformAttackReady()
    { 
    }

    public virtual void MoveToAppearPos()
    { 
    }
    
    public virtual void FireReady()
    {  
    }

    public virtual void FireRocket()
    {
    }

    /// <summary>
    /// Spawns AttackCount copies of missileList[0] at the gun, all facing 180 degrees about Y, then
    /// sends each one AfterSpawned. With an AttackCount of 0 no missile spawns, but the ReadyBack
    /// clip still plays.
    /// </summary>
    public virtual void MissileTargetToPlayer()
    {
        EnemyInfo info = this.gameObject.GetComponent<EnemyInfo>();
        for (int i = 0; i < AttackCount; i++)
        {
            // Every copy gets the same position and rotation, so a multi-missile volley starts
            // from one point.
            GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[0].transform);
            ApplyMissileSpeed(missile);
            missile.transform.position = gunTransform.transform.position;
            missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

            if (info != null)
            {
                missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
            }
            else
            {
                missile.GetComponent<DamageInfo>().damage = 1;
            }
            missile.BroadcastMessage("AfterSpawned");
        }
        PlayAnim(AnimationSet.Attack_ReadyBack);
    }

    public virtual void TwoLineMissileTargetToPlayer()
    {
     
    }

    /// <summary>
    /// Fires missileList[1] from the gun's X and Z at height 0, heading 180 degrees about Y, and
    /// passes each missile a lane offset through AfterSpawned. Only counts of 1, 2, 3 and 5 spawn
    /// anything.
    /// </summary>
    public virtual void MissileTargetToFixed()
    { 
        EnemyInfo info = this.gameObject.GetComponent<EnemyInfo>();
        if (AttackCount == 1)
        {//단발
            GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[1].transform);
            // Y is forced to 0, so the missile starts at height 0 whatever the gun's height.
            missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
            missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);
            if (info != null)
            {
                missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
            }
            else
            {
                missile.GetComponent<DamageInfo>().damage = 1;
            }
            ApplyMissileSpeed(missile);
            missile.BroadcastMessage("AfterSpawned", 0.0f);
            PlayAnim(AnimationSet.Attack_ReadyBack);
        }
        else if (AttackCount == 2)
        {
            // Stepping by 2 gives i = -1 then 1, so the offsets are -0.5 and 0.5, with no centre
            // shot.
            for (int i = -1; i < 2; i += 2)
            {

                GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[1].transform);
                ApplyMissileSpeed(missile);
                missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
                missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

                if (info != null)
                {
                    missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
                }
                else
                {
                    missile.GetComponent<DamageInfo>().damage = 1;
                }
                missile.BroadcastMessage("AfterSpawned", i * 0.5f);
            }
            PlayAnim(AnimationSet.Attack_ReadyBack);
        }
        else if (AttackCount == 3)
        {
            // The loop runs for i = -1, 0 and 1, giving offsets of -0.5, 0 and 0.5.
            for (int i = -1; i < 2; i++)
            {

                GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[1].transform);
                ApplyMissileSpeed(missile);
                missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
                missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

                if (info != null)
                {
                    missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
                }
                else
                {
                    missile.GetComponent<DamageInfo>().damage = 1;
                }
                missile.BroadcastMessage("AfterSpawned", i * 0.5f);
            }
            PlayAnim(AnimationSet.Attack_ReadyBack);
        }
        else if (AttackCount == 5)
        {
            // The loop runs for i = -2 to 2, giving offsets of -1, -0.5, 0, 0.5 and 1.
            for (int i = -2; i <= 2; i++)
            {

                GameObject missile = Global.PrefabMgr.EnemySpawn(missileList[1].transform);
                ApplyMissileSpeed(missile);
                missile.transform.position = new Vector3(gunTransform.transform.position.x, 0f, gunTransform.transform.position.z);
                missile.transform.rotation = Quaternion.AngleAxis(180.0f, Vector3.up);

                if (info != null)
                {
                    missile.GetComponent<DamageInfo>().damage = info.DataEnemyAppear.Attack;
                }
                else
                {
                    missile.GetComponent<DamageInfo>().damage = 1;
                }
                missile.BroadcastMessage("AfterSpawned", i * 0.5f);
            }
            PlayAnim(AnimationSet.Attack_ReadyBack);
        }
    }

	/// <summary>
	/// Keeps the data for later speed lookups and sets the handler's first-shot delay and cooldown,
	/// both scaled by 0.01. Example: AttackStart 200, with a random draw of 3, gives 2.0 + 0.3 +
	/// 0.5 = 2.8 s; AttackCool 150 gives a 1.5 s fire delay.
	/// </summary>
	public void SetMissileAbility( QDataEnemyAbility data )
	{
		missileAbility = data;
		
		// A zero AttackStart still stores the data, so ShotSpeed applies, but the handler's fire
		// timing is left as it was.
		if(data.AttackStart == 0.0f)
		{
			return;
		}

		// The integer Random.Range excludes its upper bound, so the jitter is 0 to 0.5 s in steps
		// of 0.1.
		float delay = Random.Range ( 0 , 6  ) * 0.1f;
		MoveHandler.StartFireDelayTime = data.AttackStart * 0.01f + delay + 0.5f;
		MoveHandler.SetFireDelayTime(data.AttackCool * 0.01f);
	}

	private QDataEnemyAbility missileAbility;

	/// <summary>
	/// Only overrides the speed once SetMissileAbility has stored data; before that, the prefab's
	/// own missileSpeed stands. The missile must carry an EnemyMissileBehavior.
	/// </summary>
	protected void ApplyMissileSpeed(GameObject missile)
	{
		if (null != missileAbility)
		{
			missile.GetComponent<EnemyMissileBehavior>().missileSpeed = missileAbility.ShotSpeed;
		}
	}
#endregion
}
