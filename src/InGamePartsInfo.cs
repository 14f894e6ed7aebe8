/*
 * Turns the parts installed on the current main ship into bonus values that other code reads from
 * the public properties. On each play event it clears every bonus, adds up the effect of each
 * supported part, and then applies part effects to the Player object. Several effects also push
 * their new value into live player components at once. Boss-specific main-shot amplifiers are
 * summed per boss type during that pass. They are added to MainShotDamage only while a matching
 * boss is on screen and taken off again when it leaves.
 */
using System.Collections;
using UnityEngine;

public class InGamePartsInfo
{
    public ArrayList InGamePartsList;

    /// <summary>
    /// Boss type codes, compared with a boss ID divided by 100 in OnBossAppeared.
    /// </summary>
    const int BossType_DarkStalk = 1000;
    const int BossType_RollingHunter = 1001;
    const int BossType_Destroyer = 1002;
    const int BossType_FlameLord = 1003;
    const int BossType_Trinity = 1005;

    /// <summary>
    /// Main-shot bonus totals per boss type, filled while parts are read and held back until that
    /// boss appears.
    /// </summary>
    int AmplifyMainShotDarkStalk;
    int AmplifyMainShotRollingHunter;
    int AmplifyMainShotDestroyer;
    int AmplifyMainShotFlameLord;
    int AmplifyMainShotTrinity;
    /// <summary>
    /// The amount currently added to MainShotDamage for the boss on screen, so OnBossDisappeared
    /// can take exactly that much off; 0 means none is applied.
    /// </summary>
    int AmplifiedMainShot;
    public InGamePartsInfo()
    {
        InGamePartsList = new ArrayList();

        // Both resets run before subscribing, so the properties read zero even before the first
        // play event.
        InitValueInfo();
        InitRemainValueInfo();

        Global.PlayerInfo.GameInfo.OnPlayerPlay += SetPartsInfoAbility;

        Global.PlayerInfo.GameInfo.OnBossAppeared += OnBossAppeared;
        Global.PlayerInfo.GameInfo.OnBossDisappeared += OnBossDisappeared;
    }

    public int MainShotDamage { get; set; }  // 메인샷 데미지 증가
    public int AddShotDamage { get; set; }   // 추가샷 데미지 증가
    public int BombDamage { get; set; }      // BP 폭탄 데미지 증가

    public float MagneticRange { get; set; }      	// 자력흡인 범위
    public float RiskShotRange { get; set; }      	// 데스콜라이더 증가
    public float TimeShiftCoolTime { get; set; }	// 타임시프트 쿨타임 감소
    public float BombShieldTime { get; set; }       // 방어막 유지 시간 증가

    public int BonusGoldPercent { get; set; }       // 보너스 골드 획득
    public int BonusScorePercent { get; set; }       // 보너스 점수 획득


    // 자폭
    public int SucideBombDamage { get; set; }
    public bool IsActiveSucideBomb { get; set; }

    // 보조기 공격력 증가
    public int SubPlaneDamage { get; set; }

    // 적 총알 속도 감소
    public int EnemyBulletSpeed { get; set; }

    // 3방 라인이펙트 보스부분 보조무기
    public int MainShotBPChargeRate{ get; set; }

    // 보스 무력화 쿨타임 감소
    public int BossStunnerCoolTime { get; set; }

    public int SuperShotDamage { get; set; }
    public bool IsSuperShotMode { get; set; }
    public int AddBombBpChargePenalty { get; set; }
    public int AddShotCoolTimeIncrease { get; set; }
    public int ChangeAddShotPlaneID { get; set; }

    /// <summary>
    /// Resets every per-play bonus except gold and score, which InitRemainValueInfo resets.
    /// </summary>
    private void InitValueInfo()
    {
        // 메인샷 데미지 증가
        MainShotDamage = 0;

        // 추가샷 데미지 증가
        AddShotDamage = 0;
        
        // 봄 데미지 증가
        BombDamage = 0;

        // 자력흡인 범위
        MagneticRange = 0;

        // 데스콜라이더 증가
        RiskShotRange = 0;

        // 타임시프트 쿨타임 감소
        TimeShiftCoolTime = 0;

        // 방어막 유지 시간 증가
        BombShieldTime = 0;

        // 자폭
        SucideBombDamage = 0;
        IsActiveSucideBomb = false;

        // 보조기 공격력 증가
        SubPlaneDamage = 0;

        // 적 총알 속도 감소
        EnemyBulletSpeed = 0;

        // 3방 라인이펙트 보스부분 보조무기
        MainShotBPChargeRate = 0;

        // 보스 무력화 쿨타임 감소
        BossStunnerCoolTime = 0;

        // 고성능 엔진
        AmplifiedMainShot = 0;
        AmplifyMainShotDarkStalk = 0;
        AmplifyMainShotRollingHunter = 0;
        AmplifyMainShotDestroyer = 0;
        AmplifyMainShotFlameLord = 0;
        AmplifyMainShotTrinity = 0;

        // 과충전 주포시스템
        SuperShotDamage = 0;
        IsSuperShotMode = false;
        AddBombBpChargePenalty = 0;
        
        //  니트로글라이서
        AddShotCoolTimeIncrease = 0;

        // 팔콘 그라디에이터-파이브 강제교체. 보유중인 파츠 강화 효과가 있다면 그대로 남아있을 수 있으니 재계산하여 강제교체
        ChangeAddShotPlaneID = 0;
    }

    private void InitRemainValueInfo()
    {
        // 보너스 획득
        BonusGoldPercent = 0;
        BonusScorePercent = 0;
    }

    /// <summary>
    /// Recomputes from zero on every play so that bonuses do not pile up across plays, gold and
    /// score percentages included.
    /// </summary>
    private void SetPartsInfoAbility()
    {
        InitValueInfo();
        InitRemainValueInfo();

        // With no parts installed the method returns before the Player effects are applied,
        // leaving all bonuses at zero.
        if (Global.PlayerInfo.GameInfo.CurrentMainShip.InstalledPartsCount() == 0)
            return;

        ArrayList equippedParts = Global.PlayerInfo.GameInfo.CurrentMainShip.installedParts;

        // Parts are handled in list order and most effects add up, so two parts with the same
        // effect stack.
        foreach (PartsAbilityInfo tmp in equippedParts)
        {
            // 파츠 이펙트 지원여부
            if (tmp.Unsupported == true) continue;
            CheckPartsAbility(tmp.Detail);
        }

        // Runs after all parts are counted; it is skipped when no object tagged Player is found.
        GameObject Player = GameObject.FindWithTag("Player");
        if (Player)
        {
            Global.UtilFunction.AddPartsEffect(Player);
        }
    }

    /// <summary>
    /// Picks the handler by the part's effect type and ignores types not listed. Most handlers only
    /// add to totals, while the add-shot, sub-plane and risk-shot ones also update live components
    /// on the Player object at once.
    /// </summary>
    private void CheckPartsAbility(QDataPartsAbility partsAbility)
    {
        switch (partsAbility.PartsEffect)
        {
            case PARTS_EFFECT.MainShotDamageIncrease: MainShotDamageIncrease(partsAbility); break;
            case PARTS_EFFECT.AddShotDamageIncrease: AddShotDamageIncrease(partsAbility); break;
            case PARTS_EFFECT.SubPlaneDamageIncrease: SubPlaneDamageIncrease(partsAbility); break;
            case PARTS_EFFECT.RiskShotSensor: RiskShotSensor(partsAbility); break;
            case PARTS_EFFECT.BonusGold: BonusGold(partsAbility); break;
            case PARTS_EFFECT.BonusScore: BonusScore(partsAbility); break;
            case PARTS_EFFECT.BombDamageIncrease: BombDamageIncrease(partsAbility); break;
            case PARTS_EFFECT.BombChargeIncrease: BombChargeIncrease(partsAbility); break;
            case PARTS_EFFECT.BombShieldTimeIncrease: BombShieldTimeIncrease(partsAbility); break;
            case PARTS_EFFECT.MagneticRangeIncrease: MagneticRangeIncrease(partsAbility); break;
            case PARTS_EFFECT.TimeShiftCoolTimeDecrease: TimeShiftCoolTimeDecrease(partsAbility); break;
            case PARTS_EFFECT.BossStunnerCoolTimeDecrease: BossStunnerCoolTimeDecrease(partsAbility); break;
            case PARTS_EFFECT.SucideBomb: SucideBomb(partsAbility); break;
            case PARTS_EFFECT.SlowEnemyBullet: SlowEnemyBullet(partsAbility); break;
																						 
            // The _A, _B and _C combinations each give PartsEffectValue1 to the main shot and
            // PartsEffectValue2 to the add shot, bonus gold or bomb damage respectively.
            case PARTS_EFFECT.MainShotDamageIncrease_A:											 
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);					 
                AddShotDamageIncrease(partsAbility.PartsEffectValue2);					 
                break;																	 
            case PARTS_EFFECT.MainShotDamageIncrease_B:											 
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);					 
                BonusGold(partsAbility.PartsEffectValue2);								 
                break;																	 
            case PARTS_EFFECT.MainShotDamageIncrease_C:											 
                MainShotDamageIncrease(partsAbility.PartsEffectValue1);					 
                BombDamageIncrease(partsAbility.PartsEffectValue2);						 
                break;																	 
																						 
            // Amplifiers use PartsEffectValue2 and are only stored here; OnBossAppeared applies
            // them.
            case PARTS_EFFECT.Amplify_MainShot_DarkStalk:										 
                AmplifyMainShotDarkStalk += partsAbility.PartsEffectValue2;				 
                break;																	 
            case PARTS_EFFECT.Amplify_MainShot_RollingHunter:									 
                AmplifyMainShotRollingHunter += partsAbility.PartsEffectValue2;			 
                break;																	 
            case PARTS_EFFECT.Amplify_MainShot_Destroyer:										 
                AmplifyMainShotDestroyer += partsAbility.PartsEffectValue2;				 
                break;																	 
            case PARTS_EFFECT.Amplify_MainShot_FlameLord:										 
                AmplifyMainShotFlameLord += partsAbility.PartsEffectValue2;				 
                break;																	 
            case PARTS_EFFECT.Amplify_MainShot_Trinity:											 
                AmplifyMainShotTrinity += partsAbility.PartsEffectValue2;				 
                break;																	 
																						 
            // Each super-shot part sets the mode, adds its Value1 to the BP charge penalty and
            // raises the leveling max BP once, if stage leveling exists.
            case PARTS_EFFECT.MainShotChangeTo_SuperShot:										 
                IsSuperShotMode = true;													 
                AddBombBpChargePenalty += partsAbility.PartsEffectValue1;				 
                if (SpawnEnemyMgr.Get.SpawnstageLeveling != null)						 
                {																		 
                    SpawnEnemyMgr.Get.SpawnstageLeveling.AddLevelingMaxBP();			 
                }																		 
                break;																	 
            case PARTS_EFFECT.SuperDamageIncrease:												 
                SuperShotDamage += partsAbility.PartsEffectValue1;						 
                break;

            // Raises add-shot cooldown and damage, then refreshes both on every SubWeaponEquip of
            // the player whose isGrageR_AddShot is false.
            case PARTS_EFFECT.AddShotEnchant_A:
                AddShotCoolTimeIncrease += partsAbility.PartsEffectValue1;
                AddShotDamage += partsAbility.PartsEffectValue2;
                {
                    GameObject player = GameObject.FindWithTag("Player");
                    if (player != null)
                    {
                        SubWeaponEquip[] comps = player.GetComponents<SubWeaponEquip>();
                        foreach (var equip in comps)
                        {
                            if (equip.isGrageR_AddShot == false)
                            {
                                equip.SetAddShotCoolTime();
                                equip.SetAddShotDamage();
                            }
                        }
                    }
                }
                break;
            case PARTS_EFFECT.AddShotChangeTo_Huntress:
                // Assigned, not added, so with several such parts the last one read wins.
                ChangeAddShotPlaneID = partsAbility.PartsEffectValue1;
                MainShotBPChargeRate += partsAbility.PartsEffectValue2;
                {
                    GameObject player = GameObject.FindWithTag("Player");
                    if (player != null)
                    {
                        SubWeaponEquip[] comps = player.GetComponents<SubWeaponEquip>();
                        foreach (var equip in comps)
                        {
                            if (equip.isGrageR_AddShot == false)
                            {
                                // Swaps the add shot on each matching SubWeaponEquip to the new
                                // plane ID, using the preloaded Huntress3Addshot.
                                equip.SetAddShotData(ChangeAddShotPlaneID, Global.PrefabMgr.preloader.Huntress3Addshot);
                            }
                        }
                    }
                }
                break;

            default: break;
        }
    }

    private void MainShotDamageIncrease(QDataPartsAbility partsAbility) 
    {
        MainShotDamageIncrease(partsAbility.PartsEffectValue1);
    }
    /// <summary>
    /// Used both by parts and by the boss amplifier, which MainShotDamageDecrease later undoes.
    /// </summary>
    private void MainShotDamageIncrease(int PartsEffectValue) 
    {  
        MainShotDamage += PartsEffectValue; 
    }
    private void MainShotDamageDecrease(int PartsEffectValue) 
    {
        MainShotDamage -= PartsEffectValue;
    }

    private void AddShotDamageIncrease(QDataPartsAbility partsAbility) 
    {
        AddShotDamageIncrease(partsAbility.PartsEffectValue1);
    }
    /// <summary>
    /// Besides raising the total, refreshes the damage of every SubWeaponEquip on the player whose
    /// isGrageR_AddShot is false; with no Player object only the total changes.
    /// </summary>
    private void AddShotDamageIncrease(int PartsEffectValue)
    {
        AddShotDamage += PartsEffectValue;

        {
            GameObject scriptHolder = GameObject.FindWithTag("Player");
            if (scriptHolder != null)
            {
                SubWeaponEquip[] comps = scriptHolder.GetComponents<SubWeaponEquip>();
                foreach (var equip in comps)
                {
                    if (equip.isGrageR_AddShot == false)
                    {
                        equip.SetAddShotDamage();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pushes the new total to every active WeaponChild under the player.
    /// </summary>
    private void SubPlaneDamageIncrease(QDataPartsAbility partsAbility) 
    {
        SubPlaneDamage += partsAbility.PartsEffectValue1;
        GameObject scriptHolder = GameObject.FindWithTag("Player");
        if (scriptHolder != null)
        {
            WeaponChild[] comps2 = scriptHolder.GetComponentsInChildren<WeaponChild>();
            foreach (var weapon in comps2)
            {
                weapon.SetSubShotDamage();
            }
        }        
    }
    /// <summary>
    /// The radius is recomputed from the ship's base size with the accumulated percentage each
    /// time, so stacking does not compound: base 2 with parts of 10 and then 15 gives 2.2, then
    /// 2.5.
    /// </summary>
    private void RiskShotSensor(QDataPartsAbility partsAbility) 
    {
        RiskShotRange += partsAbility.PartsEffectValue1;
        
        float tmpRiskCollider = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.RiskColliderSize;
        tmpRiskCollider = tmpRiskCollider + (tmpRiskCollider * RiskShotRange * 0.01f);

       
        
        GameObject childObject = Global.UtilFunction.GetChild(GameObject.FindWithTag("Player"), "RiskCollider");
        if (childObject != null)
        {
            SphereCollider sphereCollider = childObject.GetComponent<SphereCollider>();
            if (sphereCollider != null)
            {
                sphereCollider.radius = tmpRiskCollider;
            }
        }
    }

    private void BonusGold(QDataPartsAbility partsAbility) 
    {
        BonusGold(partsAbility.PartsEffectValue1);
    }
    private void BonusGold(int PartsEffectValue)
    {
        BonusGoldPercent += PartsEffectValue;
    }
    private void BonusScore(QDataPartsAbility partsAbility) 
    {
        BonusScorePercent += partsAbility.PartsEffectValue1;
    }
    private void BombDamageIncrease(QDataPartsAbility partsAbility)
    {
        BombDamageIncrease(partsAbility.PartsEffectValue1);
    }
    private void BombDamageIncrease(int PartsEffectValue)
    {
        BombDamage += PartsEffectValue;
    }
    private void BombChargeIncrease(QDataPartsAbility partsAbility)
    {
        MainShotBPChargeRate += partsAbility.PartsEffectValue1;
    }
    /// <summary>
    /// Uses the part's MaintainTime rather than an effect value.
    /// </summary>
    private void BombShieldTimeIncrease(QDataPartsAbility partsAbility)
    {
        BombShieldTime += partsAbility.MaintainTime;
    }

    /// <summary>
    /// This effect and the two cooldown effects below read PartsEffectValue2, not
    /// PartsEffectValue1.
    /// </summary>
    private void MagneticRangeIncrease(QDataPartsAbility partsAbility) 
    {
        MagneticRange += partsAbility.PartsEffectValue2;
    }
    private void TimeShiftCoolTimeDecrease(QDataPartsAbility partsAbility) 
    {
        TimeShiftCoolTime += partsAbility.PartsEffectValue2;
    }

    private void BossStunnerCoolTimeDecrease(QDataPartsAbility partsAbility)
    {
        BossStunnerCoolTime += partsAbility.PartsEffectValue2;
    }

    /// <summary>
    /// Any single part turns the suicide bomb on, and damage from several parts adds up.
    /// </summary>
    private void SucideBomb(QDataPartsAbility partsAbility) 
    {
        IsActiveSucideBomb = true;
        SucideBombDamage += partsAbility.PartsEffectValue1;
    }
    private void SlowEnemyBullet(QDataPartsAbility partsAbility)
    {
        EnemyBulletSpeed += partsAbility.PartsEffectValue1;
    }

    /// <summary>
    /// Boss IDs are grouped by hundreds: 100207 divided by 100 is 1002, the Destroyer type. An
    /// unknown type or a zero total leaves MainShotDamage unchanged.
    /// </summary>
    private void OnBossAppeared(int bossID)
    {
        switch (bossID / 100)
        {
            case BossType_DarkStalk:    AmplifiedMainShot = AmplifyMainShotDarkStalk; break;
            case BossType_RollingHunter:    AmplifiedMainShot = AmplifyMainShotRollingHunter; break;
            case BossType_Destroyer:    AmplifiedMainShot = AmplifyMainShotDestroyer; break;
            case BossType_FlameLord:    AmplifiedMainShot = AmplifyMainShotFlameLord; break;
            case BossType_Trinity:  AmplifiedMainShot = AmplifyMainShotTrinity; break;
            default:    AmplifiedMainShot = 0;  break;
        }

        if (AmplifiedMainShot == 0)
        {
            return;
        }

        MainShotDamageIncrease(AmplifiedMainShot);
    }
    /// <summary>
    /// Takes back exactly what OnBossAppeared added and clears the record, so a second disappear
    /// event changes nothing.
    /// </summary>
    private void OnBossDisappeared()
    {
        if (AmplifiedMainShot == 0)
        {
            return;
        }

        MainShotDamageDecrease(AmplifiedMainShot);
        AmplifiedMainShot = 0;
    }
}
