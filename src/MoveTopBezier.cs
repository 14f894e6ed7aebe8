/*
 * Top-of-screen enemy that moves along the MoveBezier path and calls UpdateAppearRotation after
 * each base move. For six formation types it skips the base appear step: it clears the move state
 * and has the owner run DelayMoveFunc after MoveDelayTime plus half a second. Its fire start delay
 * is also made half a second earlier where possible.
 */
using UnityEngine;

/// <summary>
/// 三次ベジェ曲線による画面上部で移動する敵機
/// </summary>
public class MoveTopBezier : MoveBezier
{
    /**
     * @brief コンストラクタ
     * @param[in] Behavior EnemyBaseBehaviorクラスのインスタンス
     */
    public MoveTopBezier(EnemyBaseBehavior Behavior)
        : base(Behavior)
    {
    }

    /**
     * @brief 移動する
     * @param[in] DeltaTime フレーム更新間の時間
     */
    public override void MoveTo(float DeltaTime)
    {
        base.MoveTo(DeltaTime);
        // 今登場中の向き確認
        UpdateAppearRotation();
    }

    /**
     * @brief 登場モードへ移行する
     */
    public override void MoveToAppear()
    {
        switch (SquadronType)
        {
            // こいつらは、ベジェ曲線開いて、最後のstackの方から登場してほしいので
            case SQUADRON_TYPE.SQUADRON_TYPE_RDIAGONAL:
            case SQUADRON_TYPE.SQUADRON_TYPE_LDIAGONAL:
            case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEV:
            case SQUADRON_TYPE.SQUADRON_TYPE_SHAPEA:
            case SQUADRON_TYPE.SQUADRON_TYPE_GROUPM:
            case SQUADRON_TYPE.SQUADRON_TYPE_GROUPW:

                eState = ENEMY_MOVESTATE.NONE;

                // Unity's Invoke runs DelayMoveFunc on the owner later; for example, a
                // MoveDelayTime of 0.3 starts it after 0.8 seconds.
                Owner.Invoke("DelayMoveFunc", MoveDelayTime + 0.5f);
                break;

            default:
                base.MoveToAppear();
                break;
        }
    }

    /**
     * @brief 移動パターンを設定する
     * @param[in] Pattern 出現地点
     * @param[in] SpawnIndex スポーンの番号
     */
    public override void SetMovePattern(SPAWNPOSITION_PATTERN Pattern, int SpawnIndex)
    {
        base.SetMovePattern(Pattern, SpawnIndex);
        SetDelayTime(SpawnIndex);
    }

    /**
     * @brief 2次ベジエ曲線用の設定
     * @param[in]	SpawnIndex	スポーン番号
     */
    public override void SetDelayTime(int SpawnIndex)
    {
        base.SetDelayTime(SpawnIndex);
        // The fire delay is cut by 0.5 only when it stays non-negative: 0.7 becomes 0.2, while 0.4
        // is left as is.
        if (StartFireDelayTime >= 0.5f)
        {
            StartFireDelayTime -= 0.5f;
        }
    }
}
