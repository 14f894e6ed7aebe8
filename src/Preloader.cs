/*
 * Declares a Unity component that holds nothing but public serialized references. These are mostly
 * single GameObject fields, plus three GameObject arrays and one AnimationClip, and each is filled
 * in the Unity inspector on the scene or prefab that carries the component. The class has no
 * methods, so it does no work of its own: other code must reach an instance and read the fields it
 * needs. Any field left unassigned reads as null, so every reader has to allow for that before
 * using the value.
 */
using UnityEngine;

/// <summary>
/// Every member is a public field of a type Unity can serialize, so Unity saves each assignment
/// with the scene or prefab under the field's name. Renaming a field drops its stored reference
/// unless the old name is mapped, for example with FormerlySerializedAs. Reordering fields only
/// changes the inspector layout and leaves stored data intact.
/// </summary>
public class Preloader : MonoBehaviour
{
    /// <summary>
    /// Zem1 to Zem4 are four separate fields whose numbers exist only in their names. Code that
    /// chooses one by a number must map that number to the field itself, unlike the arrays further
    /// down, which can be indexed.
    /// </summary>
    public GameObject Zem1;

    public GameObject Zem2;

    public GameObject Zem3;

    public GameObject Zem4;

    public GameObject Core;

    public GameObject SuperShot;

    public GameObject DoubleCore;

    public GameObject PowerUp;

    public GameObject RecoveryHp;

    public GameObject ChargeBp;

    public GameObject DoubleScore;

    public GameObject Shield;

    public GameObject CallBombard;

    public GameObject ScoreBronze;

    public GameObject ScoreSilver;

    public GameObject ScoreGold;

    /// <summary>
    /// ProtectShield and ProtectShieldOffEffect, like the other shield and off-effect pairs below,
    /// are independent references. Nothing here links them, so assigning one in the inspector
    /// leaves its partner unset.
    /// </summary>
    public GameObject ProtectShield;

    public GameObject ProtectShieldOffEffect;

    public GameObject BossPowerDownEffect;

    public GameObject DebuggingPanel;

    public GameObject ClearbulletEffect;

    public GameObject MagneticEffect;

    public GameObject RiskShotEffect;

    public GameObject InGameText;

    public GameObject BossStunEffect;

    public GameObject ItemShield;

    public GameObject ItemShieldOffEffect;

    public GameObject RiskShield;

    public GameObject ClaymoreShield;

    public GameObject ShieldOffEffect;

    public GameObject ClaymoreShieldOffEffect;

    /// <summary>
    /// These are eight fields ending in TextEffect, each a separate slot. A new entry of this kind
    /// needs its own field and its own inspector assignment.
    /// </summary>
    public GameObject PowerUpTextEffect;

    public GameObject SuperShotTextEffect;

    public GameObject DoubleCoreTextEffect;

    public GameObject BombChargeTextEffect;

    public GameObject HPRecoveryTextEffect;

    public GameObject DoubleScoreTextEffect;

    public GameObject ShieldTextEffect;

    public GameObject CallBombardTextEffect;

    /// <summary>
    /// floating, Rider and RocketRider are the only array fields, and their lengths are set in the
    /// inspector. Code that indexes them should check Length, because an array may be shorter than
    /// expected or contain unassigned null slots.
    /// </summary>
    public GameObject[] floating;

    public GameObject[] Rider;

    public GameObject[] RocketRider;

    public GameObject StreamRider;

    public GameObject StreamRocket;

    public GameObject HyperGuardMachine;

    public GameObject HyperBeamChaser;

    public GameObject HyperTurtle;

    public GameObject HyperSupplyShip;

    public GameObject HyperEscort;

    public GameObject HyperMidBoss1;

    public GameObject HyperMidBoss2;

    public GameObject HyperMidBoss3;

    public GameObject HyperBoss1;

    public GameObject HyperBoss2;

    public GameObject HyperBoss3;

    /// <summary>
    /// The numbered families differ in size. Saver, SkyWing, Claymore, SilverHawk and Angel run
    /// from 1 to 5, while Shooter, Huntress, Volcano, TopGun and Ghost run from 1 to 4. DarkSoul
    /// and ShiningSoul each have only 1, so a shared index from 1 to 5 does not exist for every
    /// family.
    /// </summary>
    public GameObject Saver1Addshot;

    public GameObject Saver2Addshot;

    public GameObject Saver3Addshot;

    public GameObject Saver4Addshot;

    public GameObject Saver5Addshot;

    public GameObject Shooter1Addshot;

    public GameObject Shooter2Addshot;

    public GameObject Shooter3Addshot;

    public GameObject Shooter4Addshot;

    public GameObject SkyWing1Addshot;

    public GameObject SkyWing2Addshot;

    public GameObject SkyWing3Addshot;

    public GameObject SkyWing4Addshot;

    public GameObject SkyWing5Addshot;

    public GameObject Huntress1Addshot;

    public GameObject Huntress2Addshot;

    public GameObject Huntress3Addshot;

    public GameObject Huntress4Addshot;

    /// <summary>
    /// The Claymore, Volcano, DarkSoul and ShiningSoul fields end in AddShot with a capital S,
    /// whereas the others end in Addshot. Any lookup by name, such as reflection or field names
    /// built from strings, must match this exact casing.
    /// </summary>
    public GameObject Claymore1AddShot;

    public GameObject Claymore2AddShot;

    public GameObject Claymore3AddShot;

    public GameObject Claymore4AddShot;

    public GameObject Claymore5AddShot;

    public GameObject Volcano1AddShot;

    public GameObject Volcano2AddShot;

    public GameObject Volcano3AddShot;

    public GameObject Volcano4AddShot;

    public GameObject SilverHawk1Addshot;

    public GameObject SilverHawk2Addshot;

    public GameObject SilverHawk3Addshot;

    public GameObject SilverHawk4Addshot;

    public GameObject SilverHawk5Addshot;

    public GameObject TopGun1Addshot;

    public GameObject TopGun2Addshot;

    public GameObject TopGun3Addshot;

    public GameObject TopGun4Addshot;

    public GameObject Angel1Addshot;

    public GameObject Angel2Addshot;

    public GameObject Angel3Addshot;

    public GameObject Angel4Addshot;

    public GameObject Angel5Addshot;

    public GameObject Ghost1Addshot;

    public GameObject Ghost2Addshot;

    public GameObject Ghost3Addshot;

    public GameObject Ghost4Addshot;

    public GameObject DarkSoul1AddShot;

    public GameObject ShiningSoul1AddShot;

    public GameObject RiderHitParticle;

    public GameObject RocketRiderHitParticle;

    public GameObject BossHitParticle;

    public GameObject EnemyDestructParticle;

    public GameObject BossPartsDamaged;

    public GameObject MineDestructionEffect;

    public GameObject PlayerMuzzleEffect;

    public GameObject EnemySweepText;

    public GameObject RocketMissileParticle;

    public GameObject PlayerHitParticle;

    public GameObject PlayerDestructParticle;

    public GameObject CrackBulletDestroyParticle;

    public GameObject PlayerWaitTagEffectParticle;

    public GameObject GhostModeMessageParticle;

    public GameObject GhostModeEffect;

    public GameObject PlayerDestroyGameOverParticle;

    public GameObject PlayerDestroySetEffectParticle;

    public GameObject ItemTakeFx;

    /// <summary>
    /// The fields named as sounds and BGM are typed GameObject rather than AudioClip. Whatever
    /// plays them therefore has to get the audio from the referenced object, not from the field
    /// itself.
    /// </summary>
    public GameObject PlayerShotFireSound;

    public GameObject RiskShotEntrySound;

    public GameObject RiskShotFireSound;

    public GameObject SuperShotFireSound;

    public GameObject BossAppearBgm;

    public GameObject RiskShieldActiveSound;

    public GameObject GhostModeEnterSound;

    public GameObject PlayerHitSound;

    public GameObject ShieldNoDamageSound;

    public GameObject ZemTakeSound;

    public GameObject SupershotTakeSound;

    public GameObject StarTakeSound;

    public GameObject ShieldTakeSound;

    public GameObject RecoveryTakeSound;

    public GameObject PowerUpTakeSound;

    public GameObject DoubleScoreTakeSound;

    public GameObject DoubleCoreTakeSound;

    public GameObject EnergyChargeTakeSound;

    public GameObject TimeShiftSound;

    /// <summary>
    /// The Rocket, Laser, Gun, Drill and Flame groups each run from 1 to 3. Trooper is a single
    /// field, while Buster and Phantom each have an unnumbered field and a second one ending in 2;
    /// there is no field ending in 1 for those two.
    /// </summary>
    public GameObject sub_Rocket1;

    public GameObject sub_Rocket2;

    public GameObject sub_Rocket3;

    public GameObject sub_Laser1;

    public GameObject sub_Laser2;

    public GameObject sub_Laser3;

    public GameObject sub_Gun1;

    public GameObject sub_Gun2;

    public GameObject sub_Gun3;

    public GameObject sub_Drill1;

    public GameObject sub_Drill2;

    public GameObject sub_Drill3;

    public GameObject sub_Flame1;

    public GameObject sub_Flame2;

    public GameObject sub_Flame3;

    public GameObject sub_Trooper;

    public GameObject sub_Buster;

    public GameObject sub_Buster2;

    public GameObject sub_Phantom;

    public GameObject sub_Phantom2;

    /// <summary>
    /// Despite the m_ prefix, these are ordinary public fields. Unity serializes them and shows
    /// them in the inspector exactly like the rest of the class.
    /// </summary>
    public GameObject m_boss_movement;

    public GameObject m_RotTurretSkill;

    public GameObject m_SurprisingShotSkill;

    public GameObject m_BulletShotSkill;

    public GameObject m_CircleShotSkill;

    public GameObject m_StunShotSkill;

    public GameObject m_RollingSkill;

    public GameObject m_DashSkill;

    public GameObject m_MultiwayShotSkill;

    public GameObject m_ReflectShotSkill;

    public GameObject m_SpreadShotSkill;

    public GameObject m_SectionShotSkill;

    public GameObject m_SemiCircleShotSkill;

    public GameObject m_WiperShotSkill;

    public GameObject m_RearMultipleShotSkill;

    public GameObject m_ShieldShotSkill;

    public GameObject m_LaserSkill;

    public GameObject m_FourWayShotSkill;

    public GameObject m_SpreadMineSkill;

    public GameObject m_FireExplosionSkill;

    public GameObject m_PillarSkill;

    public GameObject m_PopcornSkill;

    public GameObject m_FlameShieldSkill;

    public GameObject m_CrescendoShotSkill;

    public GameObject m_MoveGatlingShotSkill;

    public GameObject m_TripleDashAttackSkill;

    public GameObject m_BarricadeSkill;

    public GameObject m_DoubleSpinShotSkill;

    public GameObject m_SideDualShotSkill;

    public GameObject m_MultiCrescendoShotSkill;

    public GameObject m_ConsecutiveLaserSkill;

    public GameObject m_DoubleWiperLaserSkill;

    public GameObject m_ChaserLaserSkill;

    public GameObject m_HoldLaserSkill;

    /// <summary>
    /// PlayerAppearAnim is the only field whose type is not GameObject, as it holds an
    /// AnimationClip asset directly. PlayerAppearanceAnimation, the field below it, is a GameObject
    /// reference, so the two cannot be swapped.
    /// </summary>
    public AnimationClip PlayerAppearAnim;

    public GameObject PlayerAppearanceAnimation;

    public GameObject PlayerDamagedAnimation;

    public GameObject superShotBullet;

    public GameObject drillHitEffect;

    public GameObject playerBullet;

    public GameObject WeaponBullet;

    public GameObject ChildWeaponL;

    public GameObject ChildWeaponR;

    public GameObject huntingComplete;

    public GameObject ShiningSoulBomb;

    public GameObject DarkSoulBomb;

    public GameObject GradeR_Bomb;

    public GameObject GradeR_LaserBomb;

    public GameObject GradeR_WaveBomb;

    public GameObject GradeR_Shield;

    public GameObject GradeRShieldOffEffect;

    public GameObject GradeR_PhamtomEffect;

    public GameObject ShowStageFinalBomb;

    public GameObject HyperBoosterEffect;

    public GameObject SlowItemEffect;

    /// <summary>
    /// RRank_PartsObject through BRank_PartsObject are four distinct fields, not an array. Choosing
    /// one by rank has to be done with explicit branching in the reading code.
    /// </summary>
    public GameObject RRank_PartsObject;

    public GameObject SRank_PartsObject;

    public GameObject ARank_PartsObject;

    public GameObject BRank_PartsObject;

    public GameObject LaserMainBullet;

    public GameObject SuperShotLaserMainBullet;

    public GameObject HeavyGunnerEnter;

    public GameObject HeavyGunnerAvoid;

    public GameObject HeavyGunnerAvoidBomb;

    public GameObject HellModeNextLevel;

    public GameObject PartsParticle_orange;

    public GameObject PartsParticle_blue;

    public GameObject LineWarningEffect;

    /// <summary>
    /// FullBpEffect is the last reference. A field added after it starts out unassigned and stays
    /// null until it is set on the component in the inspector.
    /// </summary>
    public GameObject FullBpEffect;
}
