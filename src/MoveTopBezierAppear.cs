using UnityEngine;

/// <summary>
/// 2次ベジエ曲線で動いて登場する敵機
/// </summary>
public class MoveTopBezierAppear : MoveBezier
{

    /**
     * @brief コンストラクタ
     * @param[in] Behavior EnemyBaseBehaviorクラスのインスタンス
     */
    public MoveTopBezierAppear(EnemyBaseBehavior Behavior)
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
            case SQUADRON_TYPE.SQUADRON_TYPE_DRON:
                // ドローンは、バラけず移動させたいので
                eState = ENEMY_MOVESTATE.NONE;

                // Waits the slot delay plus 0.5 s before DelayMoveFunc starts the move.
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
        // Both branches use the same delays, 0.1 s for slot 0 up to 0.5 s for slot 4.
        switch (SquadronType)
        {
            case SQUADRON_TYPE.SQUADRON_TYPE_DRON:
                // 遅延時間の設定
                SetMoveDelayTime(SpawnIndex, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f);

                break;
            default:
                // 遅延時間の設定
                SetMoveDelayTime(SpawnIndex, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f);

                break;
        }
    }

    /**
     * @brief 遅延時間を設定する
     * @param[in] SpawnIndex スポーンの番号
     * @param[in] d0	0番目に設定する遅延時間
     * @param[in] d1	1番目に設定する遅延時間
     * @param[in] d2	2番目に設定する遅延時間
     * @param[in] d3	3番目に設定する遅延時間
     * @param[in] d4	4番目に設定する遅延時間
     * @return float 遅延時間
     */
    public override float SetMoveDelayTime(int SpawnIndex, float d0, float d1, float d2, float d3, float d4)
    {
        // Slots repeat in rows of five (slot 7 gets d2). Indexes outside 0–14 leave MoveDelayTime
        // unchanged, but the row offset below is still added.
        switch (SpawnIndex)
        {
            // 遅延時間をマジックナンバーで適当につける。
            case 0:
            case 5:
            case 10:
                MoveDelayTime = d0;
                break;

            case 1:
            case 6:
            case 11:
                MoveDelayTime = d1;
                break;

            case 2:
            case 7:
            case 12:
                MoveDelayTime = d2;
                break;

            case 3:
            case 8:
            case 13:
                MoveDelayTime = d3;
                break;

            case 4:
            case 9:
            case 14:
                MoveDelayTime = d4;
                break;
        }
        // 全部同時移動させると変だから、遅らせる
        if (SpawnIndex >= 10)
        {
            // 後方
            MoveDelayTime += 1.0f;
        }
        else if (SpawnIndex >= 5)
        {
            // 中央
            MoveDelayTime += 0.5f;
        }
        return MoveDelayTime;
    }
}
