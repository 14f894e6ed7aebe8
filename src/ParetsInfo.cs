using UnityEngine;

/// <summary>
/// None is zero, so a default grade means no grade; the letters rank in declaration order only if
/// later code compares the ints.
/// </summary>
public enum PARTS_GRADE
{
    None,
    B,
    A,
    S,
    R,
}

public enum PARTS_TYPE
{
    Passive,
    Active,
}

/// <summary>
/// None is zero, so a part with no trigger set never fires on death or item use.
/// </summary>
public enum PARTS_TRIGGER
{
    None,
    Dead,
    UseItem,
}

/// <summary>
/// Values are given explicitly because they are likely stored or sent as ints; keep each number
/// fixed and add new effects at the end.
/// </summary>
public enum PARTS_EFFECT
{
    /// <summary>
    /// The circle or cross marks in the trailing comments are kept as they stand.
    /// </summary>
    AddShotDamageIncrease = 0,        // ○보조슛뎀지상승
    BonusGold = 1,           // ○돈보너스
    BonusScore = 2,          // ○스코어보너스
    BombDamageIncrease = 3,           // ○폭탄뎀지상승
    BombShieldTimeIncrease = 4,       // ×폭탄쉴드유효시간상승
    MagneticRangeIncrease = 5,          // ○자석범위증가
    MainShotDamageIncrease = 6,           // ○메인슛파워증가
    RiskShotSensor = 7,                 // ○리스크슛센서
    SucideBomb = 8,                   // ×싸우이사이드
    TimeShiftCoolTimeDecrease = 9,    // ○타임시프트_쿨타임_감소

    SubPlaneDamageIncrease = 10,         //서브 비행기 공격력  증가.
    BombChargeIncrease = 11,            //폭탄 충전량 증가.

    SlowEnemyBullet = 12,               //적 탄환 속도 감소.
    BossStunnerCoolTimeDecrease = 13,   //보스 스턴 쿨타임 감소.

    /// <summary>
    /// The A, B and C variants are separate values for stage tiers, not levels of one effect.
    /// </summary>
    MainShotDamageIncrease_A = 14,             //40스테이지 이상.
    MainShotDamageIncrease_B = 15,             //80스테이지 이상.
    MainShotDamageIncrease_C = 16,             //120스테이지 이상.

    Amplify_MainShot_DarkStalk = 17,        //메인 슛팅 진화 - 다크 스토커
    Amplify_MainShot_RollingHunter = 18,      //메인 슛팅 진화 - 로링 헌터
    Amplify_MainShot_Destroyer = 19,          //메인 슛팅 진화 - 디스 트로 이아
    Amplify_MainShot_FlameLord = 20,          //메인 슛팅 진화 - 프레임 로드
    Amplify_MainShot_Trinity = 21,            //메인 슛팅 진화 - 트리니티
    /// <summary>
    /// These two swap only the sub weapon; the main weapon stays as it is.
    /// </summary>
    MainShotChangeTo_DarkSoul = 22,      //메인 슛팅 - 보조 무기가 다크 스톨로 치환 - 메인 주무기는 치환되지 않음.
    MainShotChangeTo_SuperShot = 23,      //메인 슛팅 - 보조 무기가 슈퍼 샷으로 치환 - 메인 주무기는 치환되지 않음.

    SuperDamageIncrease = 24,               //슈퍼 슛팅의 수퍼 슛 추가 데미지.
    AddShotEnchant_A = 25,                  //다크 스톨의 보조 슛팅이 데미지 증가 대신 폭탄 슛팅으로 강화. 
    AddShotChangeTo_Huntress = 26,          //다크 스톨의 보조 슛팅이 허트레스로 강화.
}

/// <summary>
/// None is zero, so a part with no resource set shows no rare effect; Max counts the two effect
/// resources.
/// </summary>
public enum PARTS_EFFECT_RESOURCE
{
    None,
    Parts_Rare_effect_Orange,   //3단계
    Parts_Rare_effect_Blue,     //5,10단계
    Max,
    NONE = None,    // the spelling UtilFunc uses
}
