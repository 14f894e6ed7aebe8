/*
 * Handles hit feedback and destruction for one boss part. OnDamaged does several things: it spawns
 * a hit particle at a limited rate, restarts a flash value that Update writes to every child
 * renderer and then decays, sends extra damage when the attacker is tagged Player or Missile, and
 * raises the player's gauge. OnHitDestroy spawns an explosion and a debris effect that hangs under
 * the part, can broadcast rewards, reparents and reports the part upward, then deactivates it.
 * ChangeDestroyEffect later swaps that debris for smokeEffect at the same spot.
 */
using UnityEngine;

/// <summary>
/// ボスの機体を構成する各パーツを壊したときの挙動を管理するクラス
/// </summary>
[AddComponentMenu("Game/Damage/BossPartDamageHandler")]
public class BossPartDamageHandler : MonoBehaviour
{

    /// <summary>
    /// 壊した時に出す残骸エフェクトをアタッチする位置。
    /// null の場合は自身の Transform に出す。
    /// </summary>
    private Transform attachPos;

    /// <summary>
    /// 壊した時に出す爆発エフェクトを出する位置。
    /// </summary>
    private Transform effectPos;

    /// <summary>
    /// 壊した時に出す残骸エフェクト
    /// </summary>
    private GameObject attachEffect;

    /// <summary>
    /// 残骸エフェクトに付加する機能。
    /// 破片の煙を出したりする。
    /// </summary>
    public GameObject smokeEffect;

    /// <summary>
    /// ダメージを受けた段階で変更するシェーダーの時間
    /// </summary>
    private float damagedShaderTime;

    /// <summary>
    /// パーツの元の親
    /// </summary>
    private Transform mParent;

    /// <summary>
    /// When true, OnDamaged returns at once, so there is no particle, flash, bonus damage or gauge
    /// gain. OnHitDestroy does not check this flag.
    /// </summary>
    public bool isImmortal = false;

    /// <summary>
    /// 最後に被弾してからの時間
    /// </summary>
    private float latestHitTime;

    private GameObject parent;

    /// <summary>
    /// 壊れた時に報酬を落とすかどうか
    /// </summary>
    public bool dropItem = false;


    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {
        // FindChild looks for a child named "Attach". If it is absent, attachPos stays null and
        // OnHitDestroy falls back to the first skinned-mesh bone, or to the part itself.
        attachPos = transform.FindChild("Attach");

        // If the "Effect" child is absent, the explosion in OnHitDestroy is placed at the part's
        // own transform.
        effectPos = transform.FindChild("Effect");

        damagedShaderTime = 0f;


        // The starting parent is kept so OnHitDestroy can restore it if the part was detached. A
        // part with no parent at Start leaves mParent null.
        if (null != gameObject.transform.parent)
        {
            mParent = gameObject.transform.parent;
        }


    }




    /// <summary>
    /// Each frame counts down the hit-particle cooldown and pushes the current flash value to the
    /// renderers before decaying it.
    /// </summary>
    void Update()
    {
        // 最後に被弾してからの時間
        latestHitTime = Mathf.Max(0f, latestHitTime - Time.smoothDeltaTime);

        // 被弾したときにパーツを点滅させるためにシェーダーを切り替えているので、
        // ここで補完する。
        Renderer[] renderersArray = gameObject.GetComponentsInChildren<Renderer>();
        // Renderers are collected every frame, so objects parented under the part later, such as
        // the debris effect, also receive the flash value.
        foreach (Renderer renderers in renderersArray)
        {
            // シェーダーパラメータのセット
            if (null != renderers)
            {
                // Each call writes the same value, so all renderers under the part flash in step.
                renderers.material.SetFloat("_DamagedTime", damagedShaderTime);
            }
        }
        // The flash decays at 20 times real time. The 0.6 set on a hit reaches 0 after 0.6 / 20 =
        // 0.03 seconds of smoothed time.
        damagedShaderTime = Mathf.Max(0f, damagedShaderTime - Time.smoothDeltaTime *20);
    }


    /// <summary>
    /// Returns the boss hit particle from the preloader. If it is null, hit particles are skipped,
    /// but flashing and damage handling still run.
    /// </summary>
    private GameObject HitParticlePrefab
    {
        get
        {
            return Global.PrefabMgr.preloader.BossHitParticle;
        }
    }

    /// <summary>
    /// ダメージ時処理
    /// </summary>
    /// <param name="damageResult">Damage result.</param>
    void OnDamaged(DamageInfo.DamageResult damageResult)
    {
        // Immortal parts ignore damage entirely, including the bonus damage and gauge below.
        if (isImmortal)
            return;

        // At most one hit particle spawns per 0.1 seconds. Hits inside that window still flash,
        // add bonus damage and fill the gauge.
        if (null != HitParticlePrefab && latestHitTime <= 0f)
        {
            // ヒットパーティクルの生成
            latestHitTime = 0.1f;

            Vector3 HitPosition = damageResult.hitPosition;

            GameObject fx = Global.PrefabMgr.ParticleSpawn(HitParticlePrefab.transform);
            if (null != fx)
            {
                // The position comes from the utility that takes the whole damage result and this
                // object, not directly from hitPosition.
                fx.transform.position = Global.UtilFunction.GetHitPositionCheckLaserTypeBullet(damageResult, gameObject);
            }
        }

        // Restarts the flash on every accepted hit, even during the particle cooldown.
        damagedShaderTime = 0.6f;
        // Only attackers tagged Player or Missile earn the ship's boss damage bonus. Other damage
        // sources skip straight to the gauge.
        if (damageResult.attacker.tag == "Player" || damageResult.attacker.tag == "Missile")
        {
            // BossAddDamage is a percentage of the hit. For example, 200 damage with a bonus of 15
            // gives 200 × 15 × 0.01 = 30 extra.
            int bonus = Global.PlayerInfo.GameInfo.CurrentMainShip.Detail.BossAddDamage;
            if (0 < bonus)
            {
                // スキルでボスダメージUPのため、ダメージアップ分を加算する
                DamageInfo.DamageResult ExDamageResult = new DamageInfo.DamageResult()
                {
                    attacker = damageResult.attacker,
                    damage = damageResult.damage * (float)bonus * 0.01f,
                    hitPosition = damageResult.hitPosition
                };

                // The extra damage goes out as a separate ApplyDamage message to this object's
                // components, on top of the original hit.
                gameObject.SendMessage("ApplyDamage", ExDamageResult);
                BossPartBehavior partState = gameObject.GetComponent<BossPartBehavior>();
                if (null != partState)
                {
                    // The HP bar receives the truncated bonus, so 12.5 extra shows as 12.
                    partState.ReceiveDamageHPBar((int)ExDamageResult.damage);
                }

            }
        }


        // ダメージを与えた場合プレイヤーのゲージをすすめる。
        GameObject target = GameObject.FindGameObjectWithTag("Player");
        // The gauge grows from the original damage result only; the bonus portion does not count.
        if (null != target)
        {
            PlayerBombInfo playerBomb = target.GetComponent<PlayerBombInfo>();
            playerBomb.IncreaseBp(damageResult);
        }

    }


    /// <summary>
    /// 被弾したときに破壊する場合に呼ばれるメソッド
    /// </summary>
    /// <param name="damageResult">Damage result.</param>
    void OnHitDestroy(DamageInfo.DamageResult damageResult)
    {
        // すでに非表示の場合は処理なし
        if( !gameObject.active )
        {
            // An inactive part was already destroyed, so a repeat call spawns no second explosion
            // or debris and sends no second part-count message.
            return ;
        }

        Transform partTarget = GetComponent<Transform>();
        // The explosion uses the shared enemy destruct particle, placed at effectPos if present.
        GameObject fx = Global.PrefabMgr.preloader.EnemyDestructParticle;
        if (null != fx)
        {
            GameObject spawn = Global.PrefabMgr.ParticleSpawn(fx.transform);
            if (null != spawn)
            {
                // Without an Effect child, the explosion takes the part's own position and
                // rotation.
                if (null == effectPos)
                {
                    spawn.transform.position = partTarget.position;
                    spawn.transform.rotation = partTarget.rotation;
                }
                else
                {
                    spawn.transform.position = effectPos.position;
                    spawn.transform.rotation = effectPos.rotation;
                }
            }
        }
        
        // A null debris prefab skips the whole debris block, leaving attachEffect as it was.
        GameObject fxDamge = Global.PrefabMgr.preloader.BossPartsDamaged;
        if (null != fxDamge)
        {
            // attachEffect is kept so ChangeDestroyEffect can find and replace this debris later.
            attachEffect = Global.PrefabMgr.Spawn(fxDamge.transform);

            // 残骸エフェクトはスキンドメッシュの影響を受けるようにする
            // 残骸エフェクトが破壊対象と絡んでいるためボーンに合わせまとめて削除（移動）するために必要となる。
            attachEffect.transform.parent = gameObject.transform;

            // These are the defaults when neither an attach point nor a skinned mesh is found: the
            // part's position with identity rotation.
            attachEffect.transform.position = partTarget.position;
            attachEffect.transform.rotation = Quaternion.identity;

            // The attach point takes priority and supplies parent, position and rotation.
            // Otherwise the first bone of this object's SkinnedMeshRenderer is used.
            if (null != attachPos)
            {
                attachEffect.transform.parent = attachPos;
                attachEffect.transform.position = attachPos.position;
                attachEffect.transform.rotation = attachPos.rotation;
            }
            else
            {
                SkinnedMeshRenderer renderer = GetComponent<SkinnedMeshRenderer>();
                if (renderer != null)
                {
                    // Bone 0 is used as the root. Only position is copied, so rotation stays
                    // identity.
                    Transform rootBone = renderer.bones[0];
                    attachEffect.transform.parent = rootBone;
                    attachEffect.transform.position = rootBone.position;
                }

            }
        } // if( null != fxDamage )

        // Rewards need both dropItem and a non-null explosion prefab. They are broadcast to this
        // object and its children with the part's position, and a missing receiver is allowed.
        if (dropItem && null != fx)
        {
            // モデルに付いている報酬を子達に伝播
            gameObject.BroadcastMessage("MakeRewards", partTarget.position, SendMessageOptions.DontRequireReceiver);
        }

        // 爆発時のサウンドを鳴らす
        QSoundMgr.Get.Play("Sound/Sound/BossPartsHit_Obj", false);

        // 元の親に戻す。
        if (null == gameObject.transform.parent)
        {
            // The original parent is restored only when the part currently has none. A part under
            // some other parent keeps it.
            gameObject.transform.parent = mParent;
        }

        // パーツ数減算。
        gameObject.SendMessageUpwards("OnPartDestroyed", gameObject.name, SendMessageOptions.DontRequireReceiver);

        // 自分自身を消去。
        gameObject.active = false;

    }


    /// <summary>
    /// パーツ破壊時のダメージをボス本体に適用する処理
    /// </summary>
    private void DamageShared()
    {

        // Applies the part's DestructDamage, adjusted by stage leveling, to the boss body's
        // DamageInfo. A missing BossPartBehavior, boss object, DamageInfo or ability means nothing
        // happens.
        BossPartBehavior behavior = gameObject.GetComponent<BossPartBehavior>();
        if (null != behavior)
        {
            if (null != behavior.bossObject)
            {

                DamageInfo damageInfo = behavior.bossObject.GetComponent<DamageInfo>();
                if (null != damageInfo)
                {
                    if (null != behavior.m_PartsAblilty)
                    {
                        // 段階成長補正を入れる
                        int damage = SpawnEnemyMgr.Get.SpawnstageLeveling.AddBossPartsDestructLevelingDamage(behavior.m_PartsAblilty.DestructDamage);
                        // The leveling manager turns the base destruct damage into the value
                        // passed to the boss, with the boss object given as the second argument.
                        damageInfo.OnDamage(damage, behavior.bossObject);
                    }

                }
            }
        }
    }

    /// <summary>
    /// 敵機が倒された時に呼び出し元から呼ばれるメソッド
    /// 残骸エフェクトを爆発に変更するために使用する。
    /// </summary>
    public void ChangeDestroyEffect()
    {
        // 残骸がない場合は処理なし
        if (null == attachEffect)
        {
            // attachEffect is null until OnHitDestroy has spawned debris.
            return;
        }

        // 残骸エフェクトの情報を保持
        Transform parent = attachEffect.transform.parent;
        // The debris' parent, position and rotation are captured before it is despawned, so the
        // smoke can take its exact place.
        Vector3 position = attachEffect.transform.position;
        Quaternion rotation = attachEffect.transform.rotation;

        // 残骸エフェクトの削除
        Global.PrefabMgr.EnemyDespawn(attachEffect);

        // 追加エフェクトがない場合は処理なし
        if (null == smokeEffect)
        {
            // Without a smokeEffect prefab, the debris simply disappears.
            return;
        }

        // 追加エフェクトのスポーン
        GameObject spawn = Global.PrefabMgr.ParticleSpawn(smokeEffect.transform);
        if (null == spawn)
        {
            return;
        }

        // 追加エフェクトの位置更新
        spawn.transform.parent = parent;
        // Position and rotation are set after parenting, so the smoke matches the debris' world
        // placement.
        spawn.transform.position = position;
        spawn.transform.rotation = rotation;
    }
}
