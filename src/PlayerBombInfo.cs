/*
 * Tracks the player's bomb gauge: Increase adds points up to maxBombPoint, and Reset empties it.
 * Start reads the current main ship, derives the cap from ship, bomb, parts and stage data, and
 * links the gauge UI. Charging works only after the OnPlayerPlay event and stops after
 * OnPlayerDied. Reaching full plays a sound and raises OnBombFullCharge.
 */
using UnityEngine;

public class PlayerBombInfo : MonoBehaviour
{
	public int currentPoint = 0;
	public int maxBombPoint = 50;
	public int chargePoint = 2;

	private bool isEnableBomb = true;

	public float Percentage {
		// This is the filled fraction; for example, 25 of 50 gives 0.5.
		get { return (float)currentPoint / (float)maxBombPoint; }
	}

    public bool IsFull
    {
        get { return currentPoint >= maxBombPoint; }
    }

    public int Current
    {
        get { return currentPoint; }
        private set
        {
            // The clamp works only upward: any value above maxBombPoint is stored as maxBombPoint.
            currentPoint = Mathf.Min(value, maxBombPoint);
        }
    }

    private PlayerInfo MyPlayer { get; set; }
    private PlayerBehavior PlayerBehavior { get; set; }
    private MainShipInfo MyShipInfo { get; set; }

    void Start()
    {
        isEnableBomb = true;

        InitProperties();
        // InitProperties must run first, because ApplyAbilities and AddBpPenalty read MyShipInfo.
        ApplyAbilities();

        if (Global.PlayerInfo.GameInfo != null)
        {
            Global.PlayerInfo.GameInfo.OnPlayerDied += OnPlayerDied;
            Global.PlayerInfo.GameInfo.OnPlayerPlay += OnPlayerPlay;
        }
    }

    void InitProperties()
    {
        MyPlayer = Global.PlayerInfo;
        MyShipInfo = MyPlayer.GameInfo.CurrentMainShip;
        PlayerBehavior = gameObject.GetComponent<PlayerBehavior>();
    }

    void ApplyAbilities()
    {
        AddBpPenalty();
        this.chargePoint  = MyShipInfo.Detail.ChargeBP;
        // This empties the gauge even when AddBpPenalty returns early, before its own reset.
        this.Current = 0;

        if (MyShipInfo.Detail.IsFullBPStart)
        {

        }

        GameObject bombGaugeChargeObj = Global.UtilFunction.GetChild_AtMainGame("Bomb Gauge Charge");

        if ( null != bombGaugeChargeObj)

        {

            BoomGaugeCharge boomGaugeChargeComponent = bombGaugeChargeObj.GetComponent<BoomGaugeCharge>();
            if (null != boomGaugeChargeComponent)
            {
                boomGaugeChargeComponent.ChangeBoomTimer(gameObject);
            }

        }

    }

    public void AddBpPenalty()
    {
        // The base cap is the ship's MaxBP minus the bomb's ReduceBP.
        maxBombPoint = MyShipInfo.Detail.MaxBP - MyShipInfo.Bomb.Detail.ReduceBP;

        if (null != Global.PlayerInfo.GameInfo && null != Global.PlayerInfo.GameInfo.InGamePartsInfo)
        {
            float percentOfIncreaseReduceCharge = Global.PlayerInfo.GameInfo.InGamePartsInfo.AddBombBpChargePenalty * 0.01f;

            // The parts percentage is applied and the increase is truncated to an int. For
            // example, a cap of 50 with a penalty of 20 becomes 50 + 10 = 60.
            maxBombPoint = maxBombPoint + (int)((float)maxBombPoint * percentOfIncreaseReduceCharge);

            Debug.Log("Add Penalty Parts % :" + Global.PlayerInfo.GameInfo.InGamePartsInfo.AddBombBpChargePenalty + " = " + maxBombPoint);
        }

        if (null == SpawnEnemyMgr.Get)
        {
            return;
        }
        QDataStageLeveling stageLevelingData = SpawnEnemyMgr.Get.SpawnstageLeveling.GetStageLevelingData();
        if (null == stageLevelingData)
        {
            return;
        }

        // Stage scaling adds a percentage of the current cap and then a flat amount. For example,
        // 60 with rate 10 and add 5 gives 60 + 6 + 5 = 71.
        maxBombPoint = maxBombPoint + (int)((float)maxBombPoint * (stageLevelingData.PlayerBPCharge_Rate * 0.01f)) + stageLevelingData.PlayerBPCharge_Add;
        Current = 0;
    }

    public void IncreaseBp(DamageInfo.DamageResult damageResult)
    {
        // A fractional charge rate is truncated and a negative one becomes 0; for example, 2.7
        // adds 2.
        Increase(Mathf.Max(0, (int)damageResult.bpChargeRate));
    }

    private bool IsPlayerPlaying { get; set; }

    public bool EnableBomb
    {
        get
        {
            // Both flags must hold. IsPlayerPlaying stays false until the OnPlayerPlay event sets
            // it.
            if (isEnableBomb)
            {
                return IsPlayerPlaying;
            }
            else
            {
                return isEnableBomb;
            }
        }
        set
        {
            isEnableBomb = value;
        }
    }

    public void Increase(int value)
    {
        if (IsFull)
            return;

        if (EnableBomb == false)
            return;


        // The sound and OnBombFullCharge fire only on the call that crosses into full. For
        // example, with a cap of 50 and a current 48, adding 5 gives 53, triggers both, and is
        // then clamped to 50.
        bool wasFull = IsFull;
        currentPoint += value;

        if (wasFull == false) // 이전에가득찬상황이아니어야소리울림!
        {
            if (IsFull == true)
            {
                QSoundMgr.Get.Play("Sound/Sound/PlayerBoomReady_Obj", false);

                if (Global.PlayerInfo.GameInfo.OnBombFullCharge != null)
                {
                    Global.PlayerInfo.GameInfo.OnBombFullCharge();
                }
            }
        }

        if (currentPoint > maxBombPoint)
            currentPoint = maxBombPoint;
    }

    public void Reset()
    {
        currentPoint = 0;

        if (Global.PlayerInfo.GameInfo.OnBombEmpty != null)
        {
            Global.PlayerInfo.GameInfo.OnBombEmpty();
        }
    }

    public void ChargeFull()
    {
        if (Application.loadedLevelName == "TutorialGameScene") // 튜토리얼에서만!
        {
            // In the tutorial the gauge is filled directly, skipping the EnableBomb and IsFull
            // checks, so the sound and event fire even if the gauge was already full.
            currentPoint = maxBombPoint;

            // 풀게이지로변경되면풀충전사운드출력.
            QSoundMgr.Get.Play("Sound/Sound/PlayerBoomReady_Obj", false);

            if (Global.PlayerInfo.GameInfo.OnBombFullCharge != null)
            {
                Global.PlayerInfo.GameInfo.OnBombFullCharge();
            }
        }
        else
        {

            // Elsewhere, filling goes through Increase, so it does nothing while bombs are
            // disabled or the gauge is already full.
            Increase(maxBombPoint);
        }
    }

    void OnPlayerPlay()
    {
        IsPlayerPlaying = true;
    }

    void OnPlayerDied()
    {
        IsPlayerPlaying = false;
    }
}
