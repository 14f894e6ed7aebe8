/*
 * Represents one buff as a component on a game object. AddBuff returns the existing component when
 * the type is already present, so each type normally has one instance. Start applies the buff's
 * side effects (shield or magnet effect, supershot, double score, boss stun). Update counts
 * duration down for auto-removing types, spawns a warning and then drops the shield effect near
 * the end. OnDespawned undoes the effects and broadcasts ReleaseBuff to Spawner-tagged objects.
 * Duration and percentage live in SafeFloat wrappers.
 */
using UnityEngine;

/// <summary>
/// 디테일한 버프 정보
/// </summary>
public class BuffInfo : MonoBehaviour 
{
    /// <summary>
    /// Numeric order matters: Update treats every value from ItemShield (10) upward as a shield for
    /// its warning and effect timing, BeHurt_Shield included.
    /// </summary>
    public enum Buff_Type
	{
		Immortal		=	0,		//무적
        CrisisManagement =	1		,//회피
        DoubleCore		=	2,		//코어습득량 증가
        DoubleScore		=	3,		//점수 완료
        Stun			=	4,		//스턴
        SuperShot		=	5,		//빔모드
        Magnetic        =   6,      //자석
        RiskShot        =   7,      //회피탄
        StreamMode      =   8,      //비선정보 위기상황 무적 타임 
        BombMagnetic    =   9,      //폭탄모드 자석
        ItemShield      =   10,     //아이템 획득으로 인한 쉴드
        RiskShield      =   11,     //회피기능으로 인한 쉴드
        RiskControlShield   =   12, //회피 컨트롤으로 인한 쉴드
        ClaymoreShield      =   13, //클레이모어 쉴드 
        ClaymoreShield_GradeR =  14, //GradeR급
        BeHurt_Shield         =  15, //피격무적
	}
	
	public Buff_Type buffType;
	
	private SafeFloat _duration = new SafeFloat();
	private SafeFloat _percentage = new SafeFloat();
	
	private GameObject magneticBuff ;   //자석 이펙트.
	
	public GameObject shieldFx ;        //쉴드 발동 이펙트.
	/// <summary>
	/// Seconds remaining when the off warning spawns (1.75) and when the shield effect is despawned
	/// (1.5).
	/// </summary>
	private float ShieldOffSpawnTime = 1.75f; //매직넘버.
	/// <summary>
	/// Set once the warning spawns so Update creates it only once; CheckShieldBuff clears it.
	/// </summary>
	bool isSheildDown = false;
	private float ShieldDespawnTime = 1.5f; //매직넘버
	private GameObject shieldWarningObj ;
	private GameObject shieldWarningObjInstance ; 
	
	public bool IsImmortal
	{
		get
		{
			// IsShield already covers RiskControlShield; the extra types here are Immortal,
			// StreamMode and BeHurt_Shield.
			return buffType == Buff_Type.Immortal || buffType == Buff_Type.StreamMode ||  IsShield || buffType == Buff_Type.BeHurt_Shield || Buff_Type.RiskControlShield == buffType;
		}
	}
	
	public bool IsSafeControl
	{
		get 
		{
			return buffType == Buff_Type.CrisisManagement;
		}
	}
	
	public bool IsStun
	{
		get
		{
			return buffType == Buff_Type.Stun;
		}
	}

	public bool IsSuperShot
	{
		get
		{
			return buffType == Buff_Type.SuperShot;
		}
	}
	
	
	public bool IsShield
	{
		get 
		{
            return buffType == Buff_Type.RiskShield || buffType == Buff_Type.ItemShield || buffType == Buff_Type.RiskControlShield || buffType == Buff_Type.ClaymoreShield || buffType == Buff_Type.ClaymoreShield_GradeR  ;
		}
	}

	public bool ActiveCrisisAvoid
	{
		get
		{
			if (buffType == Buff_Type.CrisisManagement)
				return true;
			
			return false;
		}
	}
	
	public bool IsDoubleCore
	{
		get
		{
			return buffType == Buff_Type.DoubleCore;
		}
	}
	
	public bool IsDoubleScore
	{
		get
		{
			return buffType == Buff_Type.DoubleScore;
		}
	}

	
	public float duration
	{
		get
		{
			return _duration.GetSafty();
		}
		set
		{
			_duration.Set(value);
		}
	}
	
	public float percentage
	{
		get
		{
			return _percentage.GetSafty();
		}
		set
		{
			_percentage.Set(value);
		}
	}

	public bool IsMagnetic
	{
		get { return buffType == BuffInfo.Buff_Type.Magnetic || buffType == BuffInfo.Buff_Type.BombMagnetic ;}
	}
	
	public bool IsAutoRemove
	{
		get
		{
			// Immortal, CrisisManagement, Magnetic and RiskShot are left out, so they never expire
			// in Update and stay until they are removed or destroyed.
			return IsDoubleCore || IsDoubleScore || IsStun || IsSuperShot || buffType == BuffInfo.Buff_Type.StreamMode  || buffType == BuffInfo.Buff_Type.BombMagnetic || IsShield || buffType == Buff_Type.BeHurt_Shield || Buff_Type.RiskControlShield == buffType;
		}
	}
	
	/// <summary>
	/// Returns the first direct child that has a child named BusterFx, or this object's own
	/// transform when none does; buff effects are parented there.
	/// </summary>
	public Transform FxTarget 
	{
		get 
		{ 
			var Target = gameObject.transform ;
			
			for(int i = 0; i < transform.GetChildCount(); i ++)
			{
				Transform chile = transform.GetChild(i);
				
				if(chile.FindChild("BusterFx") != null)
				{
					Target = chile ;
					break;
				}
					
			}
			return Target;
		}
	}
	//쉴드 정보를 받아와서 쉴드 이팩트 최초 생성.	
	private void SetShieldEffect()
	{
        
        //이미 Sheild Effect가 있을 경우.
        if (shieldFx != null)
            return;


		GameObject Shield  = null ;
		// Each shield kind picks its effect and a matching off-warning prefab; any other type
		// falls back to the claymore pair.
		if(buffType == Buff_Type.ClaymoreShield)
		{
			Shield = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.ClaymoreShield.transform);
            shieldWarningObj = Global.PrefabMgr.preloader.ClaymoreShieldOffEffect;
		}
		else if(buffType == Buff_Type.ClaymoreShield_GradeR)
		{
			Shield = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.GradeR_Shield.transform);
            shieldWarningObj = Global.PrefabMgr.preloader.GradeRShieldOffEffect;	
		}
		else if (buffType == Buff_Type.BeHurt_Shield)
		{
			Shield = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.ProtectShield.transform);
            shieldWarningObj = Global.PrefabMgr.preloader.ShieldOffEffect;	
		}
		else
		{
			Shield = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.ClaymoreShield.transform);
            shieldWarningObj = Global.PrefabMgr.preloader.ClaymoreShieldOffEffect;
		}
		
		Shield.transform.parent = FxTarget;
		Shield.transform.localPosition = Vector3.zero ;
	
		this.shieldFx = Shield;
	}
	
	void Start()
	{
		//플레이 이펙트.
		if(IsImmortal && buffType != Buff_Type.StreamMode && Application.loadedLevelName != "TutorialGameScene" )
		{
			// Every immortal type except StreamMode gets a shield effect outside the tutorial
			// scene; ItemShield still gets one inside it through the next branch.
			SetShieldEffect(); 
		}
        else if(buffType == Buff_Type.ItemShield)
         {
             SetShieldEffect(); 
         }
		 
		if(IsSuperShot)
		{	
			var weaponEquip = gameObject.GetComponent<WeaponEquip>();
			
			if ( null !=weaponEquip )
				weaponEquip.OnSupershot(true,false);
		}
		
		if(IsMagnetic)
		{
			//자석 이펙트
			GameObject Magnetic = Global.PrefabMgr.Spawn(Global.PrefabMgr.preloader.MagneticEffect.transform);
            Magnetic.transform.parent = FxTarget;
			Magnetic.transform.localPosition = Vector3.zero ;

            // Only the BombMagnetic effect is remembered, so OnDespawned can despawn it; a plain
            // Magnetic effect stays parented under FxTarget.
            if (buffType == Buff_Type.BombMagnetic)
            {
                magneticBuff = Magnetic;
            }
		}
		
		if(IsDoubleScore)
		{	
			Global.PlayerInfo.GameInfo.ActiveItem(LootItemType.DoubleScore,true);
		}
		
		//보스 기절.
        if (IsStun)
		{
			// This object needs an EnableStun receiver; SendMessage logs an error when none
			// exists.
			gameObject.SendMessage("EnableStun");
		}
	}

    /// <summary>
    /// Removes the warning instance; when under 1.75 s remain, it re-arms the warning flag and
    /// respawns the shield effect if Update had dropped it. Example: with 1.2 s left the effect is
    /// gone, so this call spawns it again.
    /// </summary>
    public void CheckShieldBuff()
    {
          if (shieldWarningObjInstance != null)
             Destroy(shieldWarningObjInstance);
		  
          if (duration  < ShieldOffSpawnTime)
          {
              isSheildDown = false;
          	  SetShieldEffect();
          }
    }

    void Update()
    {
        if (IsAutoRemove)
        {
            // Example: a 5 s shield warns at 1.75 s left, loses its effect at 1.5 s, and destroys
            // itself once duration drops below 0.
            duration = duration - Time.smoothDeltaTime;
            if ( (int)buffType >= (int)Buff_Type.ItemShield && duration < ShieldOffSpawnTime && !isSheildDown )
            {
                isSheildDown = true;

                if (shieldWarningObj != null)
                {
                    shieldWarningObjInstance = Global.PrefabMgr.ParticleSpawn(shieldWarningObj.transform);
					
					if(null != shieldWarningObjInstance)
					{
						shieldWarningObjInstance.transform.position = transform.position;
						shieldWarningObjInstance.transform.parent = transform;
					}
                }
            }

            // Runs below 1.5 seconds; shieldFx is cleared after Despawn so a renewed shield can
            // spawn its effect again.
            if ((int)buffType >= (int)Buff_Type.ItemShield && duration < ShieldDespawnTime && shieldFx != null)
            {
                Global.PrefabMgr.Despawn(shieldFx);
                shieldFx = null;
            }

            if (duration < 0)
            {
                if (shieldWarningObjInstance != null)
                    Destroy(shieldWarningObjInstance);

                // Destroy(this) later triggers OnDestroy, which runs OnDespawned again with
                // isAutoDespawn true.
                OnDespawned();
                Destroy(this);
            }
        }
    }

	void OnDespawned(bool isAutoDespawn = false)
	{

		// Every Spawner-tagged object and its children receive ReleaseBuff with this component;
		// missing receivers are ignored.
		var gameObjects = GameObject.FindGameObjectsWithTag("Spawner");
		
		foreach (var gameObj in gameObjects)
		{
			gameObj.BroadcastMessage("ReleaseBuff",this,SendMessageOptions.DontRequireReceiver);
		}
		
		if(IsSuperShot)
		{
			var weaponEquip = gameObject.GetComponent<WeaponEquip>();
			
			if ( null !=weaponEquip )
				weaponEquip.OnSupershot(false,isAutoDespawn);
		}
		
        //자석 제거.
        if (buffType == Buff_Type.BombMagnetic && null != magneticBuff)
        {
            Global.PrefabMgr.Despawn(magneticBuff);
        }

		if(IsDoubleScore)
		{	
			Global.PlayerInfo.GameInfo.ActiveItem(LootItemType.DoubleScore,false);
		}
		
        
		if (shieldFx != null)
			Global.PrefabMgr.Despawn(shieldFx);

		//보스 해제.
		if(IsStun)
		{
			var Spawner = GameObject.FindWithTag("BossSpawner");
			
			if(Spawner != null)
			{
				var script = Spawner.GetComponent<BossSpawner>();
				
				// Stun is lifted only while the spawner reports Appeared and this object has a
				// BossAttackBehavior, so nothing is sent once the boss is gone.
				if(script != null && script.Appeared && null !=gameObject.GetComponent<BossAttackBehavior>())
				{
					gameObject.SendMessage("DisableStun");
				}
			}
		}

		this.duration = 0;
	}
	
	void OnDestroy()
	{
        // Only these three shields clear bullets on removal: each EnemyBullet-tagged object drops
        // a Core item at its position and is told to clear itself. Claymore and BeHurt shields do
        // not.
        if (buffType == Buff_Type.RiskShield || buffType == Buff_Type.ItemShield || buffType == Buff_Type.RiskControlShield )
        {
            GameObject go_clear_effect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ClearbulletEffect.transform);
            go_clear_effect.transform.parent = gameObject.transform;
            go_clear_effect.transform.localPosition = Vector3.zero;

            var list = GameObject.FindGameObjectsWithTag("EnemyBullet");
            foreach (var bullet in list)
            {
                INGAME_ITEM_ID token = INGAME_ITEM_ID.Core;
                RewardInfo.CreateItem(bullet.transform.position, token);
                bullet.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
            }
        }
		
		OnDespawned(true);
	}
	
	
	public static bool HasBuff(GameObject gameobject, Buff_Type buffType)
	{
		BuffInfo[] buffs = gameobject.GetComponents<BuffInfo>();
		
		foreach(BuffInfo info in buffs)
		{
			if(info.buffType == buffType)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public static bool FindBuff(GameObject gameobject, Buff_Type buffType, ref BuffInfo buffinfo)
	{
  		BuffInfo[] buffs = gameobject.GetComponents<BuffInfo>();
		
		foreach(BuffInfo info in buffs)
		{
			if(info.buffType == buffType)
			{
				// The result is written only when the caller passes a non-null reference; with
				// null the method still reports whether the type exists.
				if(buffinfo != null)
                    buffinfo =  info;
				
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An existing component of the same type is returned unchanged, so callers renew its fields
	/// instead of stacking a second buff.
	/// </summary>
	public static BuffInfo AddBuff(GameObject gameobject, Buff_Type buffType)
	{
		
		Debug.Log("Add buff : " + buffType.ToString());
		
		BuffInfo[] buffs = gameobject.GetComponents<BuffInfo>();
		
		foreach(BuffInfo info in buffs)
		{
			if(info.buffType == buffType)
			{
				return info;
			}
		}
		
		//만약 못찾았다면..)
		BuffInfo buff = gameobject.AddComponent<BuffInfo>();
		buff.buffType = buffType;
		return buff;
	}
	
	public static void RemoveBuff(GameObject gameobject, Buff_Type buffType)
	{
        if (buffType == Buff_Type.RiskShield)
        {
            Debug.LogError("Remove buff : " + buffType.ToString());
        }

		BuffInfo[] buffs = gameobject.GetComponents<BuffInfo>();
		
		foreach(BuffInfo info in buffs)
		{
			if(info.buffType == buffType)
			{
				// Cleanup runs here and again from OnDestroy after Destroy; only the first
				// matching component is removed.
				info.OnDespawned();
				Destroy(info);
				break;
			}
		}
	}
}
