using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Multi-line boss health bar. Total HP is split into equal lines, each shown in one of five
/// cycling colours, and hits are queued so the damage highlight can trail the real bar.
/// </summary>
public class BossHPGaugeBar : MonoBehaviour
{
    //----보스 게이지바에 필요 오브젝트---------
    public GameObject BossHPPanel;
    public GameObject MiddleBossHPPanel;
    public GameObject DecreaseSpriteObject;
    public UISlider BossHpGaugeSlider;          // 보스 체력 슬라이더
    public UISlicedSprite CurrentGaugeBarSlider;// 보스 체력바
    public UISlicedSprite NextGaugeBarSlider;   // 보스 체력바
    public UISlider DamageSlider;               // 피격 반짝이는 오브젝트
    public UISlider VirtualSlider;              // 피격 가상 슬라이더   
    public GameObject VirtualGaugeBarTransform; // 피격 가상 슬라이더에 부모
    public UILabel BossInfoLabel;               // 보스 이름 및 레벨
    public UILabel LineCountLabel;              // 라인 카운트

    //----------보스 체력 관련 변수----------
    public struct DamageAmount
    {
        public float CurrentHPAmount;   // 이전 체력 비율
        public float NextHPAmount;      // 현재 체력 비율
        public bool IsChangeBar;            // 체력바 변경 여부
        public bool IsMake;           // 생성여부
    };

    public List<DamageAmount> ReceiveDamageList = new List<DamageAmount>();

    public int MaxHP;                             // 보스 최대 체력 (전체)
    public int CurrentHP;                       // 보스 현재 체력 (전체)
    public int CurrentLineHP;                   // 라인이 바뀌기 전 체력
    public int MaxLineHP;                       // 라인당 체력

    public int CurrentLineCount;                // 현재 줄 숫자(라인 카운트)
    public int MaxLineCount;                    // 최대 줄 숫자
    public float CurrentHPAmount;                // 바뀌기 전 체력비율
    public float NextHPAmount;                   // 바뀐 후 체력비율
    string[] ImageName = new string[5];          // HP 라인에 색상값
    private string BackImageName;                // 라인이 1일 때 배경 이미지 설정
    int CurrentImageIndex;                       // 현재 라인 이미지 값

    public float DecreaseBarSpeed = 1.0f;
    private int HellMode_HeavyGunnerBasic_LineCount = 65;
    private int HellMode_HeavyGunner_LineCount = 5;
    private int HellMode_BossBasic_LineCount = 27;
    private int HellMode_Boss_LineCount = 3;

    public int DamageInfoBossHP;  // 보스 실제 체력

    float toomuchDamageRate = 0.1f;     // 데미지전 체력과 데미지후 체력의 비율이 0.1 이상이면 중간의 리스트는 삭제한다.
    float DamageSliderDelayTime = 0.05f;

    private bool isPause = false;
    private bool IsActive = false;

    private BossAttackBehavior mBossAttackBehavior;

    void Start()
    {
        Global.PlayerInfo.GameInfo.OnPause += OnPause;
        Global.PlayerInfo.GameInfo.OnPauseNoUI += OnPause;
        Global.PlayerInfo.GameInfo.OnBossDestoryed += HideObject;

        // Deactivates every child but keeps this object active, so Update and Invoke still run
        // while the bar is hidden.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
        IsActive = false;
    }

    void OnPause(bool ispause)
    {
        isPause = ispause;
    }

    void HideObject(GameObject obj)
    {
        Invoke("HideBossHPBar", 3.0f);
    }

    private void SetUIActive(bool isBoss)
    {
        gameObject.SetActiveRecursively(false);

        if (isBoss)
        {
            BossHPPanel.SetActiveRecursively(true);
        }
        else
        {
            MiddleBossHPPanel.SetActiveRecursively(true);
        }

        gameObject.active = true;
    }

    /// <summary>
    /// BossLineCount, TotalBossHP의 경우, 보스의 정보와 라인의 수는 DataBase에 의존해서 구성된다. 그러므로 메소드내에서 설정하는 값은 Test화면을 구성하면 불편해지므로 제외시킨다.
    ///BossAttackBehavior 클래스와 BossLineCount, TotalBossHP 데이터에 의존적인 부부은 이 메소드로 호출하는 것으로 설정한다.
    /// </summary>
    /// <param name="BossLineCount">보스 체력 최소 개체에 숫자(라인 수에 대한 카운트)</param>
    /// <param name="TotalBossHP">보스 체력 합</param>
    /// <param name="BossName">보스 이름</param>
    /// <param name="BossLevel">보스 난이도 정보</param>
    /// <param name="BossDamageInfo">보스 DamageInfo 정보</param>
    /// <param name="IsBoss">보스 체력바, 미들 보스 체력바 구분</param>
    public void OnBossGaugeBar(int BossLineCount, int TotalBossHP, string BossName, int BossLevel, DamageInfo BossDamageInfo, bool IsBoss)
    {
        // SetUIObject has to run before InitBossHPInfo, because the init writes to the sliders and
        // labels it looks up.
        mBossAttackBehavior = BossDamageInfo.gameObject.GetComponent<BossAttackBehavior>();
        mBossDamageInfo = BossDamageInfo;
        SetUIObject(IsBoss);

        // In mode level 2 the line count from the data is replaced by a fixed count per
        // difficulty; other difficulty values keep the passed count.
        if (SetupDataInfo.Get.ModeLevel == 2)
        {
            if (Global.UtilFunction.IsHellModeBoss(BossDamageInfo.gameObject))
            {
                if (Global.PlayerInfo.NewHunttingMode_Difficulty == 0)
                {
                    // 1차 강화
                    BossLineCount = 30;
                }

                else
                    if (Global.PlayerInfo.NewHunttingMode_Difficulty == 1)
                {
                    // 2차 강화
                    BossLineCount = 50;
                }

                else
                        if (Global.PlayerInfo.NewHunttingMode_Difficulty == 2)
                {
                    // 3차 강화
                    BossLineCount = 70;
                }
            }
            else
            {
                if (Global.PlayerInfo.NewHunttingMode_Difficulty == 0)
                {
                    // 1차 강화
                    BossLineCount = 10;
                }

                else
                            if (Global.PlayerInfo.NewHunttingMode_Difficulty == 1)
                {
                    // 2차 강화
                    BossLineCount = 20;
                }

                else
                                if (Global.PlayerInfo.NewHunttingMode_Difficulty == 2)
                {
                    // 3차 강화
                    BossLineCount = 30;
                }
            }
        }

        if (SetupDataInfo.Get.ModeLevel == 2)
        {
            // The displayed level also comes from the player's level in this mode instead of the
            // boss data.
            BossLevel = Global.PlayerInfo.HellModeCurrentLevel;
        }

        InitBossHPInfo(BossLineCount, TotalBossHP, BossName, BossLevel);
        SetUIActive(IsBoss);
    }

    /// <summary>
    /// Boss HP Gauge UI 오브젝트(스프라이트,이미지 선택) 설정 
    /// </summary>
    /// <param name="isboss"></param>
    void SetUIObject(bool Isboss)
    {
        GameObject HPBarUIObject = null;
        if (Isboss)
        {
            BackImageName = "BOSS_EMPTY";
            ImageName[0] = "BOSS_RED";
            ImageName[1] = "BOSS_ORANGE";
            ImageName[2] = "BOSS_GREEN";
            ImageName[3] = "BOSS_BLUE";
            ImageName[4] = "BOSS_PURPLE";

            HPBarUIObject = BossHPPanel;
        }
        else
        {
            BackImageName = "BOSS_EMPTYS";
            ImageName[0] = "BOSS_REDS";
            ImageName[1] = "BOSS_ORANGES";
            ImageName[2] = "BOSS_GREENS";
            ImageName[3] = "BOSS_BLUES";
            ImageName[4] = "BOSS_PURPLES";

            HPBarUIObject = MiddleBossHPPanel;
        }

        // Boss Hp Panel 자식까지 구해서 변수에 대입
        BossHpGaugeSlider = Global.UtilFunction.GetChild(HPBarUIObject, "BossHpGaugeSlider").GetComponent<UISlider>();
        CurrentGaugeBarSlider = Global.UtilFunction.GetChild(HPBarUIObject, "GaugeForeground").GetComponent<UISlicedSprite>();
        NextGaugeBarSlider = Global.UtilFunction.GetChild(HPBarUIObject, "GaugeBackground").GetComponent<UISlicedSprite>();
        DamageSlider = Global.UtilFunction.GetChild(HPBarUIObject, "DamageSlider").GetComponent<UISlider>();
        VirtualSlider = Global.UtilFunction.GetChild(HPBarUIObject, "VirtualSlider").GetComponent<UISlider>();
        VirtualGaugeBarTransform = Global.UtilFunction.GetChild(HPBarUIObject, "VirtualForeground");
        BossInfoLabel = Global.UtilFunction.GetChild(HPBarUIObject, "BossInfoLabel").GetComponent<UILabel>();
        LineCountLabel = Global.UtilFunction.GetChild(HPBarUIObject, "LineCountLabel").GetComponent<UILabel>();
    }

    void InitBossHPInfo(int BossLineCount, int TotalBossHP, string BossName, int BossLevel)
    {
        MaxLineCount = BossLineCount;
        CurrentLineCount = MaxLineCount;
        // 라인이 다 찼을 경우는 이미지 배열값 마지막 값
        CurrentImageIndex = MaxLineCount % ImageName.Length == 0 ? ImageName.Length - 1 : (MaxLineCount % ImageName.Length) - 1;
        ChangeCurrentSpriteImage();
        ChangeNextSpriteImage();

        MaxHP = TotalBossHP;
        CurrentHP = MaxHP;
        // Integer division means lines times line HP can fall short of MaxHP; for 1000 HP over 3
        // lines each line holds 333 and 1 HP is left over. A line count of 0 throws here.
        MaxLineHP = MaxHP / MaxLineCount;
        CurrentLineHP = MaxLineHP;

        CurrentHPAmount = 1.0f;
        NextHPAmount = 1.0f;
        BossHpGaugeSlider.sliderValue = 1.0f;
        VirtualSlider.sliderValue = 1.0f;

        // 보스 이름 및 난이도 정보 출력
        string BossInfoText = string.Format("{0} Lv {1}", BossName, BossLevel);
        BossInfoLabel.text = BossInfoText;

        UpdateLineCountInfo();

        ClearDamageList();  // 리스트 초기화

        isDestroy = false;
        IsActive = true;

        DecreaseBarSpeed = 1.0f;
        DamageSlider.sliderValue = 1.0f;
    }

    void ClearDamageList()
    {
        ReceiveDamageList.Clear();
    }

    public bool IsBossDestroy()
    {
        if (isDestroy)
        {
            return true;
        }

        if (mBossDamageInfo != null)
        {
            // The real boss HP reaching 0 ends the animation at once: the queue is cleared, all
            // bars go to zero, and the faster speed lets DecreaseAllHPBar empty the remaining
            // lines quickly.
            if (mBossDamageInfo.CurrentHp <= 0)
            {
                DestroyBoss();
                // 파괴하면 즉시 리스트를 비우고 체력바를 0으로 한다.
                ClearDamageList();
                DamageSlider.sliderValue = 0.0f;
                VirtualSlider.sliderValue = 0.0f;
                BossHpGaugeSlider.sliderValue = 0.0f;

                // 체력비율 초기화
                CurrentHPAmount = 0.0f;
                NextHPAmount = 0.0f;

                DecreaseBarSpeed = 4.0f;
                return true;
            }

            // When the bar's own count has run out but the boss is still alive, the bar HP is
            // resynced from the boss.
            if (CurrentHP <= 0)
            {
                Debug.Log("BossHPBar IsBossDestroy() : CurrentBar CurrentHP < mBossDamageInfo.CurrentHp ");
                CurrentHP = mBossDamageInfo.CurrentHp;
            }
        }

        return false;
    }

    //---------------------------------------------------------------------------------------
    // 보스 체력이 마지막 줄일 때 데미지를 받을 경우 받은 데미지를 수정할 필요가 있다.
    // 원인 : 라인의 체력이 적을 경우 Ending Sequence가 나오거나 이팩트가 나와야하는 시점에서도
    // 체력바가 돌고 있기 때문에 큰 데미지(폭탄)를 적중 시 체력이 보스의 체력이 0 되는 시점에서 계속 체력바가 돌게되는 문제점 발생
    //---------------------------------------------------------------------------------------
    int GetRevisionDamage(int mdamage, bool isBoss)
    {
        float damageratio = 1.0f;                           //  최대 데미지의 비율 값 

        if (isBoss)
        {
            // Scales damage by the ratio of bar HP to real boss HP, so the bar reaches zero close
            // to when the boss does.
            damageratio = (float)CurrentHP / (float)DamageInfoBossHP;
        }
        else
        {
            // For the mid-boss, the bar HP above the main boss's part is compared with the sum of
            // the current part HPs, and the ratio is capped at 1.
            int MiddleBossMaxHP = MaxHP - mBossDamageInfo.MaxHp;
            int MiddleBossCurrentHP = CurrentHP - DamageInfoBossHP;

            BossAttackBehavior middleboss = mBossDamageInfo.gameObject.GetComponent<BossAttackBehavior>();
            if (middleboss != null)
            {
                int MainMuGunerHP = middleboss.GetAllCurrentPartsHP();

                damageratio = (float)MiddleBossCurrentHP / (float)MainMuGunerHP;
                damageratio = UnityEngine.Mathf.Min(damageratio, 1.0f);   // 1.0f보다 크지 않음
            }
        }

        // A negative ratio, or an overflowed product, falls back to the unscaled damage.
        if (damageratio < 0)
        {
            return mdamage;
        }


        float tempdamage = mdamage * damageratio;
        // Truncates, so a 0.5 ratio on 7 damage gives 3, and small hits can round down to 0.
        int revisiondamage = damageratio == 1.0f ? mdamage : (int)(tempdamage);

        // [버그 보안] 0보다 한도를 넘지 않도록 처리
        if (revisiondamage < 0)
            return mdamage;

        return revisiondamage;
    }

    bool CheckIsBossWarState()
    {
        if (mBossAttackBehavior != null)
            return mBossAttackBehavior.IsBossWarState();

        return false;
    }

    public void ReceiveDamage(int damage, bool isBoss)
    {
        // [버그 보안] 보스 전투 중이 아니면 처리하지 않음
        if (!CheckIsBossWarState())
            return;

        if (IsBossDestroy())
        {
            return;
        }

        if (isDestroy == true || CurrentHP <= 0)
        {
            return;
        }

        // Damage of zero or less is ignored.
        if (damage > 0 && CurrentHP > 0)
        {
            int damage_mod = GetRevisionDamage(damage, isBoss);
            DecreaseHPBar(damage_mod);
        }
    }

    void DecreaseHPBar(int damage)
    {
        float addGaugeValue = 0.0f;

        // HP 감소 코드를 수정했다.
        if (CurrentLineHP <= damage)
        {
            // 라인바꾸는 구간
            // 라인이 교체되는 구간에 데미지 값이 매우 크다면
            // 라인을 여러 번 건너 뛰어 바꿔야한다.
            // DamageSlider 설정은 마지막에 하도록 한다.

            // 현재 체력에서 현재 라인 체력 만큼 감소시킴
            CurrentHP -= Mathf.Max(CurrentLineHP, 0);

            int surplusdamage = Mathf.Max(damage - CurrentLineHP, 0);
            ChangeGaugeBar();

            CurrentLineHP = MaxLineHP;

            if (CurrentLineHP <= surplusdamage)
            {
                // This count is the leftover damage divided by the line HP, so it is not zero only when the
                // leftover damage is at least a full line.
                int LineChangeNum = surplusdamage / MaxLineHP;

                for (int i = 0; i < LineChangeNum; i++)
                {
                    CurrentHP -= Mathf.Max(MaxLineHP, 0);
                    surplusdamage = Mathf.Max(surplusdamage - MaxLineHP, 0);
                    ChangeGaugeBar();
                }
            }

            //  체력비율 초기화
            NextHPAmount = 1.0f;
            CurrentHPAmount = 1.0f;

            // Virtual 게이지 틀 조정
            VirtualSlider.sliderValue = 1.0f;
            DamageSlider.sliderValue = 1.0f;
            DamageSlider.foreground.GetComponent<UISlicedSprite>().alpha = 1.0f;
            ClearDamageList();

            // 다른 라인 체력에 대입되어야할 것 같다.
            if (surplusdamage > 0 && CurrentHP > 0)
            {
                if (surplusdamage > CurrentHP)
                {
                    Debug.Log("CurrenHP: " + CurrentHP);
                }
                // Recursion continues while leftover damage remains and HP is above zero.
                DecreaseHPBar(surplusdamage);
            }
        }
        else
        {
            CurrentHP -= Mathf.Max(damage, 0);
            // The ratio is the fraction of one line; 50 damage on a 200 HP line takes 0.25 off the
            // bar.
            addGaugeValue = Mathf.Min((float)damage / (float)MaxLineHP, 1.0f);
            CurrentHPAmount = NextHPAmount;
            NextHPAmount = System.Math.Max(NextHPAmount - addGaugeValue, 0.0f);
            CurrentLineHP -= Mathf.Max(damage, 0);

            //  ※ 같은 라인에 피격 시 리스트에 보간 값 추가
            DamageAmount ReceiveDamageAmount = new DamageAmount();
            ReceiveDamageAmount.CurrentHPAmount = CurrentHPAmount;
            ReceiveDamageAmount.NextHPAmount = NextHPAmount;
            ReceiveDamageAmount.IsChangeBar = false;
            ReceiveDamageAmount.IsMake = false;
            // Queued entries start unprocessed; UpdateGaugeBarInfo marks the front one and applies
            // it.
            ReceiveDamageList.Add(ReceiveDamageAmount);
        }
    }

    /// <summary>
    /// After destruction, drains the visible bar at DecreaseBarSpeed per second, moving to the next
    /// line at zero until none remain, then hides the bar.
    /// </summary>
    void DecreaseAllHPBar()
    {
        if (CurrentLineCount > 0)
        {
            BossHpGaugeSlider.sliderValue = System.Math.Max(0.0f, BossHpGaugeSlider.sliderValue - (Time.smoothDeltaTime * DecreaseBarSpeed));
        }

        if (BossHpGaugeSlider.sliderValue == 0.0f)
        {
            if (CurrentLineCount > 0)
            {
                ChangeGaugeBar();
            }
            else
            {
                BossHpGaugeSlider.sliderValue = 0.0f;
                if (mBossDamageInfo != null)
                {
                    Debug.Log("DestroyBoss Hide BossHPBarUI");
                    mBossDamageInfo = null;
                    // Clearing the damage info first makes sure the hide is scheduled only once.
                    Invoke("HideBossHPBar", 2.0f);
                }

            }
        }
    }

    void UpdateGaugeBarInfo()
    {
        if (isDestroy)
        {
            DecreaseAllHPBar();
            return;
        }

        // 리스트 수가 0일 경우 맨 앞의 값을 참조할 수 없으므로 업데이트를 하지 않는다.
        if (ReceiveDamageList.Count == 0)
        {
            return;
        }

        // 리스트가 생성되지 않았을 경우 (중요사항)
        if (ReceiveDamageList[0].IsMake == false)
        {
            // 남은 체력 양 수정
            DamageAmount temp = new DamageAmount();
            temp.IsMake = true;
            temp.CurrentHPAmount = ReceiveDamageList[0].CurrentHPAmount;
            temp.NextHPAmount = ReceiveDamageList[0].NextHPAmount;
            temp.IsChangeBar = ReceiveDamageList[0].IsChangeBar;
            ReceiveDamageList.RemoveAt(0);
            ReceiveDamageList.Insert(0, temp);

            // ※ 체력 갱신 코드
            if (!isDestroy && CurrentLineCount > 0)
            {
                CheckTooMuchListCount();

                // 최소 값으로 체력 양 설정(데미지 보다 작은 부분은 갱신)
                BossHpGaugeSlider.sliderValue = Mathf.Min(BossHpGaugeSlider.sliderValue, ReceiveDamageList[0].NextHPAmount);
                DamageSlider.foreground.GetComponent<UISlicedSprite>().alpha = 1.0f;
            }
        }

        // ※ Virtual 체력 갱신 코드
        if (ReceiveDamageList.Count == 1 && !isDestroy)
        {
            DecreaseBarSpeed = 0.2f;    // 1.0보다 낮음

            if (ReceiveDamageList.Count > 0)
            {
                // 추후 형광 값()를 넣을 경우 Sprite의 alpha값을 설정
                DamageSlider.sliderValue = System.Math.Max(ReceiveDamageList[0].NextHPAmount, DamageSlider.sliderValue - (Time.smoothDeltaTime * DecreaseBarSpeed));
                DamageSlider.foreground.GetComponent<UISlicedSprite>().alpha = 0.7f;
                if (DamageSlider.sliderValue <= ReceiveDamageList[0].NextHPAmount)
                {
                    NextReceiveDamage();
                }
            }
        }
        else
        {
            // With several pending hits, the highlight snaps to each target; below five entries
            // the snap is delayed by DamageSliderDelayTime.
            DecreaseBarSpeed = 2.0f;    // 1.0보다 높음

            // 리스트 맨 앞을 넘어온 데미지 값 만큼 갱신값이 들어온 상태이므로 바로 수정해준다.
            if (!ReceiveDamageList[0].IsMake)
            {
                return;
            }

            // 추후 형광 값을 넣을 경우 Sprite의 alpha값을 설정
            DamageSlider.foreground.GetComponent<UISlicedSprite>().alpha = 1.0f;
            nextDamageValue = ReceiveDamageList[0].NextHPAmount;

            if (ReceiveDamageList.Count < 5)
            {
                Invoke("DamageSliderValue", DamageSliderDelayTime);
            }
            else
            {
                DamageSliderValue();
            }

            // 체력 보간을 Update에서 처리하지 않고 즉시 처리한다.
            NextReceiveDamage();
        }
    }

    /// <summary>
    /// With five or more queued hits, drops the entries before the first line change or the first
    /// jump above toomuchDamageRate, so the highlight catches up.
    /// </summary>
    void CheckTooMuchListCount()
    {
        // 같은 라인으로 받은 데미지가 0보다 클 경우 첫번째 데미지부터 갱신한다.
        if (ReceiveDamageList.Count < 5)
        {
            return;
        }

        int tooMuchCount = 0;
        float damageNextAmount = ReceiveDamageList[0].NextHPAmount;
        for (int i = 0; i < ReceiveDamageList.Count; i++)
        {
            if (ReceiveDamageList[i].IsChangeBar && i != 0)
            {
                // Keeps the entry just before the jump; a break at index 1 gives a count of 0, so
                // nothing is removed.
                tooMuchCount = i - 1;
                break;
            }
            else if ((damageNextAmount - ReceiveDamageList[i].NextHPAmount) > toomuchDamageRate && i != 0)
            {
                tooMuchCount = i - 1;
                break;
            }
        }

        if (tooMuchCount != 0)
        {
            ReceiveDamageList.RemoveRange(0, tooMuchCount);
            CancelInvoke("DamageSliderValue");
            Invoke("DamageSliderValue", DamageSliderDelayTime);
        }

    }

    void DamageSliderValue()
    {
        if (isPause)
            return;

        if (isDestroy)
        {
            return;
        }

        // The highlight only moves down, never back up.
        if (DamageSlider.sliderValue > nextDamageValue)
        {
            DamageSlider.sliderValue = nextDamageValue;
        }
    }

    // 보스체력바 게임오브젝트 비활성화
    void HideBossHPBar()
    {
        // The same hide pattern as Start: children off, this object on, and updates stopped
        // through IsActive.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
        IsActive = false;
    }

    void NextReceiveDamage()
    {
        // 게이지 바가 0일 때 게이지 바 조정을해야할 경우 처리 하는 방법으로
        // 받는 데미지가 큰 경우는 해당 사항이 없으므로 ReceiveDamageList[0].NextHPAmount == 0.0f 조건을 걸어준다.

        if (ReceiveDamageList[0].NextHPAmount == 0.0f && CurrentLineCount != 0)
        {
            if (ReceiveDamageList[0].IsChangeBar == true)
            {
                ChangeGaugeBar();
            }
        }

        // ※ 리스트의 맨 앞에 있는 데미지부터 슬라이더바에 갱신시킴
        if (ReceiveDamageList.Count > 0)
        {
            ReceiveDamageList.RemoveAt(0);
        }
    }

    void ChangeGaugeBar()
    {
        // The colour index steps down and wraps from 0 to 4.
        if (CurrentImageIndex == 0)
        {
            CurrentImageIndex = ImageName.Length - 1;
        }
        else
        {
            CurrentImageIndex--;
        }

        // 라인 카운트가 0일 경우에는 게이지바 값을 갱신하지 않는다. 리소스가 마지막 이미지로 바뀔 수 있다.
        if (CurrentLineCount > 0)
        {
            CurrentLineCount--;
        }

        ChangeCurrentSpriteImage();

        CurrentHPAmount = 1.0f;
        if (CurrentLineCount > 0)
        {
            BossHpGaugeSlider.sliderValue = CurrentHPAmount;

            // 파괴된 상태가 아닐 경우에만 virtual gauge bar를 표현한다.
            if (!isDestroy)
            {
                DamageSlider.sliderValue = 1.0f;
            }
        }

        ChangeNextSpriteImage();
        UpdateLineCountInfo();
    }

    // 현재 보스 게이지바는 ImageNum 값으로 구분 짓는다.
    void ChangeCurrentSpriteImage()
    {
        // 현재 라인이 0일 때 스프라이트 이미지의 이름을 변경하지 않는다.
        if (CurrentLineCount == 0)
        {
            return;
        }

        if (CurrentImageIndex < 0 || CurrentImageIndex >= ImageName.Length)
        {
            Debug.Log("IndexOut");
            return;
        }

        CurrentGaugeBarSlider.spriteName = ImageName[CurrentImageIndex];
    }

    void ChangeNextSpriteImage()
    {
        // At line 0 the sprites are left as they are, so the emptied bar is not recoloured.
        if (CurrentLineCount == 0)
        {
            return;
        }

        // The last line shows the empty background behind it instead of another colour.
        if (CurrentLineCount == 1)
        {
            NextGaugeBarSlider.spriteName = BackImageName;
        }
        else
        {
            // 앞에 있는 바 인덱스가 0일 경우에는 배열에 가장 뒤에 있는 이미지 호출
            if (CurrentImageIndex == 0)
            {
                NextGaugeBarSlider.spriteName = ImageName[ImageName.Length - 1];
            }
            else
            {
                if (CurrentImageIndex < 0 || CurrentImageIndex >= ImageName.Length)
                {
                    Debug.Log("IndexOut");
                    return;
                }
                NextGaugeBarSlider.spriteName = ImageName[CurrentImageIndex - 1];
            }
        }
    }

    void DestroyBoss()
    {
        isDestroy = true;
    }

    void UpdateLineCountInfo()
    {

        // With no else, the text is also set when the label is hidden.
        if (CurrentLineCount <= 1)
        {
            LineCountLabel.gameObject.active = false;
        }
        {
            LineCountLabel.text = string.Format("X{0}", CurrentLineCount);
        }
    }

    int h_maxhp;
    int h_currenthp;
    int h_currentlinehp;
    int h_maxlinehp;
    int h_currentlinecount;
    int h_maxlinecount;
    float h_currenthpamount;
    float h_nexthpamount;
    int h_currentimageindex;
    float h_damagesliderValue;

    float h_bosshpgaugeslider;
    float h_virtualslider;
    string h_bossinfo;
    DamageInfo h_mbossdamageinfo;
    BossAttackBehavior h_mbossattackbehavior;
    DamageInfo mBossDamageInfo;
    float nextDamageValue;
    bool isDestroy = false;

    /// <summary>
    /// Stores the bar state and hides it, so ShowPrevBossHPData can restore it later; the pending
    /// queue is not kept.
    /// </summary>
    public void SaveBossHPData()
    {
        h_maxhp = MaxHP;
        h_currenthp = CurrentHP;
        h_currentlinehp = CurrentLineHP;			// 라인이 바뀌기 전 체력
        h_maxlinehp = MaxLineHP;

        h_currentlinecount = CurrentLineCount;		// 현재 줄 숫자(라인 카운트)
        h_maxlinecount = MaxLineCount;
        h_currenthpamount = CurrentHPAmount;		// 바뀌기 전 체력비율
        h_nexthpamount = NextHPAmount;				// 바뀐 후 체력비율
        h_currentimageindex = CurrentImageIndex;	// 현재 라인 이미지 값
        h_damagesliderValue = DamageSlider.sliderValue;

        h_bosshpgaugeslider = BossHpGaugeSlider.sliderValue;
        h_virtualslider = VirtualSlider.sliderValue;
        h_bossinfo = BossInfoLabel.text;
        h_mbossdamageinfo = mBossDamageInfo;
        h_mbossattackbehavior = mBossAttackBehavior;

        HideBossHPBar();
        ClearDamageList();  // 리스트 초기화
    }

    public void ShowPrevBossHPData()
    {
        // Always restores as the main boss panel, whichever panel was saved.
        bool isboss = true;
        mBossAttackBehavior = h_mbossattackbehavior;
        mBossDamageInfo = h_mbossdamageinfo;
        SetUIObject(isboss);

        MaxLineCount = h_maxlinecount;
        CurrentLineCount = h_currentlinecount;
        CurrentImageIndex = h_currentimageindex;
        ChangeCurrentSpriteImage();
        ChangeNextSpriteImage();

        MaxHP = h_maxhp;
        CurrentHP = h_currenthp;
        MaxLineHP = h_maxlinehp;
        CurrentLineHP = h_currentlinehp;
        CurrentHPAmount = h_currenthpamount;
        NextHPAmount = h_nexthpamount;
        BossHpGaugeSlider.sliderValue = h_bosshpgaugeslider;
        VirtualSlider.sliderValue = h_virtualslider;
        DamageSlider.sliderValue = h_damagesliderValue;

        BossInfoLabel.text = h_bossinfo;
        UpdateLineCountInfo();

        ClearDamageList();  // 리스트 초기화

        isDestroy = false;
        IsActive = true;
        DecreaseBarSpeed = 1.0f;
        SetUIActive(isboss);
    }

    void Update()
    {
        if (isPause)
            return;

        // The real boss HP is refreshed every frame for GetRevisionDamage.
        if (mBossDamageInfo != null)
        {
            DamageInfoBossHP = mBossDamageInfo.CurrentHp;
        }

        if (IsActive)
        {
            IsBossDestroy();
            UpdateGaugeBarInfo();
            UpdateLineCountInfo();
        }
    }
}
