/*
 * Fires a sub ship's weapon on a fixed timer. Start resolves the upgrade data, derives the shot
 * interval and damage, and finds the gun transform on the left or right sub ship under the player.
 * Update adds up frame time and calls InstantiateBullet when the interval has passed, unless the
 * weapon is dead, stream mode is on or the all-clear handler holds it back. InstantiateBullet
 * picks one spawner by SubType. Each spawner pulls a pooled prefab, places it at the gun, or at
 * this object when no gun was found, and copies damage, bomb charge rate, speed or collider size
 * from abilityInfo. Crescendo volleys chain further shots through Invoke.
 */
using UnityEngine;

public class WeaponChild : MonoBehaviour
{
	public bool autoShot = true;
	
	public GameObject shotEffect ;
	
	/// <summary>
	/// Chooses which sub ship's gun this component fires from (subShip0 when true, subShip1
	/// otherwise) and mirrors the Crescendo spread direction.
	/// </summary>
	public bool bLeft;
	public GameObject gunBullet1;
	public GameObject gunBullet2;
	public GameObject gunBullet3;
	public GameObject laserBullet;
	public GameObject flameBullet;
	public GameObject missileBullet1;
	public GameObject missileBullet2;
	public GameObject missileBullet3;
	public GameObject drillerBullet;
	public GameObject busterBullet;
	public GameObject busterBullet2;
	public GameObject phantomBulllet;
	public GameObject phantomSGradeShotEffect;
	public GameObject trooperBullet1;
	public GameObject trooperBullet2;
	public GameObject ScavengerShotEffect;
	public GameObject crecendoBullet;
	/// <summary>
	/// Number of shots in one Crescendo volley, refreshed from the sub ability Step before each
	/// volley; while it is 0, a volley is a single shot.
	/// </summary>
	int crecendBulletMax;
	
    Weapon.WEAPON_STATE weaponState;

    /// <summary>
    /// Seconds since the last shot; set back to zero, not reduced by the interval, when a shot
    /// fires.
    /// </summary>
    float updateShotTime=0f;
    float shotInterval;
    int shotDamage;
    /// <summary>
    /// Gun transform found on the matching sub ship in Start; when it is null, the spawners use
    /// this object's own position.
    /// </summary>
    GameObject sub_obj;

    public QDataUpGradeSub abilityInfo;

	AllClearHandler allclear;
	
	
	//for bezier curved shot
	Vector3 targetPos = new Vector3(0,0,1);

	/// <summary>
	/// Damage is the base ShotDamage plus a percentage bonus from in-game parts, truncated to int:
	/// ShotDamage 200 with SubPlaneDamage 15 gives 200 + (int)(200 * 0.15) = 230. Without GameInfo
	/// or parts info the base alone is used, and with no abilityInfo shotDamage keeps its old
	/// value. The result is cached, so this must be called again when the bonus changes.
	/// </summary>
	public void SetSubShotDamage(){
		if(abilityInfo == null ){
			return;
		}
        shotDamage = abilityInfo.ShotDamage;
		if(Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.InGamePartsInfo != null){
	        shotDamage += (int)(abilityInfo.ShotDamage * (Global.PlayerInfo.GameInfo.InGamePartsInfo.SubPlaneDamage * 0.01f));
		}
	}
	void Start()
	{
		PlayerInfo player = Global.PlayerInfo;

		// In the main game the data comes from the current sub ship; in other scenes abilityInfo
		// must already be set on the component, because the next lines read it.
		if(Application.loadedLevelName == "MainGameScene")
		{
			abilityInfo = player.GameInfo.CurrentSubShip.UpgradeData;
		}
		
		// Shot_Cool is in hundredths of a second: 50 gives a 0.5 second interval.
		shotInterval = abilityInfo.Shot_Cool/100.0f;
		SetSubShotDamage();

		// The nearest ancestor tagged Player is tried first, so a weapon placed under a player
		// finds that player's ship; the scene-wide tag search is only the fallback.
		GameObject player_parent = Global.UtilFunction.GetParentObjTag(this.gameObject, "Player");
		
		if(player_parent == null)
			player_parent = GameObject.FindGameObjectWithTag("Player");
		if(null == player_parent)
			return;
		
		PlayerBehavior pb = player_parent.GetComponent<PlayerBehavior>();
		if(pb == null)
			return;
		
		if(bLeft)
		{
			if(null != pb.subShip0)
			{
				sub_obj = Global.UtilFunction.GetChild(pb.subShip0, "Gun");
			}
		}
		else
		{
			if(null != pb.subShip1)
			{
				sub_obj = Global.UtilFunction.GetChild(pb.subShip1, "Gun");
			}
		}
	}

	void Update()
	{
        // A dead weapon stops firing and also stops advancing the timer, so it resumes from the
        // same accumulated time if the state changes back.
        if (weaponState == Weapon.WEAPON_STATE.STATE_DEAD)
            return;

		if (Global.PlayerInfo.GameInfo != null && Global.PlayerInfo.GameInfo.IsStreamMode)
		{
			return;
		}
		
        
		// In the main game, when an all-clear handler is present, shooting waits until it reports
		// isGiveTimeScore.
		if(Application.loadedLevelName == "MainGameScene")
		{
			if(allclear != null)
			{
				if(!allclear.isGiveTimeScore)
					return;
			}
		}


	    updateShotTime += Time.deltaTime;
    	// At most one shot fires per frame and leftover time is dropped, so the real period rounds
    	// up to whole frames: with a 0.5 second interval and 0.3 second frames, a shot fires at
    	// 0.6 seconds and then every 0.6 seconds.
    	if (updateShotTime >= shotInterval)
		{
			updateShotTime = 0;
			InstantiateBullet();
		}
	}

	/// <summary>
	/// Only STATE_DEAD changes behaviour in this class; Update reads it each frame.
	/// </summary>
	public void SetWeaponState(Weapon.WEAPON_STATE state)
	{
        if (weaponState == state)
            return;
        weaponState = state;
	}

    void InstantiateBullet()
    {
        // SubTypes not listed below fire nothing. Each case group shares one spawner, which varies
        // the prefab or effect by SubType or ShotFx.
        SUB_TYPE type = abilityInfo.SubType;
        switch (type)
        {
            case SUB_TYPE.Rocket1:
            case SUB_TYPE.Rocket2:
            case SUB_TYPE.Rocket3:
                {
                    InstantiateHoming();
                }break;

            case SUB_TYPE.Drill1:
            case SUB_TYPE.Drill2:
            case SUB_TYPE.Drill3:
                {
                    InstantiateDriller();
                }break;

            case SUB_TYPE.Gun1:
            case SUB_TYPE.Gun2:
            case SUB_TYPE.Gun3:
                {
                    InstantiateGun();
                }break;

            case SUB_TYPE.Flame1:
            case SUB_TYPE.Flame2:
            case SUB_TYPE.Flame3:
                {
                    InstantiateFrame();
                }break;

            case SUB_TYPE.Laser1:
            case SUB_TYPE.Laser2:
            case SUB_TYPE.Laser3:
                {
                    InstantiateLaser();
                }break;

            case SUB_TYPE.Phantom:
            case SUB_TYPE.Phantom2:
                {
                    InstantiatePhantom();
                }break;

            case SUB_TYPE.Buster:
            case SUB_TYPE.Buster2:
                {
                    InstantiateBuster();
                } break;

            case SUB_TYPE.Trooper:
                {
                    InstantiateTrooper();
                } break;

			case SUB_TYPE.Crescendo1:
			case SUB_TYPE.Crescendo2:
			case SUB_TYPE.Crescendo3:
				{
				InstantiateCrecendo();
				}break;
        }
    }
	public void InstantiateLaser()
	{
        // The laser is parented to the gun so the beam moves with the sub ship instead of flying
        // free.
        GameObject bullet = Global.PrefabMgr.EnemySpawn(laserBullet.transform);
		// Each child is one visual variant. Particle systems are stopped together with their
		// children, and only the child whose name matches abilityInfo.ShotFx stays active, so one
		// prefab serves every grade.
		for (int i = 0; i < bullet.transform.GetChildCount(); i++)
        {
            Transform child = bullet.transform.GetChild(i);
			ParticleSystem ps = child.gameObject.GetComponent<ParticleSystem>();
			if (ps)
            {
            	ps.Stop(true);					
            }
			child.gameObject.SetActiveRecursively( child.name == abilityInfo.ShotFx);
        }
        if (null != sub_obj)
        {
            bullet.transform.position = sub_obj.transform.position;
            bullet.transform.parent = sub_obj.transform;
        }
        else
        {
            bullet.transform.position = this.transform.position;
            bullet.transform.parent = this.transform;
        }
		
		
		DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;
		if (info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}
	}

	
	public void InstantiateFrame()
	{
        GameObject bullet = Global.PrefabMgr.EnemySpawn(flameBullet.transform);

        for (int i = 0; i < bullet.transform.GetChildCount(); i++)
        {
            Transform child = bullet.transform.GetChild(i);
			ParticleSystem ps = child.gameObject.GetComponent<ParticleSystem>();
			if (ps)
            {
            	ps.Stop(true);					
            }
			child.gameObject.SetActiveRecursively( child.name == abilityInfo.ShotFx);
        }
		
        // The capsule grows forward from the bullet origin: ColliderSize 10 sets height 10 and
        // center z 5, so it covers local z from 0 to 10.
        var collider = bullet.GetComponent<CapsuleCollider>();
        if( null != collider)
        {
			float vColliderSize = abilityInfo.ColliderSize;
			float vCenter = vColliderSize / 2;
			
			collider.height = vColliderSize;
			collider.center = new Vector3(0f, 0f, vCenter);
        }
		
        // Like the laser, the flame stays parented to the gun and follows it.
        if (null != sub_obj)
        {
            bullet.transform.position = sub_obj.transform.position;
            bullet.transform.parent = sub_obj.transform;
        }
        else
        {
            bullet.transform.position = this.transform.position;
            bullet.transform.parent = this.transform;
        }
		
		DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;
		if (info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}
	}

	#region Gun
	// SP0100
	public void InstantiateGun()
    {
		Vector3 pos = this.transform.position;
		if(null != sub_obj)
		{
			pos = sub_obj.transform.position;
		}
		
		Quaternion targetRotation = Quaternion.LookRotation( targetPos );

		// The grade is chosen by ShotFx name; any other name falls back to gunBullet1.
		Transform objBullet = gunBullet1.transform;
		if(abilityInfo.ShotFx == "Sub2_Bullet1")
		{
			objBullet = gunBullet2.transform;
		}
		else if(abilityInfo.ShotFx == "Sub3_Bullet1")
		{
			objBullet = gunBullet3.transform;
		}
        // Unlike laser and flame, this bullet is placed but not parented, so it travels on its own
        // after spawning.
        GameObject bullet = Global.PrefabMgr.EnemySpawn(objBullet);
		bullet.transform.rotation = targetRotation;
        bullet.transform.position = pos;
		
        DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;
		if(info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}

        MissileBullet mb = bullet.GetComponent<MissileBullet>() as MissileBullet;
        if(null != mb)
        {
            mb.m_speed = abilityInfo.ShotSpeed;
        }
	}
	#endregion Gun
	
	//SP0200
    public void InstantiateHoming()
    {
		// Same grade selection as the gun, keyed on missile effect names.
		Transform objBullet = missileBullet1.transform;
		if(abilityInfo.ShotFx == "Sub2_Missile1")
		{
			objBullet = missileBullet2.transform;
		}
		else if(abilityInfo.ShotFx == "Sub3_Missile1")
		{
			objBullet = missileBullet3.transform;
		}
        GameObject bullet = Global.PrefabMgr.EnemySpawn( objBullet);			
        bullet.transform.position = this.transform.position;

        if (null != sub_obj)
        {
            bullet.transform.position = sub_obj.transform.position;
        }
        
		DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;  
		if (info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}

		// The prefab must carry a GuidedBullet, because its speed is set without a null check.
		GuidedBullet gb = bullet.GetComponent<GuidedBullet>() as GuidedBullet;
		gb.m_speed = abilityInfo.ShotSpeed;
	}
	
	//SP0300
	public void InstantiateDriller()
	{
		// Without a driller prefab no shot is spawned, although Update has already reset the
		// timer.
		if(null == drillerBullet)
		{
			return;
		}
	
        GameObject bullet = Global.PrefabMgr.EnemySpawn(drillerBullet.transform);
        // Same variant selection as the laser, but particle systems are not stopped.
        for (int i = 0; i < bullet.transform.GetChildCount(); i++)
        {
            Transform child = bullet.transform.GetChild(i);
			child.gameObject.SetActiveRecursively( child.name == abilityInfo.ShotFx);
        }
        bullet.transform.position = this.transform.position;
		if(null != sub_obj)
		{
			bullet.transform.position = sub_obj.transform.position;
		}

        DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;  
		if(info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}

        // ColliderSize is used as the sphere radius here, whereas the flame uses it as capsule
        // height.
        SphereCollider collider = bullet.GetComponent<SphereCollider>() as SphereCollider;
        if (collider != null)
        {
            collider.radius = abilityInfo.ColliderSize;
        }
		
		// The prefab must carry a MissileBullet, because its speed is set without a null check.
		MissileBullet mb = bullet.GetComponent<MissileBullet>() as MissileBullet;
		mb.m_speed = abilityInfo.ShotSpeed;
	}
	
	//SP0400
	public void InstantiateBuster()
	{
		GameObject bullet = null;

        if (abilityInfo == null)
        {
            return;
        }

        // Buster and Buster2 each need their own prefab; a missing prefab or any other SubType
        // spawns nothing.
        if (abilityInfo.SubType == SUB_TYPE.Buster)
        {
            if (busterBullet != null)
            {
                bullet = Global.PrefabMgr.EnemySpawn( busterBullet.transform);
            }
        }
        else if (abilityInfo.SubType == SUB_TYPE.Buster2)
        {
            if (busterBullet2 != null)
            {
                bullet = Global.PrefabMgr.EnemySpawn(busterBullet2.transform);
            }
        }
        else
        {
            return;
        }

        if (bullet == null)
        {
            return; 
        }

		bullet.transform.position = this.transform.position;
		if(null != sub_obj)
		{
			bullet.transform.position = sub_obj.transform.position;
		}

        // Buster bullets take damage, charge rate, speed and radius on BusterBullet itself rather
        // than on a DamageInfo.
        BusterBullet bb = bullet.GetComponent<BusterBullet>() as BusterBullet;
		
		if(null != bb)
		{
		    bb.BPChargeRate = abilityInfo.BombChargeSub;
		    bb.damage = shotDamage;
		    bb.m_speed = abilityInfo.ShotSpeed;
            bb.radius = abilityInfo.ColliderSize;
		}
	}
	
	//SP0500
	public void InstantiatePhantom()
	{
		GameObject bullet = Global.PrefabMgr.EnemySpawn( phantomBulllet.transform);
		bullet.transform.position = this.transform.position;
		if(null != sub_obj)
		{
			bullet.transform.position = sub_obj.transform.position;
		}
		// Only Phantom2 adds the extra shot effect. It is placed at the gun or at this object but
		// not parented.
		if(phantomSGradeShotEffect != null && abilityInfo.SubType == SUB_TYPE.Phantom2)
		{
			GameObject effectObj = Global.PrefabMgr.ParticleSpawn(phantomSGradeShotEffect.transform);
			
			if(effectObj != null)
			{
				if(null != sub_obj)
				{
					effectObj.transform.position = sub_obj.transform.position;
				}
				else
				{
					effectObj.transform.position = this.transform.position;
				}
			}
		}
		
		// The spawned object is itself a spawner: it receives the sub type, damage and speed, and
		// SetBullet is given the ShotFx name.
		SubVulcanSpawner info = bullet.GetComponent<SubVulcanSpawner>() as SubVulcanSpawner;       
		if(null != info)
		{
			info.subType = abilityInfo.SubType;
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.SetBullet(abilityInfo.ShotFx);
			info.Damage = shotDamage;
			info.shotSpeed = abilityInfo.ShotSpeed;
		}
	}
	
	//SP0600
	public void InstantiateTrooper()
	{
		// Any ShotFx other than the long-bullet name uses trooperBullet1.
		Transform objBullet = trooperBullet1.transform;
		if(abilityInfo.ShotFx == "Sub_LongBullet2")
		{
			objBullet = trooperBullet2.transform;
		}
		
		// The muzzle effect follows the gun when there is one; otherwise it is placed 25 units
		// ahead along z of this object and stays there. It is removed with Destroy after one
		// second rather than returned to the pool.
		if(this.ScavengerShotEffect != null)
		{
			GameObject effectObj = Global.PrefabMgr.EnemySpawn(ScavengerShotEffect.transform);
			if(effectObj != null)
			{
			
				if(this.sub_obj != null)
				{
					effectObj.transform.position = this.sub_obj.transform.position;
					effectObj.transform.parent = this.sub_obj.transform;
				}
				else
				{
					Vector3 effectPos = this.transform.position ;
					
					effectPos.z += 25;
					
					effectObj.transform.position = effectPos;
				}
				Destroy(effectObj, 1.0f);
						
			}
			else
			{
				Debug.Log("ScavengerShotEffect is null");
			}
		}
		
        GameObject bullet = Global.PrefabMgr.EnemySpawn(objBullet);
        bullet.transform.position = this.transform.position;
				
		if(null != sub_obj)
		{
			bullet.transform.position = sub_obj.transform.position;
		}
		
	    DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;  
		if(info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}
		
		MissileBullet mb = bullet.GetComponent<MissileBullet>() as MissileBullet;
        if(null != mb)
        {
            mb.m_speed = abilityInfo.ShotSpeed;
        }
	}

	public void InstantiateCrecendo()
	{
		// Step is read again before each volley, so a change in the sub ability data takes effect
		// on the next volley; if the lookup fails, the previous count is kept.
		QDataSubAbility subAbility = QGameDataMgr.Get.FindSubAbilityData(abilityInfo.SubID);
		if(subAbility != null)
		{
			crecendBulletMax = (int)subAbility.Step; 
		}
		
		FireCrecendo();
	}
	
	/// <summary>
	/// Shots fired so far in the current volley; it starts at 0 and returns to 0 when the volley
	/// ends.
	/// </summary>
	int CrecendoCount = 0;
	private void FireCrecendo()
	{
		++CrecendoCount;
		
		Transform objBullet = crecendoBullet.transform;
		GameObject bullet = Global.PrefabMgr.EnemySpawn(objBullet);
		bullet.transform.position = this.transform.position;
		if(null != sub_obj)
		{
			bullet.transform.position = sub_obj.transform.position;
		}
		
		DamageInfo info = bullet.GetComponent<DamageInfo>() as DamageInfo;  
		if(info)
		{
			info.BPChargeRate = abilityInfo.BombChargeSub;
			info.damage = shotDamage;
		}
		
		CrecendoBullet cb = bullet.GetComponent<CrecendoBullet>() as CrecendoBullet;
		if(null != cb)
		{
			cb.m_speed = abilityInfo.ShotSpeed;
			// The spread widens with each shot: from the left side the first three shots start
			// along (-1,0,-0.3), (-1,0,-0.6) and (-1,0,-0.9), and the right side mirrors x.
			if(bLeft)
				cb.firstDir = new Vector3(-1,0, -0.3f * CrecendoCount);
			else
				cb.firstDir = new Vector3(1,0, -0.3f * CrecendoCount);
			
			cb.bLeft = bLeft;
		}
		
		// Further shots are chained by name 0.1 seconds apart: with Step 3, shots fire at 0, 0.1
		// and 0.2 seconds, and the third resets the count. The volley runs alongside Update's
		// timer rather than through it.
		if(CrecendoCount < crecendBulletMax)
		{
			Invoke("FireCrecendo",0.1f);
		}
		else
		{
			CrecendoCount = 0;
		}
	}
}
