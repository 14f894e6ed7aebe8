/*
 * Holds a unit's hit points and attack value and resolves hits. OnDamage reads the attacker's
 * DamageInfo, checks buffs for immortality or crisis avoidance, lowers HP through the clamped
 * CurrentHp setter, and then reports the outcome by message as OnNoDamaged, OnCrisisAvoid,
 * OnDamaged or OnHitDestroy. An attacker deals its damage property, which is the base mdamage plus
 * a distance bonus set by DistanceRevisionDamage. Spawners and splash bullets write damage and
 * BPChargeRate on their own DamageInfo before passing it as the attacker.
 */
using UnityEngine;
using System.Collections.Generic;

public enum DAMAGE_OBJECT_TYPE
{
    PHYSICS,
    STATION,
    MONSTER,
}


// You can attach this to a gameobject, and use it to store persistent
// damage information, such as hit points. 
[AddComponentMenu("Game/Damage/Damage Info")]
public class DamageInfo : MonoBehaviour
{
    public DAMAGE_OBJECT_TYPE damageObjectType;

    public int DistanceAddDamage = 0;   //거리 보정 데미지.

    public int mdamage;
	public int maxHp;

	bool imotal = false;
    public bool isPlayer = false;
	public int currentHp;

    DamageType damageType;

    List<int> hitBulletList = new List<int>();

	public float BPChargeRate = 1.0f;
	
	public System.Action<int> ChangeHPHandler;
	public bool Imotal 
	{
		get
		{
			return 	imotal;
		}
		set
		{
				imotal = value;
		}
	}

	public int MaxHp 
	{
			get
			{
				return 	maxHp;
			}
			set
			{
				// Setting MaxHp also refills currentHp directly, so neither the clamp nor
				// ChangeHPHandler runs.
				maxHp = value;		
				currentHp = maxHp;
			}
	}

	public int CurrentHp 
	{
			get
			{
				return currentHp;
			}
			set
			{
				// Clamps to 0..MaxHp and fires ChangeHPHandler only when the stored value changes;
				// e.g. with MaxHp 100 and HP 30, assigning -20 stores 0 and calls the handler with
				// 0, while assigning 30 again calls nothing.
				int cHp = Mathf.Clamp(value, 0, MaxHp);
				bool isChangeHp = !(cHp == currentHp);
				currentHp = cHp;
			if ( isChangeHp && ChangeHPHandler != null) ChangeHPHandler(cHp);
			}
	}

    //현재 HP비율
    public float CurrentHpRate
    {
        // This is float division, so a maxHp of 0 yields NaN or infinity instead of throwing.
        get { return (float)CurrentHp / (float)maxHp; }
    }


    public enum DamageType
    {
        Shot,
        Time
    }

    public void Start()
    {
        OnSpawned();
    }

    void OnSpawned()
    {
        DistanceAddDamage = 0;
        CurrentHp = maxHp;
    }

    void Update()
    {

    }

    void Reset()
    {
        CurrentHp = maxHp;
    }


    public class DamageResult
    {
        public float damage;
        public GameObject attacker;
        public float bpChargeRate;
        public Vector3 hitPosition;
    }

    public int damage
    {
        // Reading returns the base plus the distance bonus, but writing sets only the base, so
        // reading a value and writing it back folds the current bonus into mdamage; e.g. mdamage
        // 10 with a bonus of 20 reads as 30.
        get { return (mdamage + this.DistanceAddDamage); }
        set { mdamage = value; }
    }

    /// <summary>
    /// Apply damage to the gameobject.
    /// The damage should come from the 'attacker' object.
    /// </summary>
    /// <param name='attacker'>
    /// The attacking object.
    /// </param>
    public void OnDamage(DamageInfo attacker, Vector3 hitPos)
    {
        if (null == attacker)
        {
            return;
        }

		
		// An HP above maxHp, which can happen when the field is lowered without the MaxHp setter,
		// turns the hit into a no-op.
		if( maxHp < CurrentHp)
		{
				return;
		}
		
		//죽은 개체에 공격이 들어오면 무시
		if(CurrentHp <= 0)
		{
			return;
		}

        //회피일경우..         
        var buffInfos = base.GetComponents<BuffInfo>();

        bool ActiveCrisisAvoid = false;
        // Any immortal buff ends processing at once with OnNoDamaged. Crisis avoidance counts only
        // for players and is checked after every buff has been read, so immortality takes
        // precedence.
        foreach (BuffInfo item in buffInfos)
        {
            if (item.IsImmortal)
            {
                this.gameObject.BroadcastMessage("OnNoDamaged", attacker, SendMessageOptions.DontRequireReceiver);
                return;
            }
            if (isPlayer && item.IsSafeControl)
            {
                ActiveCrisisAvoid |= item.ActiveCrisisAvoid;
            }
        }
        if (ActiveCrisisAvoid)
        {
            this.gameObject.BroadcastMessage("OnCrisisAvoid", SendMessageOptions.DontRequireReceiver);
            return;
        }


        float damage = (float)attacker.damage;

        // With Imotal set, HP stays untouched, but the attacker's full damage still counts as
        // positive, so OnDamaged is sent below.
        if (imotal == false)
        {
            if (attacker.damageType == DamageType.Time)
            {
                damage *= Time.smoothDeltaTime;
            }

            // Truncates toward zero and floors at zero; e.g. a Time attacker with damage 50 at
            // 0.016 s per frame gives 0.8, which becomes 0 and ends in OnNoDamaged.
            damage = Mathf.Max(0, (int)damage);
            CurrentHp -= (int)damage;
        }

        if (damage <= 0)
        {
            this.gameObject.BroadcastMessage("OnNoDamaged", attacker, SendMessageOptions.DontRequireReceiver);
            return;
        }

        DamageInfo.DamageResult dr = new DamageInfo.DamageResult {
            attacker = attacker.gameObject,
            damage = damage,
            bpChargeRate = attacker.BPChargeRate,    //BP 차징.
            hitPosition = hitPos,    //피격된 포인트
        };
        
        
        // SendMessage reaches only this object's components, unlike the BroadcastMessage calls
        // above, which also reach children.
        if (CurrentHp <= 0)
		{
			//죽는 로직 실행 -> (DestroyByContact 로 진행)
			this.gameObject.SendMessage("OnHitDestroy", dr, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
					this.gameObject.SendMessage("OnDamaged", dr, SendMessageOptions.DontRequireReceiver);
		}
    }

    public void OnDamage(DamageInfo attacker)
    {
        if (null == attacker)
        {
            return;
        }

        OnDamage(attacker, attacker.transform.position);
    }

    /// <summary>
    /// This variant takes a direct value. Unlike the DamageInfo overload, it checks Imotal before
    /// buffs, skips crisis avoidance and Time scaling, sets no BPChargeRate, and sends OnDamaged
    /// even for zero or negative Damage. The attacker must be non-null, since its position is read.
    /// </summary>
    public void OnDamage(int Damage, GameObject attacker)
    {
        if (maxHp < CurrentHp)
		{
				return;
		}
		
        if (imotal)
        {
            return;
        }

        //죽은 개체에 공격이 들어오면 무시
        if (CurrentHp <= 0)
        {
            return;
        }
        //회피일경우..
        var buffInfos = base.GetComponents<BuffInfo>();
        foreach (BuffInfo item in buffInfos)
        {
            if (item.IsImmortal)
            {
                return;
            }
        }

        CurrentHp -= Damage;

        DamageInfo.DamageResult dr = new DamageInfo.DamageResult();
        dr.attacker = attacker;
        dr.damage = Damage;
        dr.hitPosition = attacker.transform.position;

        if (CurrentHp <= 0)
        {
            //죽는 로직 실행 -> (DestroyByContact 로 진행)
            this.gameObject.SendMessage("OnHitDestroy", dr, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            this.gameObject.SendMessage("OnDamaged", dr, SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// 데미지 적용 on/off;
    /// </summary>
    public bool Enable { get; set; }
    private void Disable(bool disable)
    {
        Enable = !disable;
    }

    public float HpPercentage
    {
        get
        {
            return ((float)currentHp / maxHp) * 100.0f;
        }
    }

    // This is only for internal use. Broadcasting this message on the entire
    // game would have undesirable effects, since it would cause a stack
    // overflow
    private void ApplyDamage(DamageInfo.DamageResult applyDamageResult)
    {
        if (maxHp < CurrentHp)
		{
				return;
		}
		
        if (imotal)
        {
            return;
        }

        if (CurrentHp <= 0)
        {
            return;
        }

        // Sends OnHitDestroy only when this hit brings HP to zero; hits the unit survives send no
        // message.
        CurrentHp -= (int)applyDamageResult.damage;

        if (CurrentHp <= 0)
        {
            //죽는 로직 다시 한번 실행 합니다 (현재 데미지 방식에서 무조건 태우는 방식으로 전환됬습니다..)
            this.gameObject.SendMessage("OnHitDestroy", applyDamageResult, SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnHitDestroy()
    {

    }

    /// <summary>
    /// Tracks hits only for objects carrying WiperLaserPlayerSubBullet. The first contact records
    /// the instance ID and returns false, and any later contact from the same instance returns
    /// true; every other object returns false.
    /// </summary>
    public bool CheckHitCountBullet(GameObject hitObject)
    {
        if (hitObject.GetComponent<WiperLaserPlayerSubBullet>())
        {
            bool isHit = hitBulletList.Exists(hit=> hitObject.GetInstanceID() == hit);
            if (isHit)
            {
                return true;
            }
            else
            {
                hitBulletList.Add(hitObject.GetInstanceID());
                return false;
            }
        }
        return false;
    }


    public void DistanceRevisionDamage(Vector3 hitPos)
    {
        // Acts only on objects with PlayerSubBullet, and needs a Player-tagged object holding a
        // SubWeaponEquip with a nonzero DistanceDamage.
        if (this.gameObject.GetComponent<PlayerSubBullet>() == null)
            return;

        var player = GameObject.FindWithTag("Player");

        if (player != null)
        {
            var subWeaponInfo = player.GetComponents<SubWeaponEquip>();
            foreach (var element in subWeaponInfo)
            {
                if (element.WeaponAddShotdata != null && element != null)
                {
                    var data = element.WeaponAddShotdata;
                    
                    //거리 계산 보정량이 없을 경우..0일 경우... 패스
                    if (data.DistanceDamage == 0)
                        continue;
                }
                else
                {
                    continue;
                }

                // The distance from the hit to the player picks the bonus: beyond 700 it is twice
                // mdamage, beyond 350 it equals mdamage, and otherwise the method returns and
                // leaves any earlier bonus in place; e.g. mdamage 10 at 800 units makes damage
                // read 30.
                float distance = Vector3.Distance(hitPos, player.transform.position);
                if (distance > 700)
                {
                    DistanceAddDamage = mdamage * 2;
                }
                else if (distance > 350)
                {
                    DistanceAddDamage = mdamage;
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            return;
        }
    }

 
}
