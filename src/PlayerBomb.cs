/*
 * Carries out the player's bomb attacks. Each attack spawns effect prefabs, sets their damage,
 * adds buffs to this object, turns enemy bullets into score items, and calls the callbacks on
 * Global.PlayerInfo.GameInfo. Start finds the player and loads the default laser and claymore
 * prefabs. OnAirBombing finds the player again on every call, while OnPlayerBomb uses the player
 * and playerBehavior that Start cached. OnAirBombing switches enemy firing off through
 * GameInfo.EnemyShotBullet, and an Invoke by method name switches it back on two seconds later.
 */
using UnityEngine;

public class PlayerBomb : MonoBehaviour
{

    /// <summary>
    /// Parent for the aura and laser effects, and the position source for effects placed at the
    /// ship.
    /// </summary>
    private GameObject player = null;
    private PlayerBehavior playerBehavior;
    private PlayerBombInfo bombInfo;

    public GameObject bombActive = null;												//폭탄 아우라		
    public GameObject bombEffect = null;												//폭탄 사용 이펙트
    public GameObject bombBullet = null;												//탄 날리는 폭탄
    public GameObject bombNormal = null;												//일반 폭탄
    public GameObject bombLazer = null;
    public GameObject bombClaymore = null;

    void Start()
    {
        // An ancestor tagged Player is preferred. If there is none, the first object with that tag
        // in the scene is used.
        player = Global.UtilFunction.GetParentObjTag(gameObject, "Player");

        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        if (null != player)
        {
            playerBehavior = player.GetComponent<PlayerBehavior>();
        }

        bombInfo = this.GetComponent<PlayerBombInfo>();

        //폭탄2
        if (bombLazer == null)
        {
            bombLazer = Resources.Load("Plane_LaserBomb") as GameObject;
        }
        //폭탄3
        if (bombClaymore == null)
        {
            bombClaymore = Resources.Load("ClaymoreBomb") as GameObject;
        }
    }


    //공중 폭격기 폭탄
    public void OnAirBombing()
    {
        // The player is looked up again here and not taken from Start's result.
        player = Global.UtilFunction.GetParentObjTag(gameObject, "Player");

        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        if (null != player)
        {
            playerBehavior = player.GetComponent<PlayerBehavior>();
        }

        GameObject bomb = null;

        if (bombActive)
        {
            // The aura comes from the pool at the origin. It is then parented to the player with a
            // zero local position so it follows the ship. If no player is found, it stays at the
            // world origin.
            bomb = Global.ObjectPool.GetObject(bombActive, new Vector3(0, 0, 0), Quaternion.identity);
        }

        if (null != bomb && null != player)
        {
            bomb.transform.parent = player.transform;
            bomb.transform.localPosition = new Vector3(0, 0, 0);
        }

		//폭격기(단순폭탄?)
		if(null != bombNormal)
		{
			GameObject normalBomb = Global.PrefabMgr.EnemySpawn(bombNormal.transform);
			normalBomb.transform.position = Vector3.zero;
		}


		//폭격기(탄부숨)
		if(null != bombBullet)
		{
			GameObject EnemyBomb = Global.PrefabMgr.EnemySpawn(bombBullet.transform);

			//생성된 폭탄 z값 버그로 인해 강제로 설정해줌
			EnemyBomb.transform.position = new Vector3(0, 0, 0);
			EnemyBomb.transform.localPosition = new Vector3(0, 0, 0);

			//생성된 폭탄 대미지 강제로 설정해줌
			DamageInfo bomb_damageinfo = EnemyBomb.GetComponentInChildren<DamageInfo>();
			if( bomb_damageinfo )
			{
				bomb_damageinfo.damage = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BombPower;
				Debug.Log(bomb_damageinfo.damage.ToString());
				bomb_damageinfo.BPChargeRate = 0f;
			}
		}

        // A fixed two seconds is used here for the magnet buff, the shield and the pause in enemy
        // fire.
        float time = 2.0f;

        if (null != this.playerBehavior)
        {
            ClearBullet();

            BuffInfo magneticBuff = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.BombMagnetic);
            magneticBuff.duration = time;

            // If a shield buff already exists, it is extended instead of adding a RiskShield.
            if (false == IsHasShieldBuff(time))
            {
                BuffInfo shieldBuff = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.RiskShield);
                shieldBuff.duration = time;
            }
        }

        Global.PlayerInfo.GameInfo.EnemyShotBullet = false;
        // Invoke finds the method by its name string, so renaming OnRetrunEnemyShotBullet would
        // stop enemy fire from coming back, with no compile error.
        Invoke("OnRetrunEnemyShotBullet", time);

        if (null != Global.PlayerInfo.GameInfo.OnUseBomb)
        {
            Global.PlayerInfo.GameInfo.OnUseBomb();
        }

        QSoundMgr.Get.Play("Sound/Sound/ItemBoom_Obj", false);
    }


    /// <summary>
    /// Scans the BuffInfo components on this object for the first ItemShield, RiskShield or
    /// RiskControlShield. It calls CheckShieldBuff on that buff and raises its duration to at least
    /// the given value. For example, 1.5 remaining with 2 requested gives 2, and 3 remaining gives
    /// 3. Only the first match changes. A false result tells the caller to add its own shield.
    /// </summary>
    private bool IsHasShieldBuff(float duration)
    {
        bool isHas = false;

        BuffInfo[] buffs = gameObject.GetComponents<BuffInfo>();
        foreach (BuffInfo buff in buffs)
        {
            if ((BuffInfo.Buff_Type.ItemShield == buff.buffType ||
                BuffInfo.Buff_Type.RiskShield == buff.buffType ||
                BuffInfo.Buff_Type.RiskControlShield == buff.buffType) )
            {
                isHas = true;
                buff.CheckShieldBuff();
                buff.duration = Mathf.Max(buff.duration, duration);
                break;
            }
        }

        return isHas;
    }

    //폭탄 관련된 처리 부분.
    public void OnPlayerBomb()
    {
        GameObject bomb = null;

        if (bombActive)
        {
            bomb = Global.ObjectPool.GetObject(bombActive, new Vector3(0, 0, 0), Quaternion.identity);
        }

        if (null != bomb && null != player)
        {
            bomb.transform.parent = player.transform;
            bomb.transform.localPosition = new Vector3(0, 0, 0);
        }


        // Set to false only on the claymore paths that actually spawned an effect. It decides
        // whether bullets are cleared and a RiskShield is added further down.
        bool isRiskShield = true;

        // The group lookup and the ability-data lookup both use the same planeType.
        MAIN_PLANE_GROUP playerGroup = Global.UtilFunction.GetPlayerGroup(this.playerBehavior.planeType);
        QDataPlaneAbility abilityInfo = QGameDataMgr.Get.FindPlaneAbilityData(this.playerBehavior.planeType);

        GameObject particle = null;
        // The first chain picks the effect by plane group. An ability Step of 4 or more selects
        // the preloader's GradeR variant, and missing ability data falls back to the field prefab.
        // For example, TopGun at Step 4 gives GradeR_LaserBomb, and at Step 3 gives bombLazer.
        if (playerGroup == MAIN_PLANE_GROUP.TopGun)
        {
            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_LaserBomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
            }

            if (particle != null)
            {
                // The laser is parented to the player so it moves with the ship. The claymore
                // effect below is only positioned, so it stays where it was fired.
                particle.transform.parent = player.transform;
                particle.transform.position = player.transform.position;

                QSoundMgr.Get.Play("Sound/Sound/PlayerBoom2_Obj", false);
            }
        }
        else if (playerGroup == MAIN_PLANE_GROUP.Angel)
        {

            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
            }

            if (particle != null)
            {
                particle.transform.parent = player.transform;
                particle.transform.position = player.transform.position;

                QSoundMgr.Get.Play("Sound/Sound/AngleLaseBomb_Obj", false);
            }

        }
        else if (playerGroup == MAIN_PLANE_GROUP.Claymore ||
            playerGroup == MAIN_PLANE_GROUP.Volcano)		//클레이모어 폭격기
        {
            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_WaveBomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombClaymore.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombClaymore.transform);
            }

            if (particle != null)
            {
                particle.transform.position = player.transform.position;

                QSoundMgr.Get.Play("Sound/Sound/ClayBoom_Obj", false);
                QSoundMgr.Get.Play("Sound/Sound/PlayerBoomSuper_Obj", false);

                isRiskShield = false;
            }
        }
        else if (playerGroup == MAIN_PLANE_GROUP.Soul)
        {
            if (this.playerBehavior.planeType == MAIN_PLANE_TYPE.DarkSoul1)
            {
                particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.DarkSoulBomb.transform);
                if (particle != null)
                {
                    particle.transform.position = player.transform.position;
                }

                if (particle != null)
                {
                    QSoundMgr.Get.Play("Sound/Sound/DarkSoulBombSound", false);
                }
            }
            else if (this.playerBehavior.planeType == MAIN_PLANE_TYPE.HolyAvenger1)
            {
                particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ShiningSoulBomb.transform);
            }
        }
        else
        {
            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_Bomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombEffect.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombEffect.transform);
            }

            if (particle != null)
            {
                QSoundMgr.Get.Play("Sound/Sound/PlayerBoom_Obj", false);
            }
        }


        // This second chain, keyed by n_BombType, runs after the group chain. For values 1, 2, 3,
        // 7 or 8 it spawns another effect and particle then points to it, so the damage below goes
        // to this later effect only.
        if (this.playerBehavior.n_BombType == 1)
        {

            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_Bomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombEffect.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombEffect.transform);
            }

            if (particle != null)
            {
                QSoundMgr.Get.Play("Sound/Sound/PlayerBoom_Obj", false);
            }
        }



        //폭탄 2번
        else if (this.playerBehavior.n_BombType == 2)
        {

            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_LaserBomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombLazer.transform);
            }

            if (particle != null)
            {
                particle.transform.parent = player.transform;
                particle.transform.position = player.transform.position;

                QSoundMgr.Get.Play("Sound/Sound/PlayerBoom2_Obj", false);
            }
        }

        else if (this.playerBehavior.n_BombType == 3)
        {

            if (abilityInfo != null)
            {
                if (abilityInfo.Step >= 4)
                {
                    particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.GradeR_WaveBomb.transform);
                }
                else
                {
                    particle = Global.PrefabMgr.EnemySpawn(bombClaymore.transform);
                }
            }
            else
            {
                particle = Global.PrefabMgr.EnemySpawn(bombClaymore.transform);
            }

            if (particle != null)
            {
                particle.transform.position = player.transform.position;

                QSoundMgr.Get.Play("Sound/Sound/ClayBoom_Obj", false);
                QSoundMgr.Get.Play("Sound/Sound/PlayerBoomSuper_Obj", false);


                // Bomb type 3 also skips the bullet clearing and the RiskShield. It gets the
                // claymore shield buffs below instead.
                isRiskShield = false;
            }
        }

        else if (this.playerBehavior.n_BombType == 7 || this.playerBehavior.n_BombType == 8)
        {
            if (this.playerBehavior.n_BombType == 7)
            {
                particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.DarkSoulBomb.transform);
                if (particle != null)
                {
                    particle.transform.position = player.transform.position;
                }

                if (particle != null)
                {
                    QSoundMgr.Get.Play("Sound/Sound/DarkSoulBombSound", false);
                }
            }
            else if (this.playerBehavior.n_BombType == 8)
            {
                particle = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ShiningSoulBomb.transform);
            }
        }


        // 폭탄 데미지
        int bombDamage = 0;
        // Damage is the ship's BombPower plus its bomb's AddBombPower. It stays 0 when there is no
        // current main ship.
        if (Global.PlayerInfo.GameInfo.CurrentMainShip != null)
        {
            bombDamage = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BombPower
                + Global.PlayerInfo.GameInfo.CurrentMainShip.Bomb.Detail.AddBombPower;
        }

        if (null != particle)
        {
            DamageInfo bomb_damageinfo = particle.GetComponentInChildren<DamageInfo>();
            if (bomb_damageinfo)
            {
                bomb_damageinfo.BPChargeRate = 0f;

                if (null != Global.PlayerInfo.GameInfo &&
                    null != Global.PlayerInfo.GameInfo.InGamePartsInfo)
                {
                    // The parts bonus is a percentage truncated to int. For example, 1000 with
                    // BombDamage 20 becomes 1000 + (int)(1000 × 20 × 0.01) = 1200.
                    bombDamage += (int)(bombDamage * Global.PlayerInfo.GameInfo.InGamePartsInfo.BombDamage * 0.01f);
                }
                bomb_damageinfo.damage = bombDamage;
            }
        }

        // 폭탄 버프
        float itemTimeBonus = 0f;

        float time = 0f;
        if (Global.PlayerInfo.GameInfo.CurrentMainShip != null)
        {
            // Example: BombSafetyTime 3000 and ItemTimeBonus 500 give 3.0 + 0.5 = 3.5. A parts
            // BombShieldTime of 50 then adds 0.5, for 4.0 in all.
            itemTimeBonus = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.ItemTimeBonus * 0.001f;
            time = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BombSafetyTime * 0.001f;
        }
        time += itemTimeBonus;

        if (null != Global.PlayerInfo.GameInfo &&
            null != Global.PlayerInfo.GameInfo.InGamePartsInfo)
        {
            time += Global.PlayerInfo.GameInfo.InGamePartsInfo.BombShieldTime * 0.01f;
        }

        // Every buff below uses the same computed time. They are applied only when playerBehavior
        // is present.
        if (null != this.playerBehavior)
        {
            if (this.playerBehavior.planeType == MAIN_PLANE_TYPE.HolyAvenger1)
            {
                BuffInfo buffInfo = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot);
                buffInfo.duration = time;
            }
            else if (playerGroup == MAIN_PLANE_GROUP.Volcano)
            {
                BuffInfo buffInfo1 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot);
                buffInfo1.duration = time;

                BuffInfo buffInfo2 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield);
                buffInfo2.duration = time;
            }

            // Bomb type 3 gets a claymore shield (the GradeR version at Step 4 or more) plus
            // SuperShot. Every other type goes through the RiskShield path.
            if (this.playerBehavior.n_BombType == 3)
            {
                if (abilityInfo != null)
                {
                    if (abilityInfo.Step >= 4)
                    {
                        BuffInfo buffInfo1 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield_GradeR);
                        buffInfo1.duration = time;
                    }
                    else
                    {
                        BuffInfo buffInfo1 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield);
                        buffInfo1.duration = time;
                    }
                }
                else
                {
                    BuffInfo buffInfo1 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.ClaymoreShield);
                    buffInfo1.duration = time;
                }

                BuffInfo buffInfo2 = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.SuperShot);
                buffInfo2.duration = time;
            }
            else
            {
                if (isRiskShield)
                {
                    ClearBullet();

                    if (false == IsHasShieldBuff(time))
                    {
                        Debug.Log("RiskShield duration: " + time.ToString());
                        BuffInfo shieldBuff = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.RiskShield);
                        shieldBuff.duration = time;
                    }
                }
            }

            // The magnet buff is added on every use while playerBehavior exists.
            BuffInfo magneticBuff = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.BombMagnetic);
            magneticBuff.duration = time;
        }

        // 폭탄 사용 처리
        if (Global.PlayerInfo.GameInfo.BombChance <= 0)
        {
            Global.PlayerInfo.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BombOn, false);

            if (null != Global.PlayerInfo.GameInfo.OnBombDisable)
            {
                Global.PlayerInfo.GameInfo.OnBombDisable();
            }
        }

        // OnUseBomb fires after the disable check, so it also runs for the last bomb.
        if (null != Global.PlayerInfo.GameInfo.OnUseBomb)
        {
            Global.PlayerInfo.GameInfo.OnUseBomb();
        }
    }


    /// <summary>
    /// Called only through the name-based Invoke in OnAirBombing.
    /// </summary>
    void OnRetrunEnemyShotBullet()
    {
        Global.PlayerInfo.GameInfo.EnemyShotBullet = true;
    }


    /// <summary>
    /// For each object tagged EnemyBullet, a Core item is dropped at its position before the
    /// OnClearBullet message. Some receivers despawn on that message. Objects with no receiver
    /// ignore it because of DontRequireReceiver.
    /// </summary>
    void ClearBullet()
    {
        Debug.Log("ClearBullet");
        GameObject[] targets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        foreach (GameObject target in targets)
        {
            DropScoreItem(target.transform.position);

            target.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
        }
    }

    void DropScoreItem(Vector3 bulletPos)
    {
        INGAME_ITEM_ID item = INGAME_ITEM_ID.Core;
        RewardInfo.CreateItem(bulletPos, item);
    }
}
