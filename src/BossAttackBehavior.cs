using UnityEngine;
using System.Collections;

/// <summary>
/// The boss itself. When spawned under the BossSpawner it is placed at the spawner's
/// "Spawn Position" child, flies to its "Appear Position" child and then fights: it shows the boss
/// HP bar, moves sideways at moveSpeed (turned back at the screen edges), spins at
/// rotSpeed + add_rotSpeed and lets its BossSkillManager play the skills. A stun stops all that;
/// disabling this component silences the boss. When its HP runs out it ends the skills, reports
/// the kill and hands over to its BossDestroyEffect, which finally sends DespawnSelf.
/// </summary>
public class BossAttackBehavior : MonoBehaviour
{
    public enum BOSS_STATE
    {
        PREPARE = 0,
        APPEAR,
        WAR,
        DESTROY,
    }

    public float moveSpeed = 100f;
    public Vector3 moveDirection = new Vector3(1f, 0f, 0f);
    /// <summary>
    /// Degrees per second the boss turns about y; skills add add_rotSpeed while they run.
    /// </summary>
    public float rotSpeed = 0f;
    public float add_rotSpeed = 0f;
    public float appearTime = 3f;
    /// <summary>
    /// Set while a flame shield skill protects the boss.
    /// </summary>
    public bool m_bShield = false;

    public QDataBossAbility BossAbility;
    public BossHPGaugeBar BossHpBar;

    BOSS_STATE bossState = BOSS_STATE.PREPARE;
    bool bMove = true;
    bool bStun = false;
    Vector3 originScale = Vector3.one;
    BossSkillManager skillManager;

    public bool IsBoss
    {
        get { return null != BossAbility && BossAbility.IsBoss; }
    }

    /// <summary>
    /// The boss's base score from its table row.
    /// </summary>
    public int Score
    {
        get { return null != BossAbility ? BossAbility.Score : 0; }
    }

    public Transform AppearPosition
    {
        get { return SpawnerChild("Appear Position"); }
    }

    Transform SpawnPosition
    {
        get { return SpawnerChild("Spawn Position"); }
    }

    Transform SpawnerChild(string name)
    {
        Transform spawner = transform.parent;
        if (null == spawner)
        {
            GameObject go = GameObject.Find("BossSpawner");
            if (null == go)
                return null;
            spawner = go.transform;
        }
        return spawner.FindChild(name);
    }

    void Awake()
    {
        originScale = transform.localScale;
    }

    void OnSpawned()
    {
        bossState = BOSS_STATE.PREPARE;
        bMove = true;
        bStun = false;
        add_rotSpeed = 0f;
        m_bShield = false;
        transform.localScale = originScale;
        HideBody(false);
    }

    void Update()
    {
        switch (bossState)
        {
            case BOSS_STATE.PREPARE:
                Prepare();
                break;

            case BOSS_STATE.WAR:
                if (bStun)
                    break;

                if (bMove)
                {
                    transform.position = transform.position + moveDirection * moveSpeed * Time.smoothDeltaTime;
                    if (Global.UtilFunction.OutOfBound(Global.WorldBound.GetBound(), transform.position))
                    {
                        change_move_direction();
                    }
                }

                float rot = rotSpeed + add_rotSpeed;
                if (rot != 0f)
                {
                    transform.Rotate(new Vector3(0f, 1f, 0f), rot * Time.smoothDeltaTime);
                }

                if (null != skillManager)
                {
                    skillManager.UpdateSkill(Time.deltaTime);
                }
                break;
        }
    }

    /// <summary>
    /// Runs on the first frame after the spawner has placed the boss under itself and set its
    /// data: parts and skills are set up, and the appear flight starts.
    /// </summary>
    void Prepare()
    {
        Transform spawn = SpawnPosition;
        if (null != spawn)
        {
            transform.position = spawn.position;
        }
        // Faces down the screen, toward the player.
        transform.localRotation = Quaternion.LookRotation(new Vector3(0f, 0f, -1f));

        skillManager = GetComponent<BossSkillManager>();
        if (null != skillManager)
        {
            skillManager.InitSkillManager(BossAbility);
        }

        bossState = BOSS_STATE.APPEAR;
        Transform appear = AppearPosition;
        if (null == appear)
        {
            OnAppeared();
            return;
        }

        Hashtable args = new Hashtable();
        args["position"] = appear.position;
        args["time"] = appearTime;
        args["easeType"] = "easeInOutQuad";
        args["oncomplete"] = "OnAppeared";
        iTween.MoveTo(gameObject, args);
    }

    /// <summary>
    /// Called by iTween at the end of the appear flight: the fight starts.
    /// </summary>
    void OnAppeared()
    {
        if (bossState != BOSS_STATE.APPEAR)
            return;

        bossState = BOSS_STATE.WAR;
        float x = Mathf.Abs(moveDirection.x);
        moveDirection.x = Random.Range(0, 2) == 0 ? -x : x;

        ShowHPBar();

        if (IsBoss)
        {
            if (null != Global.PlayerInfo.GameInfo.OnFinalBossBegin)
                Global.PlayerInfo.GameInfo.OnFinalBossBegin();
        }
        else
        {
            if (null != Global.PlayerInfo.GameInfo.OnSmallBossBegin)
                Global.PlayerInfo.GameInfo.OnSmallBossBegin();
        }
    }

    /// <summary>
    /// The bar holds the body's HP plus all parts' HP, in the number of lines the HP line table
    /// gives for the boss's level.
    /// </summary>
    void ShowHPBar()
    {
        if (null == BossHpBar)
        {
            BossHpBar = (BossHPGaugeBar)FindObjectOfType(typeof(BossHPGaugeBar));
        }
        DamageInfo damageInfo = GetComponent<DamageInfo>();
        if (null == BossHpBar || null == damageInfo || null == BossAbility)
            return;

        int totalHP = damageInfo.MaxHp;
        if (null != skillManager)
        {
            for (int i = 0; i < skillManager.GetParstCount(); i++)
            {
                DamageInfo partsInfo = skillManager.GetPartsInfo(i).partsObj.GetComponent<DamageInfo>();
                if (null != partsInfo)
                {
                    totalHP += partsInfo.MaxHp;
                }
            }
        }

        int lineCount = 1;
        QDataBossHPLineCount lineData = QGameDataMgr.Get.FindBossHPLineCount(BossAbility.Level);
        if (null != lineData)
        {
            lineCount = SetupDataInfo.Get.ModeLevel == (int)MODE_LEVEL_TYPE.EASY ? lineData.ModeEasy : lineData.ModeNormal;
        }

        BossHpBar.OnBossGaugeBar(Mathf.Max(lineCount, 1), totalHP, BossAbility.BossName, BossAbility.Level, damageInfo, IsBoss);
    }

    public bool IsBossWarState()
    {
        return bossState == BOSS_STATE.WAR;
    }

    /// <summary>
    /// Sends the boss back toward the middle of the screen.
    /// </summary>
    public void change_move_direction()
    {
        float x = Mathf.Abs(moveDirection.x);
        moveDirection.x = transform.position.x > 0f ? -x : x;
    }

    public void SetMove(bool move)
    {
        bMove = move;
    }

    public int GetAllCurrentPartsHP()
    {
        int hp = 0;
        if (null == skillManager)
            return hp;

        for (int i = 0; i < skillManager.GetParstCount(); i++)
        {
            BossSkillManager.sBossPartsInfo info = skillManager.GetPartsInfo(i);
            DamageInfo partsInfo = info.partsObj.GetComponent<DamageInfo>();
            if (!info.bDestoroy && null != partsInfo)
            {
                hp += Mathf.Max(partsInfo.CurrentHp, 0);
            }
        }
        return hp;
    }

    /// <summary>
    /// Takes the body out of play (no collider takes hits) or puts it back.
    /// </summary>
    public void HideBody(bool hide)
    {
        foreach (Collider c in GetComponentsInChildren<Collider>(true))
        {
            c.enabled = !hide;
        }
    }

    /// <summary>
    /// Turns the wreck effects of the destroyed parts into their last smoke.
    /// </summary>
    public void ChangeSmokeEffect()
    {
        if (null == skillManager)
            return;

        for (int i = 0; i < skillManager.GetParstCount(); i++)
        {
            BossPartDamageHandler handler = skillManager.GetPartsInfo(i).partsObj.GetComponent<BossPartDamageHandler>();
            if (null != handler)
            {
                handler.ChangeDestroyEffect();
            }
        }
    }

    void EnableStun()
    {
        bStun = true;
    }

    void DisableStun()
    {
        bStun = false;
        if (null != Global.PlayerInfo.GameInfo.OnEndBossStun)
            Global.PlayerInfo.GameInfo.OnEndBossStun();
    }

    /// <summary>
    /// Sent by the boss's DamageInfo when its HP runs out.
    /// </summary>
    void OnHitDestroy(DamageInfo.DamageResult damageResult)
    {
        if (bossState == BOSS_STATE.DESTROY)
            return;

        bossState = BOSS_STATE.DESTROY;
        if (null != skillManager)
        {
            skillManager.StopSkill();
        }

        BossSpawner spawner = GetComponentInParent<BossSpawner>();
        if (null != spawner)
        {
            spawner.destroy_boss();
        }

        if (null != Global.PlayerInfo.GameInfo.OnBossDestoryed)
            Global.PlayerInfo.GameInfo.OnBossDestoryed(gameObject);
        if (!IsBoss && null != Global.PlayerInfo.GameInfo.OnSmallBossFinish)
            Global.PlayerInfo.GameInfo.OnSmallBossFinish();

        BossDestroyEffect effect = GetComponentInChildren<BossDestroyEffect>();
        if (null != effect)
        {
            effect.ShowEffect();
            return;
        }

        // Without a destroy effect the boss leaves at once.
        if (null != spawner && spawner.is_destroy_all_boss())
        {
            spawner.gameObject.BroadcastMessage("BossDisappeared", SendMessageOptions.DontRequireReceiver);
        }
        DespawnSelf();
    }

    /// <summary>
    /// Sent by BossDestroyEffect when the death is over.
    /// </summary>
    void DespawnSelf()
    {
        if (null != skillManager)
        {
            skillManager.StopSkill();
        }
        if (null != Global.PlayerInfo.GameInfo.OnBossDisappeared)
            Global.PlayerInfo.GameInfo.OnBossDisappeared();

        Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
